/*
 * Runs the start menu screen. On Start it hides banner ads, sets up or bumps the playCount entry,
 * and picks one of two language sections, either by restoring it or from the device language. It
 * may also open straight onto the support page. Panel changes go through
 * fadeBlackToDoAndFadeClear: it fades to black, swaps panels inside a callback while the screen is
 * black, then fades back. onBlackAlphaTo1 and onBlackAlphaTo0 must be called from outside this
 * class for that sequence to advance. blackStep is the shared gate: while it is nonzero, new fade
 * requests are refused.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

public class StartMenu : MonoBehaviour
{
    public GameObject esc;
    public Button no;
    public static bool strongOpenNoRemoveAD;
    /// <summary>
    /// Static handle to the instance whose Awake ran most recently.
    /// </summary>
    public static StartMenu active;
    void Awake()
    {
        StartMenu.active = this;
    }
    /// <summary>
    /// When true at Start, the menu opens directly on the support page and the flag is cleared, so
    /// it affects a single Start.
    /// </summary>
    public static bool openOnceSupportUs;
    public Animator blackAnimator;
    const string alpha1 = "black-alpha-to-1";
    const string alpha0 = "black-alpha-to-0";

    public const string playCount = "playCount";

    public UiLanguageSection[] uiLanguageSectionz;
    /// <summary>
    /// Only setLanguageButton in this class sets knownLanguageIndex, always to 0 or 1, so
    /// uiLanguageSectionz needs at least two entries.
    /// </summary>
    public UiLanguageSection nowUI { get => uiLanguageSectionz[knownLanguageIndex]; }
    public int knownLanguageIndex;
    public GameObject thanYou;
    public GameObject noSign;
    public GameObject paySuccess;
    public GameObject payFailed;
    /// <summary>
    /// Fade phase: 0 idle, 1 fading to black, 2 fading back to clear. Any value other than 0 blocks
    /// a new fade.
    /// </summary>
    public int blackStep = 0;
    System.Action onBlackAlphaTo1Do;
    System.Action onBlackAlphaTo0Do;
    void Start()
    {
        Cursor.visible = true;

        Advertisement.Banner.Hide();
        if (GoogleAD.active) GoogleAD.active.HideBanner();

        // When the playCount entry does not exist yet, the counter starts at 1, the language panel
        // is shown, and a default language is taken from the device language.
        if (!f.isExist(playCount))
        {
            f.intBook[playCount] = 1;
            setActiveAllFalse();
            languagePanel.SetActive(true);
            SystemLanguage systemLanguage = Application.systemLanguage;


            // All three Chinese variants collapse to ChineseTraditional with index 41, and every
            // other system language becomes English with index 10. These are the only two index
            // values setLanguageButton accepts without falling back.
            if (systemLanguage == SystemLanguage.Chinese ||
                systemLanguage == SystemLanguage.ChineseSimplified ||
                systemLanguage == SystemLanguage.ChineseTraditional)
            {
                systemLanguage = SystemLanguage.ChineseTraditional;

                LanguageSystem.NowLanguage = systemLanguage.ToString();
                LanguageSystem.NowLanguageIndex = 41;
                 
            } 
            else
            {
                systemLanguage = SystemLanguage.English;
                LanguageSystem.NowLanguage = systemLanguage.ToString();
                LanguageSystem.NowLanguageIndex = 10;
            }
                
            f.stringBook["LanguageSystem.NowLanguage"] = LanguageSystem.NowLanguage;
            f.intBook["LanguageSystem.NowLanguageIndex"] = LanguageSystem.NowLanguageIndex;
            // This branch shows OK and hides Back; the else branch does the opposite.
            setOKorBack(true);
            

        } else
        {
            f.intBook[playCount]++;
            // The counter is capped, so after the thousandth start it stays at 1000.
            if (f.intBook[playCount] > 1000) f.intBook[playCount] = 1000;
            // Later starts restore the language pair stored earlier, either by the first-run
            // branch or by setNowLanguage.
            LanguageSystem.NowLanguage = f.stringBook["LanguageSystem.NowLanguage"];
            LanguageSystem.NowLanguageIndex = f.intBook["LanguageSystem.NowLanguageIndex"];
            setOKorBack(false);
        }

        setLanguageButton();

        // This runs after setLanguageButton, so nowUI already points at the right section before
        // its support page is shown.
        if (openOnceSupportUs)
        {
            SendMessage("checkRemoveAd");
            setActiveAllFalse();
            nowUI.needToOpenSupportUsPage.SetActive(true);
            openOnceSupportUs = false;
        }
    }

    public void goToSceneWatcher()
    {
        scene.Go("scene-watcher");
    }

    public void setStrongAD_UI()
    {
        StartMenu.strongOpenNoRemoveAD = true;
    }

    /// <summary>
    /// Reads the index stored in f.intBook rather than LanguageSystem's static. It hides every
    /// section's show object, then shows and focuses only the matching one. Index 41 maps to
    /// section 0 and 10 to section 1. Any other value falls back to section 0 and rewrites both
    /// stored values to the ChineseTraditional pair.
    /// </summary>
    public void setLanguageButton()
    {
        int i = f.intBook["LanguageSystem.NowLanguageIndex"];

        foreach (var z in uiLanguageSectionz)
        {
            z.show.SetActive(false);
        }
        

        if ( i == 41 )
        {
            knownLanguageIndex = 0;
        }
        else if ( i == 10)
        {
            knownLanguageIndex = 1;
        }
        else
        {
            print("<color=red>語言異常...</color>自動設定為中文");
            knownLanguageIndex = 0;
            f.stringBook["LanguageSystem.NowLanguage"] = LanguageSystem.NowLanguage = SystemLanguage.ChineseTraditional.ToString();
            f.intBook["LanguageSystem.NowLanguageIndex"] = LanguageSystem.NowLanguageIndex = 41;

            
        }

        nowUI.button1.Select();
        nowUI.show.SetActive(true);
    }


    /// <summary>
    /// Scene names indexed by startGame's argument. Only index 0 exists here, so startGame accepts
    /// only 0.
    /// </summary>
    string[] epz = new string[] {
        "game1-into"
    };


    public void noSignOpen()
    {
        noSign.SetActive(true);
    }

    /// <summary>
    /// Mode 0 shows the current section's removeAD object and mode 1 hides it; other values change
    /// nothing.
    /// </summary>
    public void updateADText(int mode)
    {
        switch (mode)
        {
            case 0:
                nowUI.removeAD.SetActive(true);
                break;

            case 1:
                nowUI.removeAD.SetActive(false);
                break;
        }
    }
    public void showSuccess()
    {
        setActiveAllFalse();
        thanYou.SetActive(true);
        paySuccess.SetActive(true);
        payFailed.SetActive(false);
    }

    public void showFailed()
    {
        setActiveAllFalse();
        paySuccess.SetActive(false);
        payFailed.SetActive(true);
    }

    /// <summary>
    /// Only the exact string "ChineseTraditional" selects the Chinese pair with index 41. Any other
    /// string stores English with index 10. Both values are written to LanguageSystem and to f's
    /// books before setLanguageButton rereads the index.
    /// </summary>
    public void setNowLanguage(string systemLanguage)
    {
        LanguageSystem.NowLanguage = f.stringBook["LanguageSystem.NowLanguage"] = systemLanguage;
        if ( systemLanguage == "ChineseTraditional")
        {
            LanguageSystem.NowLanguage = f.stringBook["LanguageSystem.NowLanguage"] = SystemLanguage.ChineseTraditional.ToString();
            LanguageSystem.NowLanguageIndex = f.intBook["LanguageSystem.NowLanguageIndex"] = 41;
            
            
        } else
        {
            LanguageSystem.NowLanguage = f.stringBook["LanguageSystem.NowLanguage"] = SystemLanguage.English.ToString();
            LanguageSystem.NowLanguageIndex = f.intBook["LanguageSystem.NowLanguageIndex"] = 10;

        }
        setLanguageButton();
        print("set lang:"+f.stringBook["LanguageSystem.NowLanguage"]);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape steps back one level. From the first panel it fades to esc with the no button
        // selected. From the support, episode or language panels it returns to the menu. From team
        // or card it returns to the support page. From esc it returns to the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (first.activeSelf)
            {
                fadeBlackToDoAndFadeClear(() =>
                {
                   
                    setActiveAllFalse();
                    // Sets focus on the no button and also calls its OnSelect so the button takes
                    // on its selected state.
                    EventSystem.current.SetSelectedGameObject(no.gameObject);
                    no.OnSelect(new BaseEventData(EventSystem.current));
                    esc.SetActive(true);
                });
            } else if (nowUI.needToOpenSupportUsPage.activeSelf || epChoose.activeSelf || languagePanel.activeSelf)
            {
                backToMenu();
            }
            else if (team.activeSelf || card.activeSelf)
            {
                backSupportUs();
            }
            else if (esc.activeSelf)
            {
                backToMenu();
            }
        }

    }

    /// <summary>
    /// Refuses to start while blackStep is nonzero. Trace: the call sets step 1 and plays alpha1.
    /// onBlackAlphaTo1 then starts alpha0, runs doWhat while the screen is black, and sets step 2.
    /// onBlackAlphaTo0 resets step to 0. Each callback clears itself, so a repeated call does
    /// nothing.
    /// </summary>
    public void fadeBlackToDoAndFadeClear(System.Action doWhat)
    {
        if (blackStep != 0)
        {
            print("防呆");
            return;
        }
       
        print("黑1");
        blackStep = 1;
        // Layer 0 at normalized time 0 restarts the animation from its beginning, even if it had
        // already finished.
        blackAnimator.Play(alpha1, 0, 0);
        onBlackAlphaTo1Do = () =>
         {
             blackAnimator.Play(alpha0, 0, 0);
             doWhat?.Invoke();
             print("黑2");
             blackStep = 2;
             onBlackAlphaTo1Do = null;
         };
        onBlackAlphaTo0Do = () =>
        {
            onBlackAlphaTo0Do = null;
            print("黑0");
            blackStep = 0;
        };
    }

    /// <summary>
    /// Until both of these have been called, blackStep never returns to 0 and every later fade
    /// request is refused.
    /// </summary>
    public void onBlackAlphaTo1() => onBlackAlphaTo1Do?.Invoke();
    public void onBlackAlphaTo0() => onBlackAlphaTo0Do?.Invoke();

    /// <summary>
    /// Shows Back instead of OK, matching the non-first-run branch of Start.
    /// </summary>
    public void openLanguage()
    {
        setOKorBack(false);
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            languagePanel.SetActive(true);
            setLanguageButton();
        });
    }

    public void openCard()
    {
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            card.SetActive(true);
        });
    }

    public void openEpChoose()
    {
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            epChoose.SetActive(true);
        });
    }

    /// <summary>
    /// Scene loading begins at once, but activation is held until the screen is black. The fade
    /// callback then clears DataCenter's bool and float tables and releases activation. The early
    /// blackStep check stops a second call from starting another load while a fade is running.
    /// </summary>
    public void startGame(int index)
    {
        if (blackStep != 0) return;
        AsyncOperation aAsyncOperation = SceneManager.LoadSceneAsync(epz[index]);
        aAsyncOperation.allowSceneActivation = false;

        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            DataCenter.GlobalDataBoolTable.Clear();
            DataCenter.GlobalDataFloatTable.Clear();
            print("清空資料中心DC所有一切");
            aAsyncOperation.allowSceneActivation = true;
        }); 
    }

    /// <summary>
    /// Switches to game1-into through scene.Go after the fade, without clearing the DataCenter
    /// tables that startGame clears.
    /// </summary>
    public void startGameMustAd()
    {
        print("強制啟動廣告");
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            scene.Go("game1-into");
        });
    }


    public GameObject team;
    public GameObject first;

    public GameObject ok;
    public GameObject back;

    public void openSupportUs()
    {
        // DontRequireReceiver stops Unity from reporting an error when no component on this object
        // has a checkRemoveAd method.
        SendMessage("checkRemoveAd", SendMessageOptions.DontRequireReceiver);

        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            nowUI.needToOpenSupportUsPage.SetActive(true);
        });

        
    }

    public void backSupportUs()
    {
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            nowUI.needToOpenSupportUsPage.SetActive(true);
        });
    }

    public void openDonte()
    {
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            nowUI.donte.SetActive(true);
        });
    }
    public void openTeam()
    {
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            team.SetActive(true);
        });
    }


    public void noSignOverSupportUs()
    {
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            nowUI.needToOpenSupportUsPage.SetActive(true);

        });

        if (blackStep != 0)
        {
            print("防呆啟動");
            return;
        }
        // 黑1 (doWhat) => 黑2 => 黑0
    }

    public void backToMenu()
    {
        fadeBlackToDoAndFadeClear(() =>
        {
            setActiveAllFalse();
            first.SetActive(true);
        });
    }
    /// <summary>
    /// Hides the first, language, support, episode, sign, payment, team, card and esc objects.
    /// thanYou, nowUI.donte and the ok and back buttons are left as they are, and only the current
    /// section's support page is touched.
    /// </summary>
    void setActiveAllFalse()
    {
        first.SetActive(false);
        languagePanel.SetActive(false);
        nowUI.needToOpenSupportUsPage.SetActive(false);
        epChoose.SetActive(false);
        noSign.SetActive(false);
        payFailed.SetActive(false);
        paySuccess.SetActive(false);
        team.SetActive(false);
        card.SetActive(false);
        esc.SetActive(false);
    }
    public GameObject card;

    public GameObject languagePanel;

    public GameObject epChoose;

    public void setOKorBack(bool setOk)
    {
        if ( setOk )
        {
            ok.SetActive(true);
            back.SetActive(false);
        } else
        {
            ok.SetActive(false);
            back.SetActive(true);
        }
    }
    /// <summary>
    /// Name under which setPrice can be called by string.
    /// </summary>
    public const string setPriceMethod = "setPrice";
    /// <summary>
    /// Expects objz[0] to be a boxed int slot and objz[1] a string; the casts throw on other types.
    /// The text is written into that slot of every language section, so each section's pricez must
    /// be long enough for the index.
    /// </summary>
    public void setPrice(object[] objz)
    {
        int index = (int)objz[0];
        string count = (string)objz[1];
        print("setPrice:" + index + ":" + count);
        foreach (var z in uiLanguageSectionz)
        {
            z.pricez[index].text = count;
        }
    }

    /// <summary>
    /// The ep value from DataCenter is cast to int before SaveFloat, so 2.7 is saved as 2.
    /// </summary>
    public void saveTableToForever()
    {
        f.SaveFloat("ep", (int)DataCenter.getOrAdd0FromFloatTable("ep"));
    }
}


/// <summary>
/// One language's set of menu objects. StartMenu shows one section at a time through nowUI.
/// </summary>
[System.Serializable]
public class UiLanguageSection
{
    public SystemLanguage language;
    public Button button1;
    public GameObject show;

    public GameObject sponsoredSupportUs;
    /// <summary>
    /// Alias for sponsoredSupportUs; StartMenu uses only this name.
    /// </summary>
    public GameObject needToOpenSupportUsPage { get => sponsoredSupportUs; }
    public Text removeAdButtonText;
    public GameObject removeAD;
    public Text[] pricez;
    [Multiline]
    public string Sponsored = "";
    [Multiline]
    public string PaymentFailed = "";
    public GameObject donte;
}
