/*
 * Plays levels reached through the shop and checks the hero, hazards, HUD, saved progress and the
 * pause, skip and game-over panels. Play picks a level, optionally stores revives under hoiSinh,
 * taps Play in the shop and waits 1.5 s; At teleports the hero and runs a short wait, which is how
 * spikes, enemies, stars and the destination are reached. Saved values come from PlayerPrefs, the
 * timescale shows whether play is stopped, and scene indices and logged lines confirm transitions,
 * sounds, ads and analytics.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    /// <summary>The level screen (scene 3), reached through the shop.</summary>
    public class LevelTests
    {
        static Transform Hero => Player.Instance.transform;
        static State.CharacterState HeroState => Player.Instance._currState;
        /// <summary>
        /// Reads the text of the Text component on the named object.
        /// </summary>
        static string T(string name) => Obj(name).GetComponent<Text>().text;

        /// <summary>From the shop into the level, half a second in; revives stored first.</summary>
        static void Play(int level, int revives = 0)
        {
            // Only a positive count is written, so otherwise the launch's saved value is left as
            // it is.
            if (revives > 0) PlayerPrefs.SetInt("hoiSinh", revives);
            Input("level " + level, "tap ShopController.ClickButtonPlay", "wait 1.5");
        }

        /// <summary>Puts the hero at (x, y), then runs that many seconds.</summary>
        static void At(float x, float y, float wait = 0.1f)
        {
            Hero.position = new Vector3(x, y, 0);
            // The invariant culture keeps a decimal point in the wait line.
            Input("wait " + wait.ToString(CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData(1, "music_section1", "GuideText")]
        [InlineData(25, "music_section1", "GuideFly")]
        [InlineData(41, "music_section2_cream", "GuideFire")]
        public void LevelStartsWithMusicMapTitleAndHint(int level, string music, string hint)
        {
            Fresh();
            Play(level);
            Assert.True(Said("[audio] " + music));
            Assert.Equal("Level " + level, T("TxtTitle"));
            foreach (string name in new[] { "Ground(Clone)", "Start(Clone)", "Enemy(Clone)", "Destination(Clone)" })
                Assert.Equal("GameObjects", Obj(name).transform.parent.name);
            Assert.True(Shown(hint));
            // Level 1's guide leaves time running and is closed by a click anywhere; the others
            // stop time until their exit is tapped.
            Assert.Equal(level == 1 ? 1 : 0, Time.timeScale);
            Input(level == 1 ? "click 960 540" : "tap UIController.exitPanelGuide");
            Assert.False(Shown(hint));
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void HeroWalksByKeysAndButtonsAndJumpsOntoTheStep()
        {
            Fresh();
            Play(1);
            // A second on D carries the hero 5 to 9 units right, and half a second of the left
            // button takes it back more than one.
            Input("key D down", "wait 1", "key D up", "wait 1");
            float x = Hero.position.x;
            Assert.InRange(x, 5, 9);
            Input("tap Player.ClickMoveLeft true", "wait 0.5", "tap Player.ClickMoveLeft false", "wait 1");
            Assert.True(Hero.position.x < x - 1);
            // Down and enter with 2 start a run to the right at 5 to 7 units per second.
            Input("tap Player.EventDown 2", "tap Player.EventEnter 2", "wait 1");
            Assert.InRange(Player.Instance.GetComponent<Rigidbody2D>().velocity.x, 5, 7);
            // Jump only from the ground: held in the air, it waits for the landing.
            At(8, 3, 0);
            // Placed at y 3 with no wait, the hero is airborne when jump is held: no jump sound by
            // 0.2 s, JUMP by 0.5 s, and WALL at y 2.5 on the step a second later.
            Input("tap Player.ClickJump true", "wait 0.2");
            Assert.False(Said("sound_jump"));
            Input("wait 0.3");
            Assert.Equal(State.CharacterState.JUMP, HeroState);
            Input("wait 1");
            Assert.Equal(State.CharacterState.WALL, HeroState);
            Assert.Equal(2.5f, Hero.position.y, 2);
        }

        [Fact]
        public void SpikeRevivesAtTheCheckpointElseSpendsALifeAndEndsTheGame()
        {
            Fresh();
            Play(1, 1);
            Assert.Equal("1", T("TxtHS"));
            // With one revive, the spike at 27 after the checkpoint at 23 puts the hero back at
            // 23, spends the revive and empties the HUD.
            At(23, 1);
            At(27, 1);
            Assert.Equal(23f, Hero.position.x, 2);
            Assert.Equal(0, Saved("hoiSinh"));
            Assert.Equal("", T("TxtHS"));
            // Twenty minutes at full health since the clock was stamped: the loss still costs a life.
            PlayerPrefs.SetString("lastTime", System.DateTime.Now.AddMinutes(-20).Ticks.ToString());
            string stamp = PlayerPrefs.GetString("lastTime");
            // Without a revive the hero dies; health stays 10 at first and is 9 after 1.5 s more,
            // with a new stamp, the game-over panel, ads and one loss event.
            At(27, 1, 1);
            Assert.Equal(State.CharacterState.DEAD, HeroState);
            Assert.Equal(10, Saved("currHealth"));
            Input("wait 1.5");
            Assert.Equal(9, Saved("currHealth"));
            Assert.NotEqual(stamp, PlayerPrefs.GetString("lastTime"));
            Assert.True(Shown("PanelGameOver"));
            Assert.Equal("Level 1", T("TxtLevel"));
            Assert.Equal(0, Time.timeScale);
            Assert.True(Said("[ads] banner bottom show"));
            Assert.True(Said("[ads] interstitial show"));
            Assert.Equal(1, Count("Lost_Level1"));
        }

        [Theory]
        [InlineData(25)]
        [InlineData(10)]
        public void ThirdLossOffersToSkipTheLevel(int stars)
        {
            Fresh();
            Play(1);
            PlayerPrefs.SetInt("startValue", stars);
            // A replay of level 1 with five open: skipping it opens no further level.
            PlayerPrefs.SetInt("countListSTTLevel", 5);
            // Three deaths on the spike at 27, with a return tapped between them, make the third
            // loss open the skip dialog instead of game over.
            for (int i = 0; i < 3; i++)
            {
                if (i > 0) Input("tap UIController.ClickBtnReturn");
                At(27, 1, 2.5f);
            }
            Assert.Equal(3, Count("Lost_Level1"));
            Assert.False(Shown("PanelGameOver"));
            Assert.True(Shown("DialogUnlockNextLevel"));
            // Yes is enabled only from 20 stars; accepting spends 20, so 25 gives 5 and level 2,
            // while No at 10 keeps the stars and brings up game over.
            Assert.Equal(stars >= 20, Obj("BtnYes").GetComponent<Button>().interactable);
            Input(stars >= 20 ? "tap UIController.ClickYesDialogNL" : "tap UIController.ClickNoDialogNL", "wait 1");
            Assert.False(Shown("DialogUnlockNextLevel"));
            Assert.Equal(stars >= 20 ? 2 : 1, Common.currLevel);
            Assert.Equal(stars >= 20 ? 5 : 10, Saved("startValue"));
            Assert.Equal(stars < 20, Shown("PanelGameOver"));
            // Under the game-over panel the game stays stopped, without the pause button.
            Assert.Equal(stars < 20 ? 0 : 1, Time.timeScale);
            Assert.Equal(stars >= 20, Shown("BtnPause"));
            Assert.Equal(5, Saved("countListSTTLevel"));
        }

        [Fact]
        public void EnemyKillsFromTheSideAndDiesWhenStompedFromAbove()
        {
            Fresh();
            Play(1, 1);
            GameObject enemy = Obj("Enemy(Clone)");
            // Walking into the enemy from 0.9 left kills from the side: the revive is spent and
            // the hero is back at x 2.
            At(enemy.transform.position.x - 0.9f, 1);
            Assert.Equal(0, Saved("hoiSinh"));
            Assert.Equal(2f, Hero.position.x, 2);
            // Holding W and dropping onto the enemy from y 2.6 stomps it: a death sound, a bounce
            // above y 4, the enemy gone within two seconds and health untouched.
            Input("key W down", "wait 0.4");
            At(enemy.transform.position.x, 2.6f, 0.4f);
            Assert.True(Said("sound_deadMale1"));
            Assert.True(Hero.position.y > 4);
            Input("wait 2");
            Assert.True(enemy == null);
            Assert.Equal(State.CharacterState.WALL, HeroState);
            Assert.Equal(10, Saved("currHealth"));
        }

        [Fact]
        public void PickedStarsLightTheHudFillTheWalletAndTheBestCountIsKept()
        {
            Fresh();
            Play(1);
            // The loop walks a fixed copy of the stars, so picking one cannot change the list
            // while it is being walked.
            foreach (Transform star in Host.SceneObjects.Where(g => g.name == "Star(Clone)").Select(g => g.transform).ToArray())
                At(star.position.x, star.position.y);
            Assert.True(Shown("StarOn1") && Shown("StarOn2") && Shown("StarOn3"));
            // Three stars take the wallet from 10 to 13; reaching 150 saves 3 as lStar1 and the
            // next level begins with the HUD stars off.
            Assert.Equal(13, Saved("startValue"));
            At(150, 1, 1);
            Assert.Equal(3, Saved("lStar1"));
            Assert.False(Shown("StarOn1"));
            // A replay with fewer stars keeps the best count.
            Play(1);
            At(6, 1);
            At(150, 1, 1);
            Assert.Equal(3, Saved("lStar1"));
        }

        [Fact]
        public void DestinationOpensTheNextLevelAndLevel60IsWon()
        {
            Fresh();
            Play(1);
            // Reaching 150 wins level 1: level 2 is opened and loaded in place, with one
            // destination and the hero back at x 2.
            At(150, 1, 1);
            Assert.True(Said("Win_Level1"));
            Assert.Equal(2, Common.currLevel);
            Assert.Equal("Level 2", T("TxtTitle"));
            Assert.Equal(1, Saved("Level 2"));
            Assert.Single(Host.SceneObjects, g => g.name == "Destination(Clone)");
            Assert.Equal(2f, Hero.position.x, 2);
            // Level 60 ends with the win panel, and a second later the scene 1 menu is loaded.
            Play(60);
            At(150, 1, 0.2f);
            Assert.True(Shown("PanelWin"));
            Input("wait 1");
            Assert.Equal(1, Host.ActiveSceneIndex);
        }

        [Fact]
        public void PauseMenuStopsResumesMutesReplaysAndLeaves()
        {
            Fresh();
            Play(1);
            At(6, 1);
            // Pausing stops time, shows the menu and the bottom banner.
            Input("tap UIController.ClickOnBtnPause");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Shown("PanelMenu"));
            Assert.True(Said("[ads] banner bottom show"));
            Input("tap UIController.ClickBtnSound");
            Assert.Equal("icon_sound_off", Obj("BtnSound").GetComponent<Image>().sprite.name);
            Input("tap UIController.ClickBtnPlay");
            Assert.Equal(1, Time.timeScale);
            Assert.False(Shown("PanelMenu"));
            // Return from pause restarts the level: hero at 2, HUD stars off and all three stars
            // back.
            Input("tap UIController.ClickOnBtnPause", "tap UIController.ClickBtnReturn", "wait 0.2");
            Assert.Equal(2f, Hero.position.x, 2);
            Assert.False(Shown("StarOn1"));
            Assert.Equal(3, Host.SceneObjects.Count(g => g.name == "Star(Clone)"));
            // Leaving for the level menu loads scene 1, and the mute chosen in the pause menu
            // stays saved.
            Input("tap UIController.ClickOnBtnPause", "tap UIController.ClickBtnBackMenuChooseLevel", "wait 1.2");
            Assert.Equal(1, Host.ActiveSceneIndex);
            Assert.Equal(0, Saved("sounded"));
            // The next level starts muted.
            Play(1);
            Assert.True(Said("[audio] music_section1 (loop) (muted)"));
        }

        [Fact]
        public void CameraFollowsTheHeroBetweenTheWalls()
        {
            Fresh();
            Play(1);
            // The camera's x follows the hero but is held between -5 and 160: 25 stays 25, -20
            // gives -5 and 200 gives 160.
            Transform cam = Camera.main.transform;
            At(25, 1);
            Assert.Equal(25f, cam.position.x, 2);
            At(-20, 1);
            Assert.Equal(-5f, cam.position.x, 2);
            At(200, 1);
            Assert.Equal(160f, cam.position.x, 2);
        }
    }
}
