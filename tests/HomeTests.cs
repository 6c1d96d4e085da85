/*
 * Drives the home screen through GameRun: each test launches on a fresh saved-data folder, feeds
 * input lines such as taps and waits, and checks PlayerPrefs keys, logged host lines and which
 * scene objects are shown. Several tests keep the folder returned by Fresh and call Launch on it
 * again, so the next start reads what the earlier one saved, as a restart of the program would.
 * Dialog checks allow a second after a tap, and the tests expect a scale of exactly one by then.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    public class HomeTests
    {
        [Fact]
        public void FirstLaunchSeedsDefaultsAndWelcomes()
        {
            Fresh();
            // After the first frames run, the test expects the defaults seeded on a first launch:
            // level 1 and player 0 open, ten each of health, start value and diamonds, and sound
            // on.
            Input("wait 1");
            Assert.Equal(1, Saved("Level 1"));
            Assert.Equal(1, Saved("Player 0"));
            Assert.Equal(10, Saved("currHealth"));
            Assert.Equal(10, Saved("startValue"));
            Assert.Equal(10, Saved("diamoValue"));
            Assert.Equal(1, Saved("sounded"));
            Assert.True(Shown("DialogFirstOpen"));
            Assert.Equal(Vector3.one, Obj("DialogFirstOpen").transform.localScale);
            // The handler name is tapped with its own spelling, and a second is allowed before the
            // dialog is checked as hidden.
            Input("tap HomeControler.ExitDilogFirstOpen", "wait 1");
            Assert.False(Shown("DialogFirstOpen"));
        }

        [Fact]
        public void LaunchesCountAndRateDialogShowsOnce()
        {
            string dir = Fresh();
            // Fresh counts one launch and logs the interstitial load, and the rate dialog stays
            // away on that first start.
            Assert.Equal(1, Saved("CountOpenGame"));
            Assert.True(Said("[ads] interstitial load"));
            Assert.False(Shown("DialogRateGame"));
            // The second start on the same folder brings up the rate dialog by itself.
            Launch(dir);
            Input("wait 1");
            Assert.True(Shown("DialogRateGame"));
            Input("tap HomeControler.CLickNo", "wait 1");
            Assert.False(Shown("DialogRateGame"));
            Assert.False(Said("[url]"));
            // After No, the dialog can still be opened by hand, and Yes then opens the store link
            // and closes it.
            Input("tap HomeControler.ShowDilogRateGame", "wait 1", "tap HomeControler.ClickYes", "wait 1");
            Assert.True(Said("[url] https://play.google.com/store/apps/details?id=com.example.puzzlegame"));
            Assert.False(Shown("DialogRateGame"));
            // After Yes, a later start no longer shows the dialog.
            Launch(dir);
            Input("wait 1");
            Assert.False(Shown("DialogRateGame"));
            Assert.Equal(4, Saved("CountOpenGame"));
        }

        /// <summary>
        /// The mute flag is read from the AudioSource on the SoundManager object, which Obj finds
        /// active or not.
        /// </summary>
        static bool Muted() => Obj("SoundManager").GetComponent<AudioSource>().mute;

        static string SoundIcon() => Obj("BtnSound").GetComponent<Image>().sprite.name;

        [Fact]
        public void SoundSwitchIsSavedAndAppliedAtNextStart()
        {
            string dir = Fresh();
            Input("tap HomeControler.ClickBtnSound", "pause");
            Assert.True(Muted());
            Assert.Equal("icon_sound_off", SoundIcon());
            Assert.Equal(0, Saved("sounded"));
            // On the next start the saved 0 is applied before any tap: the menu music is logged as
            // muted and the off icon is shown.
            Launch(dir);
            Assert.True(Said("[audio] music_menu (loop) (muted)"));
            Assert.Equal("icon_sound_off", SoundIcon());
            // A second tap, followed by quit, turns the sound back on and saves sounded as 1.
            Input("tap HomeControler.ClickBtnSound", "quit");
            Assert.False(Muted());
            Assert.Equal("icon_sound_on", SoundIcon());
            Assert.Equal(1, Saved("sounded"));
        }

        /// <summary>
        /// Reads the anchored y, in UI pixels, so the cast needs the named object to carry a
        /// RectTransform.
        /// </summary>
        static float Y(string name) => ((RectTransform)Obj(name).transform).anchoredPosition.y;

        [Fact]
        public void SettingsFanOutWhileGearTurnsAndFoldBack()
        {
            Fresh();
            // A tenth of a second after the first tap the gear has already turned from zero, so
            // the fan-out is animated.
            Input("tap HomeControler.ClickBtnSeting", "wait 0.1");
            Assert.NotEqual(0f, Obj("BtnSeting").transform.localRotation.eulerAngles.z);
            // This tap lands while the first animation still runs; a single click sound and the
            // buttons still shown a second later show that it is ignored.
            Input("tap HomeControler.ClickBtnSeting", "wait 1");
            Assert.Equal(1, Count("sound_click"));
            Assert.True(Shown("BtnSound") && Shown("BtnFB") && Shown("BtnRestore"));
            // Fanned out, the three buttons stand 90 pixels apart from 150 up, and folding puts
            // BtnSound back at 60.
            Assert.Equal(new[] { 150f, 240f, 330f }, new[] { Y("BtnSound"), Y("BtnFB"), Y("BtnRestore") });
            Input("tap HomeControler.ClickBtnSeting", "wait 1");
            Assert.False(Shown("BtnSound") || Shown("BtnFB") || Shown("BtnRestore"));
            Assert.Equal(60f, Y("BtnSound"));
        }

        [Fact]
        public void PlayFadesCoverHidesBannerAndOpensChooseMap()
        {
            Fresh();
            // Half a second after Play the top banner is hidden and the cover is over 0.4 opaque
            // while scene 0 is still active, and a second later scene 1 has loaded.
            Input("wait 1", "tap HomeControler.ClickBtnPlay", "wait 0.5");
            Assert.True(Said("[ads] banner top hide"));
            Assert.True(Obj("PanelChe").GetComponent<Image>().color.a > 0.4f);
            Assert.Equal(0, Host.ActiveSceneIndex);
            Input("wait 1");
            Assert.Equal(1, Host.ActiveSceneIndex);
        }

        [Fact]
        public void NoAdsIsSavedOnlyWhenPaidAndHidesButtonsAtNextStart()
        {
            string dir = Fresh();
            // With no purchase marked, the buy is declined and the restore finds nothing, so noAds
            // stays 0.
            Input("tap HomeControler.ClickBtnAds", "tap HomeControler.ClickBtnRestore");
            Assert.True(Said("[store] buy com.example.puzzlegame.noads: declined"));
            Assert.True(Said("[store] restore: nothing"));
            Assert.Equal(0, Saved("noAds"));
            // Only after MarkPaid does a tap on the same button save noAds and report the purchase
            // to analytics.
            StandInStore.MarkPaid(IPAManager.ProductNoAds);
            Input("tap HomeControler.ClickBtnAds");
            Assert.Equal(1, Saved("noAds"));
            Assert.True(Said("[analytics] BoughtInApp"));
            // On the next start the saved noAds hides the ads and restore buttons and no
            // interstitial is loaded.
            Launch(dir);
            Assert.False(Shown("BtnAds") || Shown("BtnRestore"));
            Assert.False(Said("[ads] interstitial load"));
        }

        [Fact]
        public void FacebookInitOnEnablePageAndShare()
        {
            Fresh();
            Assert.True(Said("[facebook] init") && Said("[facebook] activate app"));
            // Disabling and enabling the controller gives one init in all but a second activate
            // app, so init runs once and activation on each enable.
            Obj("HomeControler").SetActive(false);
            Obj("HomeControler").SetActive(true);
            Assert.Equal(1, Count("[facebook] init"));
            Assert.Equal(2, Count("[facebook] activate app"));
            // In this run the share ends cancelled, which the game logs as a ShareLink error.
            Input("tap HomeControler.ClickBtnFb", "tap HomeControler.ClickBtnShare");
            Assert.True(Said("[url] https://www.facebook.com/samplestudiopage/?ref=ingame"));
            Assert.True(Said("[facebook] share https://play.google.com/store/apps/details?id=com.example.puzzlegame: cancelled"));
            Assert.True(Said("[log] ShareLink error"));
        }

        [Fact]
        public void GiftAndRewardDialogsOpenAndClose()
        {
            Fresh();
            // Both dialogs follow the same naming, ShowDialog and ExitDilog plus the suffix, so
            // one loop checks them alike.
            foreach (string d in new[] { "Gift", "Reward" })
            {
                Input("tap HomeControler.ShowDialog" + d, "wait 1");
                Assert.True(Shown("Dialog" + d));
                Assert.Equal(Vector3.one, Obj("Dialog" + d).transform.localScale);
                Input("tap HomeControler.ExitDilog" + d, "wait 1");
                Assert.False(Shown("Dialog" + d));
            }
        }

        /// <summary>
        /// Opens the gift dialog, taps the claim check and waits a second; the test below calls it
        /// twice on one day to show only one claim counts.
        /// </summary>
        static void Gift() => Input("tap HomeControler.ShowDialogGift", "tap DailyRewardController.CheckGift", "wait 1");

        [Fact]
        public void DailyRewardClaimsOnceADaySevenInAll()
        {
            string dir = Fresh();
            // The badge marks a gift that can be claimed now.
            Assert.True(Shown("Badge"));
            Gift();
            Gift();
            Assert.True(Shown("Claimed day 1"));
            Assert.False(Shown("Claimed day 2"));
            Assert.Equal(1, Saved("countDay"));
            Launch(dir);
            Assert.False(Shown("Badge"));
            // lastTimeReward holds DateTime ticks as a string, so moving it back a day makes the
            // next start offer day 2.
            PlayerPrefs.SetString("lastTimeReward", DateTime.Now.AddDays(-1).Ticks.ToString());
            Launch(dir);
            Assert.True(Shown("Badge"));
            Gift();
            Assert.True(Shown("Claimed day 2"));
            Assert.Equal(2, Saved("countDay"));
            // With countDay at 7 all seven are claimed: a day later there is still no badge, and a
            // claim leaves the count at 7.
            PlayerPrefs.SetInt("countDay", 7);
            PlayerPrefs.SetString("lastTimeReward", DateTime.Now.AddDays(-1).Ticks.ToString());
            Launch(dir);
            Assert.False(Shown("Badge"));
            Gift();
            Assert.Equal(7, Saved("countDay"));
        }

        [Fact]
        public void NewGiftComparesCalendarDatesAcrossYearEnd()
        {
            string dir = Fresh();
            PlayerPrefs.SetInt("countDay", 1);
            // A last claim on December 31 of the year before has a larger day-of-year number than
            // any date this year, yet the next start still offers the gift, so whole dates are
            // compared.
            PlayerPrefs.SetString("lastTimeReward", new DateTime(DateTime.Now.Year - 1, 12, 31).Ticks.ToString());
            Launch(dir);
            Assert.True(Shown("Badge"));
            Gift();
            Assert.Equal(2, Saved("countDay"));
            // A start on the same day as the claim offers no badge, and a further claim leaves
            // countDay at 2.
            Launch(dir);
            Assert.False(Shown("Badge"));
            Gift();
            Assert.Equal(2, Saved("countDay"));
        }
    }
}
