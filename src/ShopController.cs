/*
 * Runs the shop scene: loads stars, diamonds, lives and revives from PlayerPrefab storage and
 * shows them, adds one life every 300 seconds up to 10 (counting time spent away), and sells level
 * unlocks, full lives, revives and characters for stars. A shop button calls ShowDilogTB, which
 * opens the confirm dialog and records the offer in buttonItemClick. ClickYesButton then charges
 * stars from the in-memory counts. Those counts are saved only on Play, Back, pause or quit,
 * together with the countdown and a timestamp that CheckTime reads on the next start or resume.
 * The global Common.isClick flag blocks new clicks while a dialog tween is still running.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    int crrLevel;
    /// <summary>
    /// Set by ShowDilogTB to the offer shown in the dialog, and read by ClickYesButton to decide
    /// what to sell.
    /// </summary>
    ButtonItemClick buttonItemClick;
    [SerializeField] private GameObject dilogTB;
    [SerializeField] private GameObject panelChe;
    [SerializeField] private GameObject dialogMuaThatBai;

    [SerializeField] private Button btnBuyUnLock, btnBuyHealth, btnBuyHoiSinh, btnBuyPlayer;
    [SerializeField] private Text txtND;
    [SerializeField] private List<Sprite> lSprite;

    [SerializeField] private Image imgPlayer;
    [SerializeField] private Text txtGiaTienPlayer;
    [SerializeField] private GameObject giaTienPlayer;
    [SerializeField] private List<int> pricePlayer;

    [SerializeField] private Text txtStartValue, txtDiamoValue, txtHealth, txtHS;
    [SerializeField] private Text txtTimeHealth;
    /// <summary>
    /// Seconds left until the next life is added. It counts down in TimeHealth and restarts at 300
    /// each time a life is gained.
    /// </summary>
    private float timer = 300;
    /// <summary>
    /// In-memory copies of the saved counts, and the index of the character shown, which indexes
    /// both lSprite and pricePlayer.
    /// </summary>
    private int giay, phut, currStartValue, currDiamoValue, currHealth, indexSprite;
    private ButtonItem btH, btHS, btUL;
    private Button ttt;

    void Awake()
    {
        Common.isClick = false;
        crrLevel = Common.currLevel;
        dilogTB.SetActive(false);
        if (lSprite == null)
        {
            lSprite = new List<Sprite>();

        }
    }

    void Start()
    {
        // Fades the cover panel from 0.8 alpha to clear over one second as the scene opens.
        LeanTween.alpha(panelChe.GetComponent<RectTransform>(), 0, 1f).setFrom(0.8f);
        // Makes sure character 0 is always owned, so there is at least one character to pick.
        if (PlayerPrefab.countList("listPlayer") < 1)
        {
            PlayerPrefab.AddList2("Player ", 0, true, "listPlayer");
        }
        // First-run defaults: 5 lives, 10 stars, 10 diamonds and 3 revives.
        if (!PlayerPrefab.GetBoolValues("firstTime"))
        {
            PlayerPrefab.SetBoolValues("firstTime", true);
            PlayerPrefab.SetIntValues("currHealth", 5);
            PlayerPrefab.SetIntValues("startValue", 10);
            PlayerPrefab.SetIntValues("diamoValue", 10);
            PlayerPrefab.SetIntValues("hoiSinh", 3);
        }

        currStartValue = PlayerPrefab.GetIntValues("startValue");
        currDiamoValue = PlayerPrefab.GetIntValues("diamoValue");
        currHealth = PlayerPrefab.GetIntValues("currHealth");

        txtStartValue.text = currStartValue.ToString();
        txtDiamoValue.text = currDiamoValue.ToString();
        txtHealth.text = currHealth.ToString();
        txtHS.text = "You Have: " + PlayerPrefab.GetIntValues("hoiSinh").ToString();

        btH = btnBuyHealth.gameObject.GetComponent<ButtonItem>();
        btHS = btnBuyHoiSinh.gameObject.GetComponent<ButtonItem>();
        btUL = btnBuyUnLock.gameObject.GetComponent<ButtonItem>();

        // Only takes the saved character index when it is no greater than the sprite count;
        // ShowPlayer then bounds-checks it again.
        if (lSprite.Count >= PlayerPrefab.GetIntValues("indexPlayerChoosed"))
        {
            indexSprite = PlayerPrefab.GetIntValues("indexPlayerChoosed");
        }
        if (lSprite != null)
        {
            ShowPlayer(PlayerPrefab.GetIntValues("indexPlayerChoosed"));
        }

        // Ten lives is the cap, so at full health the countdown shows Full and the health purchase
        // is disabled.
        if (currHealth >= 10)
        {
            txtTimeHealth.text = "Full";
            btnBuyHealth.interactable = false;
            btH.DisableButtonItem(btnBuyHealth.colors.disabledColor);
        }

        // Disables the unlock offer when the saved level list already holds a true entry for the
        // current level.
        if (PlayerPrefab.countList("countListSTTLevel") > Common.currLevel && PlayerPrefab.GetValuesList("Level ", Common.currLevel))
        {
            btnBuyUnLock.interactable = false;
            btUL.DisableButtonItem(btnBuyUnLock.colors.disabledColor);
        }
        // Lets other code add stars to this screen's in-memory count through the shared delegate.
        DeleAll.deleAddStar = AddStar;

        // Has to run after currHealth is loaded, because CheckTime adds the lives earned while
        // away and rewrites the health text.
        timer = CheckTime();

        // With no lives left, the recover-life offer opens right away.
        if (currHealth <= 0)
        {
            ShowDilogTB("HetMang");
        }
        PlayerPrefab.AnalyticsOnScene("SceneShop");
    }

    void Update()
    {
        TimeHealth();
    }

    /// <summary>
    /// Per-frame life regeneration. Example: timer 125.4 gives phut 2 and giay 5, shown as 02:05;
    /// when it reaches 0 it restarts at 300 and one life is added.
    /// </summary>
    private void TimeHealth()
    {
        if (currHealth < 10)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                phut = (int)timer / 60;
                giay = (int)timer - phut * 60;
                txtTimeHealth.text = phut.ToString("00") + ":" + giay.ToString("00");
            }
            else
            {
                timer = 300;
                currHealth++;
                txtHealth.text = currHealth.ToString();
            }
        }
        else
        {
            if (txtTimeHealth.text != "0")
            {
                txtHealth.text = currHealth.ToString();
                txtTimeHealth.text = "Full";
                btnBuyHealth.interactable = false;
                btH.DisableButtonItem(btnBuyHealth.colors.disabledColor);
            }
        }
    }

    public void ShowDilogTB(string nameButton)
    {
        // Ignored while another dialog tween holds Common.isClick; the flag is cleared when the
        // scale-in finishes.
        if (!Common.isClick)
        {
            Common.isClick = true;
            SoundManager.PlaySound("sound_click", true, false);
            dilogTB.SetActive(true);
            LeanTween.scale(dilogTB.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack).setOnComplete(
                () =>
                {
                    Common.isClick = false;
                }
            );
            string tempText = string.Empty;

            switch (nameButton)
            {
                case "btnItemKhoa":
                    buttonItemClick = ButtonItemClick.UNLOCK;
                    tempText = "Instant complete this level and unlock next level";

                    break;
                case "btnItemThemLuot":
                    buttonItemClick = ButtonItemClick.HEALTH;
                    tempText = "Recover full life";

                    break;

                case "btnItemHoiSinh":
                    buttonItemClick = ButtonItemClick.HOISINH;
                    tempText = "Revive your character at nearest saved point";

                    break;
                // The character offer is worded only for indexes 1 to 3; any other index leaves
                // the dialog text empty.
                case "GiaTien":
                    buttonItemClick = ButtonItemClick.PLAYER;
                    switch (indexSprite)
                    {
                        case 1:
                            tempText = "Unlock Amazing Chocolate with: " + pricePlayer[indexSprite] + " Stars";
                            break;
                        case 2:
                            tempText = "Unlock Funny Lemon with: " + pricePlayer[indexSprite] + " Stars";
                            break;
                        case 3:
                            tempText = "Unlock Naugty Ginger with: " + pricePlayer[indexSprite] + " Stars";
                            break;
                    }
                    break;
                // The out-of-lives prompt sells the same full-life item as the health button.
                case "HetMang":
                    buttonItemClick = ButtonItemClick.HEALTH;
                    tempText = "Recover full life";
                    break;
            }
            txtND.text = tempText;
        }
    }

    public void ExitDilogTB()
    {
        if (!Common.isClick)
        {
            Common.isClick = true;
            SoundManager.PlaySound("sound_click", true, false);
            // The dialog is deactivated only after it has shrunk to zero, and the click lock is
            // released at the same moment.
            LeanTween.scale(dilogTB.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack).setOnComplete(
                () =>
                {
                    dilogTB.SetActive(false);
                    Common.isClick = false;
                }
            );
        }
    }

    /// <summary>
    /// Pops the purchase-failed notice in over 0.5 s, keeps it up for 2 s, then shrinks it and
    /// hides it. The click lock is not touched.
    /// </summary>
    private void ShowDiaLogMuaHangThatBai()
    {

        dialogMuaThatBai.SetActive(true);
        LeanTween.scale(dialogMuaThatBai.GetComponent<RectTransform>(), Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutBack).setOnComplete(
            () =>
            {
                LeanTween.scale(dialogMuaThatBai.GetComponent<RectTransform>(), Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutBack).
                setDelay(2).
                setOnComplete(
                    () =>
                    {
                        dialogMuaThatBai.SetActive(false);
                    }
                );
            }
        );

    }

    /// <summary>
    /// Buys the item chosen in ShowDilogTB if enough stars are held; on too few stars, or an unlock
    /// away from the furthest level reached, shows the failure popup instead and takes nothing.
    /// </summary>
    public void ClickYesButton()
    {
        if (!Common.isClick)
        {
            switch (buttonItemClick)
            {
                case ButtonItemClick.UNLOCK:
                    // Sold only while this is the furthest level reached, so a repeated Yes does not
                    // charge again for a level already unlocked.
                    if (currStartValue >= Common.unlockLevelPrice && PlayerPrefab.countList("countListSTTLevel") == Common.currLevel)
                    {
                        // Stars are only deducted in memory here; they are saved later by Play,
                        // Back, pause or quit.
                        currStartValue -= Common.unlockLevelPrice;
                        if (PlayerPrefab.countList("countListSTTLevel") == Common.currLevel)
                        {
                            // Appends one entry, which moves the furthest-level count past the
                            // current level.
                            PlayerPrefab.AddList("Level ", true, "countListSTTLevel");
                        }
                        if (PlayerPrefab.GetValuesList("Level ", Common.currLevel + 1))
                        {
                            btnBuyUnLock.interactable = false;
                            btUL.DisableButtonItem(btnBuyUnLock.colors.disabledColor);
                        }

                        PlayerPrefab.AnalyticsUnlockLevel(Common.currLevel);
                    }
                    else
                        ShowDiaLogMuaHangThatBai();
                    break;
                case ButtonItemClick.HEALTH:
                    if (currStartValue >= Common.healthPrice)
                    {
                        currStartValue -= Common.healthPrice;
                        // Buying lives always fills them to the cap of 10 and restarts the
                        // countdown at 300.
                        currHealth = 10;
                        txtHealth.text = currHealth.ToString();
                        btnBuyHealth.interactable = false;
                        txtTimeHealth.text = "Full";
                        btH.DisableButtonItem(btnBuyHealth.colors.disabledColor);
                        timer = 300;
                        PlayerPrefab.AnalyticsMuaVatPham("luot_choi");
                    }
                    else
                        ShowDiaLogMuaHangThatBai();
                    break;

                case ButtonItemClick.HOISINH:
                    if (currStartValue >= Common.hoisinhPrice)
                    {
                        currStartValue -= Common.hoisinhPrice;
                        // Revives are written to storage straight away, unlike the star count.
                        PlayerPrefab.SetIntValues("hoiSinh", PlayerPrefab.GetIntValues("hoiSinh") + 1);
                        PlayerPrefab.AnalyticsMuaVatPham("hoi_sinh");
                        txtHS.text = "You Have: " + PlayerPrefab.GetIntValues("hoiSinh");
                    }
                    else
                        ShowDiaLogMuaHangThatBai();
                    break;
                case ButtonItemClick.PLAYER:
                    if (currStartValue >= Common.lPlayerPrice[indexSprite - 1])
                    {
                        currStartValue -= Common.lPlayerPrice[indexSprite - 1];
                        PlayerPrefab.AddList2("Player ", indexSprite, true, "listPlayer");
                        ShowPlayer(indexSprite);
                        PlayerPrefab.AnalyticsMuaVatPham("Player" + indexSprite);

                    }
                    else
                        ShowDiaLogMuaHangThatBai();
                    break;
            }
            // Runs after every branch, failed purchases included, so the shown star count always
            // matches currStartValue.
            txtStartValue.text = currStartValue.ToString();
        }
    }

    /// <summary>
    /// Only refreshes the health text; the dialog itself is not closed here.
    /// </summary>
    public void ClickNoButton()
    {

        txtHealth.text = currHealth.ToString();

    }

    public void ClickButtonPlay()
    {
        if (!Common.isClick)
        {
            Common.isClick = true;
            SoundManager.PlaySound("sound_click", true, false);
            // Lives and stars are saved before leaving. The timestamp from LastTime lets the next
            // CheckTime count the time spent in play.
            if (currHealth > 0)
            {
                Common.SwitchScene(Common.indexMainScene, panelChe.GetComponent<RectTransform>());
                PlayerPrefab.SetIntValues("startValue", currStartValue);
                PlayerPrefab.SetIntValues("diamoValue", currDiamoValue);
                PlayerPrefab.SetIntValues("currHealth", currHealth);
                LastTime();
            }
            else
            {
                // Releases the lock first, because ShowDilogTB refuses to open while
                // Common.isClick is set.
                Common.isClick = false;
                ShowDilogTB("HetMang");
            }
        }
    }

    public void ClickButtonBack()
    {
        if (!Common.isClick)
        {
            Common.isClick = true;
            SoundManager.PlaySound("sound_click", true, false);
            Common.SwitchScene(Common.indexChooseMapScene, panelChe.GetComponent<RectTransform>());
            PlayerPrefab.SetIntValues("startValue", currStartValue);
            PlayerPrefab.SetIntValues("diamoValue", currDiamoValue);
            PlayerPrefab.SetIntValues("currHealth", currHealth);
            LastTime();
        }
    }

    /// <summary>
    /// Steps the shown character, clamped to 0 through lSprite.Count - 1.
    /// </summary>
    public void ClickChoosePlayer(string nameBtn)
    {
        SoundManager.PlaySound("sound_click", true, false);
        if (nameBtn == "btnPrev")
        {
            if (indexSprite > 0)
            {
                indexSprite--;
            }
        }
        else if (nameBtn == "btnNext")
        {
            if (indexSprite < lSprite.Count - 1)
            {
                indexSprite++;
            }
        }

        ShowPlayer(indexSprite);
    }
    /// <summary>
    /// Shows the character at indexPlayer; an owned one becomes the saved choice, an unowned one
    /// shows its price.
    /// </summary>
    private void ShowPlayer(int indexPlayer)
    {
        // Out-of-range indexes are ignored. pricePlayer must have an entry for every unowned
        // sprite index.
        if (indexPlayer >= 0 && indexPlayer < lSprite.Count)
        {
            imgPlayer.sprite = lSprite[indexPlayer];
            if (PlayerPrefab.GetValuesList("Player ", indexPlayer))
            {
                giaTienPlayer.SetActive(false);
                PlayerPrefab.SetIntValues("indexPlayerChoosed", indexPlayer);
            }
            else
            {
                giaTienPlayer.SetActive(true);
                txtGiaTienPlayer.text = pricePlayer[indexPlayer].ToString();
            }
        }
    }

    void AddStar(int value)
    {
        // Changes only the in-memory count; it is saved with the others when the scene is left.
        currStartValue += value;
        txtStartValue.text = currStartValue.ToString();
    }

    /// <summary>
    /// Stores the remaining countdown and the current DateTime ticks (100 ns units) as a string,
    /// which CheckTime reads back.
    /// </summary>
    void LastTime()
    {
        PlayerPrefab.SetFloatValues("timer", timer);
        ulong value = (ulong)System.DateTime.Now.Ticks;
        PlayerPrefab.SetStringValues("lastTime", value.ToString());
    }

    /// <summary>
    /// Adds the lives earned since LastTime and returns the remaining countdown. Example: saved
    /// timer 120, 7 lives, 500 s away. The limit is 120 + (10-7-1)*300 = 720, and 500 is below it.
    /// 500 &gt;= 120 gives 380 left and 1 life; the new countdown is 300 - 380 % 300 = 220; 380 /
    /// 300 adds 1 more life, so health becomes 9. Had 1000 s passed (above 720), health would
    /// simply be set to 10.
    /// </summary>
    float CheckTime()
    {
        ulong lastTime = 0;
        float timeSave = 300;
        // With no saved "lastTime" the offline step is skipped and the returned countdown is the
        // saved timer, or a full 300 s period if none.
        if (PlayerPrefab.GetStringValues("lastTime") != "")
        {
            lastTime = ulong.Parse(PlayerPrefab.GetStringValues("lastTime"));
        }
        if (PlayerPrefab.GetFloatValues("timer") != 0)
        {
            timeSave = PlayerPrefab.GetFloatValues("timer");
        }
        if (lastTime != 0)
        {
            ulong elapsedTicks = (ulong)System.DateTime.Now.Ticks - lastTime;
            ulong milliseconds = elapsedTicks / System.TimeSpan.TicksPerMillisecond;
            float timeCurr = (float)milliseconds / 1000;
            if (timeCurr < timeSave + (10 - currHealth - 1) * 300)
            {
                int tempHealth = 0;
                if (timeCurr >= timeSave)
                {
                    timeCurr -= timeSave;
                    tempHealth++;
                    timeSave = 300 - timeCurr % 300;

                }
                else
                {
                    timeSave -= timeCurr;
                }
                tempHealth += (int)timeCurr / 300;
                currHealth += tempHealth;
            }
            else
                currHealth = 10;
            txtHealth.text = currHealth.ToString();

        }
        return timeSave;
    }

    /// <summary>
    /// Saves on pause, and recomputes the countdown and lives on resume so time spent in the
    /// background still counts.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PlayerPrefab.SetIntValues("startValue", currStartValue);
            PlayerPrefab.SetIntValues("diamoValue", currDiamoValue);
            PlayerPrefab.SetIntValues("currHealth", currHealth);
            LastTime();

        }
        else
            timer = CheckTime();
    }
    private void OnApplicationQuit()
    {
        PlayerPrefab.SetIntValues("startValue", currStartValue);
        PlayerPrefab.SetIntValues("diamoValue", currDiamoValue);
        PlayerPrefab.SetIntValues("currHealth", currHealth);
        LastTime();
    }
}
