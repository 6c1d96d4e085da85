using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Scene 3, level: MainController, UIController with its panels, the hero, StarDisPlay and the
    /// camera. MainController loads the map "AssetsData/level N" (LevelLayout).
    /// </summary>
    public static class LevelScene
    {
        public static void Build()
        {
            Transform canvas = Make.Ui("Canvas", null, 0, 0, 1920, 1080);
            Sprite soundOn = new Sprite("icon_sound_on"), soundOff = new Sprite("icon_sound_off");
            Sprite revive = new Sprite("icon_revive");
            Text txtTitle = Make.Text("TxtTitle", canvas, "", 960, 1040);
            Image imgHS = Make.Image("ImgHS", canvas, 1600, 1020, revive);
            Text txtHS = Make.Text("TxtHS", canvas, "", 1650, 1020);
            GameObject guideText = Make.Text("GuideText", canvas, "Hold an arrow to walk, tap the up arrow to jump", 960, 700).gameObject;

            // The star icons: a dim one each, with the lit one inside it.
            List<GameObject> starsOn = new List<GameObject>();
            RectTransform starDisPlay = Make.Ui("StarDisPlay", canvas, 200, 1020, 300, 80);
            for (int i = 1; i <= 3; i++)
            {
                Image dim = Make.Image("StarOff" + i, starDisPlay, 80 * i, 0);
                starsOn.Add(Make.Image("StarOn" + i, dim.transform, 0, 0, new Sprite("icon_star")).gameObject);
            }
            Make.Set(starDisPlay.gameObject.AddComponent<StarDisPlay>(), "lStarOn", starsOn);

            // The on-screen controls.
            RectTransform btnLeft = Make.Button("BtnLeft", canvas, 150, 150).image.rectTransform;
            RectTransform btnRight = Make.Button("BtnRight", canvas, 350, 150).image.rectTransform;
            RectTransform btnJump = Make.Button("BtnJump", canvas, 1750, 150).image.rectTransform;
            GameObject btnPause = Make.Button("BtnPause", canvas, 1850, 1020).gameObject;
            Button btnShowButtonPause = Make.Button("BtnShowButtonPause", canvas, 1850, 1060);

            // The pause menu: its frame slides in.
            GameObject panelMenu = Make.Image("PanelMenu", canvas, 960, 540).gameObject;
            panelMenu.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(1920, 1080);
            RectTransform recKhung = Make.Image("Khung", panelMenu.transform, 960, 540).rectTransform;
            Make.Button("BtnPlay", recKhung, 960, 640);
            Button btnSound = Make.Button("BtnSound", recKhung, 860, 500, soundOn);
            Button btnReturn = Make.Button("BtnReturn", recKhung, 1060, 500);
            Make.Button("BtnBack", recKhung, 960, 380);

            GameObject panelWin = Make.Dialog("PanelWin", canvas, "You made it through all the levels!");
            GameObject panelGameOver = Make.Dialog("PanelGameOver", canvas, "Game over");
            Text txtLevel = Make.Text("TxtLevel", panelGameOver.transform, "", 960, 640);
            Button btnReplay = Make.Button("BtnReplay", panelGameOver.transform, 860, 400);
            Make.Button("BtnBack", panelGameOver.transform, 1060, 400);
            GameObject panelGuide = Make.Dialog("PanelGuide", canvas);
            GameObject guideFly = Make.Text("GuideFly", panelGuide.transform, "Hold jump in the air to fly", 960, 540).gameObject;
            GameObject guideFire = Make.Text("GuideFire", panelGuide.transform, "Keep away from the fire", 960, 540).gameObject;
            guideFly.SetActive(false);
            guideFire.SetActive(false);
            GameObject dialogNL = Make.Dialog("DialogUnlockNextLevel", canvas, "Skip this level for " + Common.unlockLevelPrice + " stars?");
            Button btnYesNL = Make.Button("BtnYes", dialogNL.transform, 860, 400);
            Make.Button("BtnNo", dialogNL.transform, 1060, 400);
            Make.Button("BtnExit", dialogNL.transform, 1300, 700);
            RectTransform panelChe = Make.Cover(canvas);

            Make.Obj("MainController").AddComponent<MainController>().panelChe = panelChe;

            UIController ui = Make.Obj("UIController").AddComponent<UIController>();
            Make.Set(ui, "btnReturn", btnReturn);
            Make.Set(ui, "btnSound", btnSound);
            Make.Set(ui, "btnReplay", btnReplay);
            Make.Set(ui, "btnYesDiaLogNL", btnYesNL);
            Make.Set(ui, "btnPause", btnPause);
            Make.Set(ui, "guideText", guideText);
            Make.Set(ui, "btnShowButtonPause", btnShowButtonPause.gameObject);
            Make.Set(ui, "panelMenu", panelMenu);
            Make.Set(ui, "panelWin", panelWin);
            Make.Set(ui, "panelGameOver", panelGameOver);
            Make.Set(ui, "panelGuide", panelGuide);
            Make.Set(ui, "contentTypeGuide1", guideFly);
            Make.Set(ui, "contentTypeGuide2", guideFire);
            Make.Set(ui, "dialogUnlockNextLevel", dialogNL);
            Make.Set(ui, "recKhung", recKhung);
            Make.Set(ui, "imgSoundOff", soundOff);
            Make.Set(ui, "imgSoundOn", soundOn);
            Make.Set(ui, "imgHS", imgHS);
            Make.Set(ui, "spriteHS", revive);
            Make.Set(ui, "txtTitle", txtTitle);
            Make.Set(ui, "txtLevel", txtLevel);
            Make.Set(ui, "txtHS", txtHS);
            ui.panelChe = panelChe;

            // The hero: two units tall, one wide; GetPosPlayer puts it on the start.
            GameObject hero = Make.Obj("Player", null, 2, 1);
            hero.tag = "Player";
            hero.AddComponent<SpriteRenderer>();
            Rigidbody2D body = hero.AddComponent<Rigidbody2D>();
            body.mass = 3;
            body.gravityScale = 3;
            hero.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            MovementConfig config = ScriptableObject.CreateInstance<MovementConfig>();
            config.moveForceStart = 3600;
            config.jumpForce = 1800;
            config.maxMoveValocity = 6;
            config.MaxJumpVelocity = 1;
            config.jumDelay = 0.2f;
            Player player = hero.AddComponent<Player>();
            hero.AddComponent<HealthPlayer>();
            player.defaultMovementConfig = config;
            player.playerMask = 1 << LevelLayout.GroundLayer;
            player.lSpritePlayer = new List<Sprite>();
            player.lSpritePlayer2 = new List<Sprite>();
            for (int i = 0; i < 4; i++)
            {
                player.lSpritePlayer.Add(new Sprite("player" + i));
                player.lSpritePlayer2.Add(new Sprite("player" + i + "_dead"));
            }
            GameObject wing = Make.Obj("Wing");
            wing.AddComponent<SpriteRenderer>();
            player.Wing = Host.MakePrefab(wing);
            player.btnLeft = btnLeft;
            player.btnRight = btnRight;
            player.btnJump = btnJump;

            GameObject cam = Make.Obj("Main Camera");
            cam.transform.position = new Vector3(2, 4, -10);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<CameraFollow>();
        }
    }
}
