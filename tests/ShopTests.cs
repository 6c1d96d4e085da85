/*
 * Drives the level-1 shop with scripted input and checks the star, life, revive and unlock values
 * it shows and saves. Each test seeds PlayerPrefs after Fresh() and before loading the level, so
 * the shop reads them when it starts. Buy runs the whole open, confirm and close dialog sequence.
 * The waits let dialogs and timers move forward between taps. Lives refill one per 300 s, counting
 * time spent away, and stop at 10.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Reads the text of the Text component on the named object.
        /// </summary>
        static string T(string name) => Obj(name).GetComponent<Text>().text;

        /// <summary>
        /// Opens an item's confirm dialog, confirms, then closes it. The waits let each dialog step
        /// finish before the next tap.
        /// </summary>
        static void Buy(string item) => Input("tap ShopController.ShowDilogTB " + item, "wait 1",
            "tap ShopController.ClickYesButton", "tap ShopController.ExitDilogTB", "wait 1");

        /// <summary>Saved values before the shop opens: lives, the clock, minutes away, stars.</summary>
        static void Open(int lives, int awayMinutes = -1, int stars = 10)
        {
            // A negative awayMinutes leaves lastTime unset, so no away time is credited.
            Fresh();
            PlayerPrefs.SetInt("currHealth", lives);
            PlayerPrefs.SetInt("startValue", stars);
            PlayerPrefs.SetFloat("timer", 300);
            // lastTime holds the tick count of the moment awayMinutes minutes ago.
            if (awayMinutes >= 0) PlayerPrefs.SetString("lastTime", DateTime.Now.AddMinutes(-awayMinutes).Ticks.ToString());
            Input("level 1", "wait 1.5");
        }

        [Fact]
        public void FirstShopStartSeedsAndShowsValues()
        {
            Fresh();
            // firstTime 0 makes the shop seed the values checked below: 10 stars, 10 diamonds, 5
            // lives, 3 revives.
            PlayerPrefs.SetInt("firstTime", 0);
            Input("level 1", "wait 1");
            Assert.Equal("10", T("TxtStar"));
            Assert.Equal("10", T("TxtDiamond"));
            Assert.Equal("5", T("TxtHealth"));
            Assert.Equal("You Have: 3", T("TxtHS"));
        }

        [Fact]
        public void BuysWithEnoughStarsElsePopupAndNothingTaken()
        {
            // 35 stars pays exactly for the unlock (20), btnItemThemLuot (10) and one revive (5),
            // so the second revive finds 0 stars.
            Open(6, -1, 35);
            Buy("btnItemKhoa");
            Assert.Equal(1, Saved("Level 2"));
            // The unlock saves Level 2 and disables its button.
            Assert.False(Obj("btnItemKhoa").GetComponent<Button>().interactable);
            Buy("btnItemThemLuot");
            Assert.Equal("10", T("TxtHealth"));
            Assert.Equal("Full", T("TxtTimeHealth"));
            Buy("btnItemHoiSinh");
            Assert.Equal("You Have: 1", T("TxtHS"));
            Assert.Equal("0", T("TxtStar"));
            Buy("btnItemHoiSinh");
            // The failed buy takes no stars and leaves hoiSinh at 1. The failure dialog closes by
            // itself within 2.5 s.
            Assert.True(Shown("DialogMuaThatBai"));
            Assert.Equal("0", T("TxtStar"));
            Assert.Equal(1, Saved("hoiSinh"));
            Input("wait 2.5");
            Assert.False(Shown("DialogMuaThatBai"));
        }

        [Fact]
        public void UnlockIsChargedOnceForALevel()
        {
            Open(10, -1, 45);
            // Two confirms on one dialog: the first takes 20 of 45 stars, the second shows the
            // failure dialog, and the list count stays at 2.
            Input("tap ShopController.ShowDilogTB btnItemKhoa", "wait 1",
                "tap ShopController.ClickYesButton", "tap ShopController.ClickYesButton");
            Assert.Equal("25", T("TxtStar"));
            Assert.True(Shown("DialogMuaThatBai"));
            Assert.Equal(2, Saved("countListSTTLevel"));
        }

        [Fact]
        public void BrowsesAndBuysCharacter()
        {
            Open(10, -1, 60);
            // Two Next taps reach player2, priced at 50. Browsing leaves indexPlayerChoosed at 0.
            Input("tap ShopController.ClickChoosePlayer btnNext", "tap ShopController.ClickChoosePlayer btnNext");
            Assert.Equal("player2", Obj("ImgPlayer").GetComponent<Image>().sprite.name);
            Assert.Equal("50", Obj("GiaTien").GetComponent<ButtonItem>().txtGiaSao.text);
            Assert.Equal(0, Saved("indexPlayerChoosed"));
            // 60 − 50 leaves 10 stars. The buy saves Player 2, selects index 2 and hides the price
            // button.
            Buy("GiaTien");
            Assert.Equal("10", T("TxtStar"));
            Assert.Equal(1, Saved("Player 2"));
            Assert.Equal(2, Saved("indexPlayerChoosed"));
            Assert.False(Shown("GiaTien"));
        }

        [Fact]
        public void CreditsTimeAwayAndRefillsEvery300s()
        {
            // 720 s away with 300 s on the clock: one life at 300 s, one at 600 s, 180 s left.
            Open(6, 12);
            Assert.Equal("8", T("TxtHealth"));
            // The 1.5 s wait after loading has already run: 180 − 1.5 = 178.5 shows as 02:58.
            Assert.Equal("02:58", T("TxtTimeHealth"));
            Input("wait 180");
            // The remaining 180 s add one more life.
            Assert.Equal("9", T("TxtHealth"));
        }

        [Fact]
        public void ResumeCreditsAwayTimeUpToTen()
        {
            Open(9);
            Input("pause");
            // lastTime is rewritten while paused, so resume credits 12 minutes. That would add two
            // lives to 9, but lives stop at 10.
            PlayerPrefs.SetString("lastTime", DateTime.Now.AddMinutes(-12).Ticks.ToString());
            Input("resume");
            Assert.Equal("10", T("TxtHealth"));
            Assert.Equal("Full", T("TxtTimeHealth"));
        }

        [Fact]
        public void PlayNeedsALifeThenOpensLevel()
        {
            Open(0);
            // With 0 lives, the life dialog opens as soon as the shop starts.
            Assert.Equal("Recover full life", T("TxtND"));
            Input("tap ShopController.ExitDilogTB", "wait 1", "tap ShopController.ClickButtonPlay", "wait 1");
            // Play with no lives reopens DilogTB instead of loading a level.
            Assert.True(Shown("DilogTB"));
            Input("tap ShopController.ClickYesButton", "tap ShopController.ExitDilogTB", "wait 1",
                "tap ShopController.ClickButtonPlay", "wait 1.5");
            // Confirming spent all 10 stars to refill to 10 lives, and Play then loaded scene 3.
            Assert.Equal(3, Host.ActiveSceneIndex);
            Assert.Equal(10, Saved("currHealth"));
            Assert.Equal(0, Saved("startValue"));
        }

        [Fact]
        public void SavesOnPauseQuitAndBack()
        {
            // Each revive costs 5 of 15 stars. Pause, Back and quit each save the current count:
            // 10, then 5, then 0.
            Open(10, -1, 15);
            Buy("btnItemHoiSinh");
            Input("pause");
            Assert.Equal(10, Saved("startValue"));
            Input("resume");
            Buy("btnItemHoiSinh");
            Input("tap ShopController.ClickButtonBack", "wait 1.5");
            // Back saves and returns to scene 1.
            Assert.Equal(1, Host.ActiveSceneIndex);
            Assert.Equal(5, Saved("startValue"));
            Input("level 1", "wait 1");
            Buy("btnItemHoiSinh");
            Input("quit");
            Assert.Equal(0, Saved("startValue"));
        }
    }
}
