using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Scene 0, home: HomeControler, IPAManager, DailyRewardController, SoundBG.</summary>
    public static class HomeScene
    {
        public static void Build()
        {
            Transform canvas = Make.Ui("Canvas", null, 0, 0, 1920, 1080);
            Make.Image("Background", canvas, 960, 540);
            Sprite soundOn = new Sprite("icon_sound_on"), soundOff = new Sprite("icon_sound_off");

            GameObject btnPlay = Make.Button("BtnPlay", canvas, 960, 400).gameObject;
            Button btnAds = Make.Button("BtnAds", canvas, 1800, 60);
            Button btnShare = Make.Button("BtnShare", canvas, 1680, 60);
            Button btnSeting = Make.Button("BtnSeting", canvas, 100, 60);
            // The settings buttons sit folded under the gear until it opens them.
            Button btnSound = Make.Button("BtnSound", canvas, 100, 60, soundOn);
            Button btnFB = Make.Button("BtnFB", canvas, 100, 60);
            Button btnRestore = Make.Button("BtnRestore", canvas, 100, 60);
            btnSound.gameObject.SetActive(false);
            btnFB.gameObject.SetActive(false);
            Button btnGift = Make.Button("BtnGift", canvas, 1800, 300);
            Button btnReward = Make.Button("BtnReward", canvas, 1800, 450);

            GameObject rate = Make.Dialog("DialogRateGame", canvas, "Do you like this game? Rate it!");
            GameObject firstOpen = Make.Dialog("DialogFirstOpen", canvas, "Welcome! Help the hero through 60 levels.");
            GameObject gift = Make.Dialog("DialogGift", canvas, "Daily gifts");
            GameObject reward = Make.Dialog("DialogReward", canvas, "Your reward");
            RectTransform panelChe = Make.Cover(canvas);

            GameObject store = Make.Obj("IPAManager");
            IPAManager iPAManager = store.AddComponent<IPAManager>();

            HomeControler home = Make.Obj("HomeControler").AddComponent<HomeControler>();
            Make.Set(home, "btnSound", btnSound);
            Make.Set(home, "btnRestore", btnRestore);
            Make.Set(home, "btnFB", btnFB);
            Make.Set(home, "btnSeting", btnSeting);
            Make.Set(home, "btnAds", btnAds);
            Make.Set(home, "btnPlay", btnPlay);
            Make.Set(home, "dilogRateGame", rate);
            Make.Set(home, "dialogFirstOpen", firstOpen);
            Make.Set(home, "dialogGift", gift);
            Make.Set(home, "dialogReward", reward);
            home.panelChe = panelChe;
            home.imgSoundOn = soundOn;
            home.imgSoundOff = soundOff;
            home.iPAManager = iPAManager;

            // Seven day markers inside the gift dialog, and the badge on the gift button.
            List<GameObject> days = new List<GameObject>();
            for (int i = 1; i <= 7; i++)
            {
                GameObject day = Make.Image("Claimed day " + i, gift.transform, 600 + i * 90, 500).gameObject;
                day.SetActive(false);
                days.Add(day);
            }
            Image badge = Make.Image("Badge", btnGift.transform, 1840, 340);
            badge.gameObject.SetActive(false);
            DailyRewardController daily = Make.Obj("DailyRewardController").AddComponent<DailyRewardController>();
            Make.Set(daily, "lBtnCliam", days);
            daily.imgNoti = badge;
            daily.contentReward = Make.Text("ContentReward", reward.transform, "", 960, 540);

            Make.Obj("SoundBG").AddComponent<SoundBG>();
        }
    }
}
