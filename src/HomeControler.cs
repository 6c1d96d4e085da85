/*
 * Runs the home screen. On first launch it seeds saved defaults and shows a welcome dialog, counts
 * app opens to show a rate dialog once, restores the saved music setting and shows the ad buttons
 * only while no-ads is not bought. Button handlers play a click sound and then switch scenes,
 * toggle music, slide the settings menu in or out, or call purchase and sharing code. Dialogs and
 * the settings menu animate with LeanTween, and the shared Common.isClick flag blocks further
 * clicks until a tween's completion callback clears it. isSounded holds whether music is on and is
 * saved under "sounded" on leaving, pausing or quitting.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class HomeControler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened home controller.
    /// </summary>
    private static HomeControler instance;

    [SerializeField]
    private Button btnSound, btnRestore, btnFB, btnSeting, btnAds;
    [SerializeField]
    private GameObject btnPlay, dilogRateGame, dialogFirstOpen, dialogGift, dialogReward;
    public RectTransform panelChe;
    private RectTransform recRestore, recFb, recSeting, recSound;
    public Sprite imgSoundOff, imgSoundOn;

    /// <summary>
    /// isSounded is true while music plays; isOpenSeting records whether the settings buttons are
    /// slid out and decides whether the next settings click opens or closes.
    /// </summary>
    private bool isSounded, isOpenSeting;

    public IPAManager iPAManager;


    /// <summary>
    /// When no instance exists, a host object is created; AddComponent runs the new component's
    /// Awake at once, which assigns instance before it is returned.
    /// </summary>
    public static HomeControler Instance { 
        get
        {
            if (instance == null)
            {
                new GameObject("HomeController").AddComponent<HomeControler>();
            }

            return instance;
        }
    }

    // Use this for initialization
    private void Awake()
    {
        instance = this;
        Debug.Log(iPAManager + " iPAManager ");

        // change flag click item
        Common.isClick = false;

        // get reactagle item control
        recSeting = btnSeting.GetComponent<RectTransform>();
        recSound = btnSound.GetComponent<RectTransform>();
        recRestore = btnRestore.GetComponent<RectTransform>();
        recFb = btnFB.GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        // The SDK is initialized only once; later enables just log an app activation.
        if (!FB.IsInitialized)
        {
            FB.Init(() =>
            {
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    Debug.LogError("Couldn't initialize");
                }
            },
            isGameShown =>
            {
                // The SDK reports when the game is hidden behind its UI; a time scale of 0 freezes
                // time-scaled gameplay until it is shown again.
                if (!isGameShown)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                }
            });
        }
        else
        {
            FB.ActivateApp();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Fades the cover panel from 0.8 alpha to fully transparent over one second.
        LeanTween.alpha(panelChe, 0.0f, 1.0f).setFrom(0.8f);

        // Runs while "firstTime" is not yet stored as true, seeding the lists, starting counters
        // of 10 and music on.
        if (!PlayerPrefab.GetBoolValues("firstTime"))
        {
            // set status counter game open
            PlayerPrefab.SetBoolValues("firstTime", true);
            PlayerPrefab.AddList("Level ", true, "countListSTTLevel");
            PlayerPrefab.AddList2("Player ", 0, true, "listPlayer");
            PlayerPrefab.SetIntValues("currHealth", 10);
            PlayerPrefab.SetIntValues("startValue", 10);
            PlayerPrefab.SetIntValues("diamoValue", 10);
            isSounded = true;
            PlayerPrefab.SetBoolValues("sounded", isSounded);
            ShowDialogFirstOpen();
        }

        // Clearing the flag first keeps later Start calls from counting another open or requesting
        // another interstitial until it is set again.
        if (Common.isOpenGame)
        {
            Common.isOpenGame = false;
            if (!PlayerPrefab.GetBoolValues("noAds"))
            {
                GoogleAdmob.RequestInterstitial();
            }
            PlayerPrefab.SetIntValues("CountOpenGame", PlayerPrefab.GetIntValues("CountOpenGame") + 1);
        }
       
        // Example: the first counted open stores 1, the second stores 2 and shows the rate dialog,
        // then the bump to 3 keeps it from showing on later visits.
        if(PlayerPrefab.GetIntValues("CountOpenGame") == 2)
        {
            ShowDilogRateGame();
            PlayerPrefab.SetIntValues("CountOpenGame", PlayerPrefab.GetIntValues("CountOpenGame") + 1);
        }

        // Applies the saved setting without toggling; the three-argument CheckSound maps true to
        // unmuted music and the sound-on sprite.
        isSounded = PlayerPrefab.GetBoolValues("sounded");
        CheckSound(isSounded, imgSoundOn, imgSoundOff);
        
            
        if (PlayerPrefab.GetBoolValues("noAds"))
        {
            btnAds.gameObject.SetActive(false);
            btnRestore.gameObject.SetActive(false);
        }
        else
        {
            btnAds.gameObject.SetActive(true);
            btnRestore.gameObject.SetActive(true);
        }

        GoogleAdmob.ShowHideBanner(TypeBanner.TOP, StatusBanner.SHOW);

        PlayerPrefab.AnalyticsOnScene("SceneHome");
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// check Click Play
    /// </summary>
    public void ClickBtnPlay()
    {
        // The lock stays set because the scene switch leaves this screen; Awake resets it when the
        // home scene loads again.
        if (!Common.isClick)
        {
            Common.isClick = true;
            // play sound in homeScene
            SoundManager.PlaySound("sound_click", IsMusic: true);
            Common.SwitchScene(Common.indexChooseMapScene, panelChe);
            // save status music in homeScene
            PlayerPrefab.SetBoolValues("sounded", isSounded);
            GoogleAdmob.ShowHideBanner(TypeBanner.TOP, StatusBanner.HIDE);
        }
    }

    
    public void ClickBtnSeting()
    {
        // The lock is released by the completion callback of whichever menu tween runs, so rapid
        // clicks cannot start a second animation midway.
        if (!Common.isClick)
        {
            SoundManager.PlaySound("sound_click", IsMusic: true);
            Common.isClick = true;
            if (!isOpenSeting)
            {
                OpenSettingMenu();
            }
            else
            {
                CloseSettingMenu();
            }
        }
    }


    public void ClickBtnSound()
    {
        SoundManager.PlaySound("sound_click", IsMusic: true);
        // Passes the state before the click, so music that was on becomes muted and music that was
        // off is unmuted.
        CheckSound(isSounded, btnSound, imgSoundOn, imgSoundOff);
    }


    public void ClickBtnRestore()
    {
        SoundManager.PlaySound("sound_click", IsMusic: true);
        iPAManager.RestorePurchases();
    }


    public void ClickBtnAds()
    {
        if (!Common.isClick)
        {
            SoundManager.PlaySound("sound_click", IsMusic: true);
            iPAManager.BuyProductNoAds();

            PlayerPrefab.AnalyticsCLickInApp();
        }
    }



    public void ClickBtnFb()
    {
        Application.OpenURL("https://www.facebook.com/samplestudiopage/?ref=ingame");
    }



    public void ClickBtnShare()
    {
        FB.ShareLink(new System.Uri("https://play.google.com/store/apps/details?id=com.example.puzzlegame"),
            "MyGame",
            "Des My Game",
            null,
            OnShare
            );
    }
    

    /// <summary>
    /// A cancelled share or one with an error is logged as an error; otherwise the post id is
    /// logged when the SDK returns one.
    /// </summary>
    private void OnShare(IShareResult result)
    {
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink error: " + result.Error);
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            Debug.Log(result.PostId);
        }
        else
        {
            Debug.Log("Share succed");
        }
    }


    public void ShowDialogGift()
    {
        // Activation is skipped when the dialog is already active; the tween then grows it to full
        // size with a back ease over half a second.
        if (dialogGift != null && !dialogGift.activeSelf)
        {
            dialogGift.SetActive(true);
        }
        LeanTween.scale(dialogGift.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack);
    }
    

    public void ExitDilogGift()
    {
        if (!Common.isClick)
        {
            Common.isClick = true;

            SoundManager.PlaySound("sound_click", IsMusic: true);

            // The dialog shrinks to zero before it is deactivated, and only then is the click lock
            // released, so no other click runs during the close.
            LeanTween.scale(dialogGift.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() =>
            {
                dialogGift.SetActive(false);
                Common.isClick = false;
            });
        }

    }

    
    public void ShowDialogReward()
    {
        if (dialogReward != null && !dialogReward.activeSelf)
        {
            dialogReward.SetActive(true);
        }
        // Same open pattern as the gift dialog.
        LeanTween.scale(dialogReward.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack);
    }
    
    
    public void ExitDilogReward()
    {
        if (!Common.isClick)
        {
            Common.isClick = true;

            SoundManager.PlaySound("sound_click", IsMusic: true);

            LeanTween.scale(dialogReward.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() =>
            {
                dialogReward.SetActive(false);
                Common.isClick = false;
            });
        }

    }

    /// <summary>
    /// Called from Start on the first run, besides any button wiring.
    /// </summary>
    public void ShowDialogFirstOpen()
    {
        if (dialogFirstOpen != null && !dialogFirstOpen.activeSelf)
        {
            dialogFirstOpen.SetActive(true);
        }
        LeanTween.scale(dialogFirstOpen.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack);
    }

    public void ExitDilogFirstOpen()
    {
        if (!Common.isClick)
        {
            Common.isClick = true;

            SoundManager.PlaySound("sound_click", IsMusic: true);

            LeanTween.scale(dialogFirstOpen.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() =>
            {
                dialogFirstOpen.SetActive(false);
                Common.isClick = false;
            });
        }
        
    }

    public void ShowDilogRateGame()
    {
        if (dilogRateGame != null && !dilogRateGame.activeSelf)
        {
            dilogRateGame.SetActive(true);
        }
        LeanTween.scale(dilogRateGame.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack);
    }

    /// <summary>
    /// ExitDilog animates only when no click is in progress, but the store page opens either way.
    /// </summary>
    public void ClickYes()
    {
        ExitDilog();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.puzzlegame");
    }


    public void CLickNo()
    {
        ExitDilog();
    }


    /// <summary>
    /// Closes the rate dialog with the same shrink-then-deactivate pattern as the other dialogs.
    /// </summary>
    private void ExitDilog()
    {
        if (!Common.isClick)
        {
            Common.isClick = true;

            SoundManager.PlaySound("sound_click", IsMusic: true);

            LeanTween.scale(dilogRateGame.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack).setOnComplete(() =>
            {
                dilogRateGame.SetActive(false);
                Common.isClick = false;
            });
        }

    }


    /// <summary>
    /// Toggle form: flips music and the sprite to the opposite of the passed state and stores the
    /// new state; the parameters shadow the fields of the same names, so this.isSounded is needed
    /// to reach the field.
    /// </summary>
    private void CheckSound(bool isSounded, Button btnSound, Sprite imgSoundOn, Sprite imgSoundOff)
    {
        if (isSounded)
        {
            SoundManager.SetMusicMuted(true);
            this.isSounded = false;
            btnSound.image.sprite = imgSoundOff;
        }
        else
        {
            SoundManager.SetMusicMuted(false);
            this.isSounded = true;
            btnSound.image.sprite = imgSoundOn;
        }
    }

    /// <summary>
    /// Apply form: shows the given state without changing the field, and always uses the btnSound
    /// field since no button is passed.
    /// </summary>
    private void CheckSound(bool isSounded, Sprite imgSoundOn, Sprite imgSoundOff)
    {
        if (isSounded)
        {
            SoundManager.SetMusicMuted(false);
            btnSound.image.sprite = imgSoundOn;
        }
        else
        {
            SoundManager.SetMusicMuted(true);
            btnSound.image.sprite = imgSoundOff;
        }
    }



    private void OnApplicationPause(bool isStatus)
    {
        // isStatus is true when the app goes to the background, which is when the setting is
        // saved; resuming saves nothing.
        if(isStatus)
        {
            PlayerPrefab.SetBoolValues("sounded", isSounded);
        }
    }


    private void OnApplicationQuit()
    {
        PlayerPrefab.SetBoolValues("sounded", isSounded);
    }

    public void OpenSettingMenu()
    {
        // Spins the settings icon two full turns in the same 0.35 seconds the buttons take to
        // slide out.
        LeanTween.rotateAround(recSeting, Vector3.back, 720, 0.35f);
        // Buttons are activated before sliding so they are visible while moving; restore only while
        // ads are not bought, as Start leaves it.
        btnFB.gameObject.SetActive(true);
        btnRestore.gameObject.SetActive(!PlayerPrefab.GetBoolValues("noAds"));
        btnSound.gameObject.SetActive(true);
        // Buttons slide to y 150, 330 and 240; since all three slides last the same time, the FB
        // tween's completion alone marks the menu open and releases the click lock.
        LeanTween.moveY(recSound, 150, 0.35f);
        LeanTween.moveY(recRestore, 330, 0.35f);
        LeanTween.moveY(recFb, 240, 0.35f).setOnComplete(()=>
        {
            isOpenSeting = true;
            Common.isClick = false;
        });
    }

    public void CloseSettingMenu()
    {
        // Rotates the other way; the buttons are hidden only when this spin ends, after the slides
        // back to y 60 of the same length, so they stay visible while returning.
        LeanTween.rotateAround(recSeting, Vector3.forward, 720, 0.35f).setOnComplete(()=>
        {
            btnFB.gameObject.SetActive(false);
            btnRestore.gameObject.SetActive(false);
            btnSound.gameObject.SetActive(false);
            isOpenSeting = false;
            Common.isClick = false;
        });
        LeanTween.moveY(recSound, 60, 0.35f);
        LeanTween.moveY(recRestore, 60, 0.35f);
        LeanTween.moveY(recFb, 60, 0.35f);
    }




}
