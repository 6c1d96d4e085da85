/*
 * Runs the in-level UI: pause menu, sound toggle, revive counter, level title, guide panels, win
 * and game-over panels and the unlock-next-level dialog. Awake hooks its methods into the DeleAll
 * delegates so other code can trigger them. Panels stop the game with Time.timeScale = 0 while
 * their LeanTween animations ignore time scale. Losses are counted per map in
 * Common.lostCountInMap, and the sound choice in isSounded is saved to PlayerPrefab on win, on
 * leaving to level select and on quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
    [SerializeField] float timeShowButtonPause = 5f;
    [SerializeField] Button btnReturn;
    [SerializeField] Button btnSound;
    [SerializeField] Button btnReplay;
    [SerializeField] Button btnYesDiaLogNL;
    [SerializeField] GameObject btnPause;
    [SerializeField] GameObject guideText;
    [SerializeField] GameObject btnShowButtonPause;
    [SerializeField] GameObject panelMenu;
    [SerializeField] GameObject panelWin;
    [SerializeField] GameObject panelGameOver;
    [SerializeField] GameObject panelGuide;
    [SerializeField] GameObject contentTypeGuide1;
    [SerializeField] GameObject contentTypeGuide2;
    [SerializeField] GameObject dialogUnlockNextLevel;
    [SerializeField] RectTransform recKhung;
    [SerializeField] Sprite imgSoundOff;
    [SerializeField] Sprite imgSoundOn;
    [SerializeField] Image imgHS;
    [SerializeField] Sprite spriteHS;

    [SerializeField] Text txtTitle;
    [SerializeField] Text txtLevel;
    [SerializeField] Text txtHS;
    public RectTransform panelChe;

    bool isButtonPauseShow = true;
    bool isSounded = true;
    int tem = 0;
    void Awake () {
        // Clearing the guard lets the first Play press after a pause take effect.
        Common.isClick = false;
        panelMenu.SetActive(false);
        btnPause.SetActive(true);
        // Time scale is global and panels here set it to 0, so it is restored on load.
        Time.timeScale = 1;

        isSounded = PlayerPrefab.GetBoolValues("sounded");
        // The three-argument CheckSound only applies the stored state to music and icon; it leaves
        // isSounded unchanged.
        CheckSound(isSounded, imgSoundOn, imgSoundOff);

        // With no revives left the icon is made fully transparent and the count blanked, rather
        // than the object disabled.
        if (PlayerPrefab.GetIntValues("hoiSinh") <= 0)
        {
            Color color = imgHS.color;
            color.a = 0f;
            imgHS.color = color;
            txtHS.text = string.Empty;
        }
        else
        {
            txtHS.text = PlayerPrefab.GetIntValues("hoiSinh").ToString();
        }
        DeleAll.levelTitle = new LevelTitle(TitleLevel);
        // Invoked once at once so the title shows the current level from the start.
        DeleAll.levelTitle();
        DeleAll.deleHoiSinh = new DeleHoiSinh(HoiSinh);

        DeleAll.showGameOverPanel = new ShowGameOverPanel(ShowPanelGameOver);
        DeleAll.showPanelWin = new ShowPanelWin(ShowPanelWin);
    }
	void Start () {
        if (Common.currLevel == 1)
        {
            guideText.SetActive(true);
        }
        else { guideText.SetActive(false); }

        if (Common.currLevel == 25) // level 25
        { ShowPanelGuide(GuideType.FLY); }
        if (Common.currLevel == 41) // level 41
        {
            ShowPanelGuide(GuideType.FIRE);
        }
        Common.lostCountInMap = 0;
    }
	
	void Update () {
        if (Common.currLevel == 1)
        {
            if (Input.GetMouseButtonDown(0))
            {
                guideText.SetActive(false);
            }
        }
    }
    
    public void ShowPanelGameOver() {
        Time.timeScale = 0;
        // Losses one and two raise the counter to 1 and 2 and show this panel; the third finds 2
        // and opens the unlock dialog, which resets it to 0. From level 60 on the counter stays
        // put.
        if (Common.lostCountInMap < 2) {
            if (Common.currLevel < 60) { Common.lostCountInMap++; }
            SoundManager.PlaySound("sound_gameOver", false);
            if (PlayerPrefab.GetIntValues("currHealth") < 1)
            {
                btnReplay.interactable = false;
            }
            txtLevel.text = "Level " + Common.currLevel;
            panelGameOver.SetActive(true);
            // The interstitial is requested once the scale-in ends; the banner is shown right
            // away.
            LeanTween.scale(panelGameOver.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack).setIgnoreTimeScale(true).setFrom(Vector3.zero).setOnComplete(() => {
                GoogleAdmob.ShowInterstitial();
            }); GoogleAdmob.ShowHideBanner(TypeBanner.BOTTOM, StatusBanner.SHOW);
        }
        else {
            ShowDilogUnlockNextLevel();
        }
        // ExitDialogNL brings the pause button back only when no game-over panel is open.
        btnPause.SetActive(false);
    }

    void ShowDilogUnlockNextLevel() {
        Common.lostCountInMap = 0;
        dialogUnlockNextLevel.SetActive(true);
        LeanTween.scale(dialogUnlockNextLevel.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack).setIgnoreTimeScale(true).setFrom(Vector3.zero);

        // Yes is disabled unless "startValue" covers Common.unlockLevelPrice and the level is
        // below 60; ClickYesDialogNL checks both again.
        if(PlayerPrefab.GetIntValues("startValue") < Common.unlockLevelPrice || Common.currLevel >= 60)
        {
            btnYesDiaLogNL.interactable = false;
        }
    }

    public void ClickYesDialogNL() {
        ExitDialogNL();
        if (PlayerPrefab.GetIntValues("startValue") >= Common.unlockLevelPrice && Common.currLevel < 60)
        {
            // The price is paid whether or not a new level entry is added below.
            PlayerPrefab.SetIntValues("startValue", PlayerPrefab.GetIntValues("startValue") - Common.unlockLevelPrice);
            // Only the furthest level reached opens a new one; a skipped replay opens nothing.
            if (PlayerPrefab.countList("countListSTTLevel") == Common.currLevel)
            {
                PlayerPrefab.AddList("Level ", true, "countListSTTLevel");
            }
            Destination.Instance.EndLevel();
        }
    }

    public void ClickNoDialogNL() {
        ExitDialogNL();
        // The dialog has reset lostCountInMap to 0, so this shows the game-over panel and counts
        // it as loss one.
        ShowPanelGameOver();
    }

    public void ClickExitDiaLogNL() {
        ExitDialogNL();
        ShowPanelGameOver();
    }

    void ExitDialogNL() {
        // Time resumes and the pause button returns only after the closing tween ends, and not at
        // all under the game-over panel that No and Exit open. The tween ignores time scale so it
        // can run while paused.
        LeanTween.scale(dialogUnlockNextLevel.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack).setIgnoreTimeScale(true).setFrom(Vector3.one).setOnComplete(() => {
            dialogUnlockNextLevel.SetActive(false);
            if (panelGameOver.activeSelf) return;
            Time.timeScale = 1;
            GoogleAdmob.ShowHideBanner(TypeBanner.BOTTOM, StatusBanner.HIDE);
            btnPause.SetActive(true);
        });
    }

    public void ClickShowButtonPause() {
        isButtonPauseShow = true;
        // Disabling the show button stops repeated taps from replaying the slide.
        btnShowButtonPause.GetComponent<Button>().interactable = false;
        ShowButtonPause(true);
    }

    void ShowButtonPause (bool isShow) {
        if (isShow) {
            // Slides the pause button from y 60 down to -20, or back when hiding; these tweens
            // follow time scale, unlike the panel tweens.
            LeanTween.moveY(btnPause.GetComponent<RectTransform>(), -20, .4f).setFrom(60).setEase(LeanTweenType.easeOutQuint);
        }
        else {
            LeanTween.moveY(btnPause.GetComponent<RectTransform>(), 60, .4f).setFrom(-20).setEase(LeanTweenType.easeOutQuint);
        }
    }

    public void ShowPanelWin() {
        PlayerPrefab.SetBoolValues("sounded", isSounded);
        Time.timeScale = 0;
        panelWin.SetActive(true);
        LeanTween.scale(panelWin.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack).setIgnoreTimeScale(true).setFrom(Vector3.zero).setOnComplete(() => {
            // The scene switch waits for the 0.5 s scale-in of the win panel.
            Common.SwitchScene(Common.indexChooseMapScene, panelChe, 0.5f);
        });
    }

    public void ShowPanelGuide(GuideType eGuideType) {
        Time.timeScale = 0;
        panelGuide.SetActive(true);
        LeanTween.scale(panelGuide.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack).setIgnoreTimeScale(true).setFrom(Vector3.zero);

        // Any other guide type opens the panel with neither content shown.
        switch (eGuideType)
        {
            case GuideType.FLY:
                contentTypeGuide1.SetActive(true);
                break;
            case GuideType.FIRE:
                contentTypeGuide2.SetActive(true);
                break;
        }
    }

    public void exitPanelGuide() {
        // Both contents are hidden so the next guide shows only its own.
        Time.timeScale = 1;
        panelGuide.SetActive(false);
        contentTypeGuide1.SetActive(false);
        contentTypeGuide2.SetActive(false);
    }

    public void TitleLevel() {
        txtTitle.text = "Level " + Common.currLevel;
    }

    public void ClickOnBtnPause () {
        Common.isClick = false;

        SoundManager.PlaySound("sound_click", false);
        Time.timeScale = 0;
        panelMenu.SetActive(true);
        btnPause.SetActive(false);
        // The menu frame slides from y 300 to 0 while time is stopped.
        LeanTween.moveY(recKhung, 0f, 0.4f).setIgnoreTimeScale(true).setFrom(300).setEase(LeanTweenType.easeOutQuint);

        GoogleAdmob.ShowHideBanner(TypeBanner.BOTTOM, StatusBanner.SHOW);
	}

	public void ClickBtnSound () {
        SoundManager.PlaySound("sound_click");
        // Passing isSounded toggles it: on becomes muted with the off icon, off becomes unmuted
        // with the on icon.
        CheckSound(isSounded, btnSound, imgSoundOn, imgSoundOff);
	}

	public void ClickBtnPlay () {
        // Common.isClick makes Play act once per pause; ClickOnBtnPause and Awake clear it.
        if (Common.isClick == false) {
            Common.isClick = true;
            SoundManager.PlaySound("sound_click");

            Time.timeScale = 1;
            panelMenu.SetActive(false);
            btnPause.SetActive(true);
            GoogleAdmob.ShowHideBanner(TypeBanner.BOTTOM, StatusBanner.HIDE); 
        }
	}

    public void ClickBtnBackMenuChooseLevel() {
        SoundManager.PlaySound("sound_click");
        PlayerPrefab.SetBoolValues("sounded", isSounded);
        Common.SwitchScene(Common.indexChooseMapScene, panelChe);
        // Time scale carries across scenes, so it is set back to 1 when leaving.
        Time.timeScale = 1;
        GoogleAdmob.ShowHideBanner(TypeBanner.BOTTOM, StatusBanner.HIDE);
        if (btnPause.activeSelf) { panelGameOver.transform.localScale = Vector3.zero; }
    }

	public void ClickBtnReturn () {
        SoundManager.PlaySound("sound_click");
        DeleAll.resetLevel();
        Time.timeScale = 1;
        panelMenu.SetActive(false);
        btnPause.SetActive(true);
        GoogleAdmob.ShowHideBanner(TypeBanner.BOTTOM, StatusBanner.HIDE);
        // btnPause was just activated, so this check passes and the game-over panel is collapsed
        // and hidden.
        if (btnPause.activeSelf) { panelGameOver.transform.localScale = Vector3.zero; panelGameOver.SetActive(false); }
    }

    /// <summary>
    /// Bound to DeleAll.deleHoiSinh; refreshes the revive display from "hoiSinh", playing the
    /// revive sound only while revives remain.
    /// </summary>
    void HoiSinh()
    {
        if (PlayerPrefab.GetIntValues("hoiSinh") <= 0)
        {
            Color color = imgHS.color;
            color.a = 0f;
            imgHS.color = color;
            txtHS.text = string.Empty;
        }
        else
        {
            SoundManager.PlaySound("sound_revive");
            txtHS.text = PlayerPrefab.GetIntValues("hoiSinh").ToString();
        }
    }

    /// <summary>
    /// The parameters shadow the fields of the same names; the call passes those fields.
    /// </summary>
    void CheckSound (bool bSounded, Button btnSound, Sprite imgSoundOn, Sprite imgSoundOff) {
        if (bSounded == true) {
            SoundManager.SetMusicMuted(true);
            isSounded = false;
            btnSound.image.sprite = imgSoundOff;
        }
        else {
            SoundManager.SetMusicMuted(false);
            isSounded = true;
            btnSound.image.sprite = imgSoundOn;
        }
    }

    void CheckSound(bool bSounded, Sprite imgSoundOn, Sprite imgSoundOff)
    {
        if (bSounded == true){
            SoundManager.SetMusicMuted(false);
            btnSound.image.sprite = imgSoundOn;
        }
        else{
            SoundManager.SetMusicMuted(true);
            btnSound.image.sprite = imgSoundOff;
        }
    }

    private void OnApplicationPause(bool isStatus)
    {
    }

    private void OnApplicationQuit()
    {
        PlayerPrefab.SetBoolValues("sounded", isSounded);
    }
}
