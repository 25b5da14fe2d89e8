using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tip screen that shows replayCount-1 marks. The newest mark fades in, then Survey closes the
/// screen and calls onEnd.
/// </summary>
public class TipGame1Sign : MonoBehaviour
{
    public int replayCount = 0;

    public bool setReplayCountByTable = true;

    public Image[] imagez;

    public int stateStep = 0;

    public System.Action onEnd;

    public GameObject spaceButton;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable() {
        if (setReplayCountByTable) {
            // The replay count comes from the "ghoul-kill" float table and is truncated to an int.
            replayCount = (int)DataCenter.getOrAdd0FromFloatTable("ghoul-kill");
        }

        stateStep = 0;
        Player.active.controllable = false;

        // With replayCount 3, imagez[0] and imagez[1] are shown. Index 2 is skipped by the clear
        // loop and set to clear below so it can fade in.
        var lengthWillRed = getLengthByReplayCount();
        for (int i = 0; i < lengthWillRed; i++) {
            imagez[i].color = new Color(1, 1, 1, 1);
        }

        // Starting at lengthWillRed + 1 leaves the newest mark's slot, when there is one, to be set
        // clear below.
        for (int i = lengthWillRed + 1; i < imagez.Length; i++) {
            imagez[i].color = new Color(1, 1, 1, 0);
        }

        if (replayCount >= 1 && replayCount <= imagez.Length) {
            imagez[replayCount - 1].color = new Color(1, 1, 1, 0);
        }

        spaceButton.SetActive(false);
    }

    private int getLengthByReplayCount() {
        var length = replayCount - 1;
        if (length >= imagez.Length) {
            length = imagez.Length;
        }

        return length;
    }

    public float redSpeed = 0.2f;
    
    // Update is called once per frame
    void Update()
    {
        switch (stateStep) {
            case 0:
                if (replayCount >= 1 && replayCount <= imagez.Length) {
                    var nowIm = imagez[replayCount - 1];
                    var c = nowIm.color;
                    // At redSpeed 0.2 the fade takes about 5 seconds.
                    c.a += Time.deltaTime * redSpeed;

                    if (c.a >= 1) {
                        c.a = 1;
                        stateStep = 1;
                    }

                    nowIm.color = c;

                    if (stateStep >= 1) {
                        spaceButton.SetActive(true);
                    }
                }
                else {
                    // With no mark to fade, the screen goes straight to waiting for input.
                    stateStep = 1;
                    spaceButton.SetActive(true);
                }
                break;

            case 1:

                if (Input.GetButtonDown(Player.active.aPlayerControlInput.Survey)) {
                    onSpaceButtonDown();
                }

                break;
        }


        
    }

    public void onSpaceButtonDown() {
        // Input is ignored until the fade has finished.
        if (stateStep >= 1) {
            print("TipGame1Sign on end");
            gameObject.SetActive(false);
            Player.active.controllable = true;
            this.onEnd?.Invoke();
        }
    }
}
