/*
 * Opens the team's social pages. The coroutines treat any pause or resume within one second as the
 * app having left, and open the web page only when that did not happen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamPanel : MonoBehaviour {

    bool mIsAppLeft;
    void OnApplicationPause(bool inIsPause) {
        // The flag is set on both pause and resume, since inIsPause is not checked.
        mIsAppLeft = true;
    }

    public void startGotoFB() {
        Application.OpenURL("https://www.facebook.com/ExampleStudioGames");
    }

    public void startOpenTwitter() {
        Application.OpenURL("https://twitter.com/examplestudiogame");
    }

    public IEnumerator gotoFB() {
        mIsAppLeft = false;
        yield return new WaitForSeconds(1.0f);

        if (mIsAppLeft) {
            mIsAppLeft = false;
        } else {
            Application.OpenURL("https://www.facebook.com/ExampleStudioGames");
        }
    }

    IEnumerator OpenTwitter() {
        mIsAppLeft = false;
        // The app link is tried first, and the web link below is the fallback.
        Application.OpenURL("twitter:///user?screen_name=examplestudiogame");
        yield return new WaitForSeconds(1.0f);

        if (mIsAppLeft) {
            mIsAppLeft = false;
        } else {
            Application.OpenURL("https://twitter.com/examplestudiogame");
        }
    }
}
