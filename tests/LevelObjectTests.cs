/*
 * Checks the objects placed on level 1's map and the touch helper components. Most tests go from
 * the shop into the level, then move the hero, wait and sample positions, with windows or
 * tolerances because sampling happens at tenth-of-a-second steps. Play steps single frames until
 * the GameObjects parent exists, so each test starts as soon as the map is built. The last three
 * tests build CheckEventButton, TestGobal and MoveButton by hand through Make and call their
 * handlers directly.
 */
using System.Globalization;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Tests.GameRun;

namespace Tests
{
    /// <summary>The level objects as a map holds them, and the touch helpers.</summary>
    public class LevelObjectTests
    {
        /// <summary>
        /// Reads a private instance field by reflection; a wrong name throws
        /// NullReferenceException, since GetField then gives null.
        /// </summary>
        static object F(object o, string field) => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Only the screen position is filled in, and the EventSystem passed is null.
        /// </summary>
        static PointerEventData At(float x, float y) => new PointerEventData(null) { position = new Vector2(x, y) };

        static Transform Hero => Player.Instance.transform;
        static State.CharacterState HeroState => Player.Instance._currState;

        /// <summary>From the shop into level 1, up to the frame its map is made.</summary>
        static void Play()
        {
            // The level line picks level 1 before Play is tapped in the shop.
            Input("level 1", "tap ShopController.ClickButtonPlay");
            while (Obj("GameObjects") == null) Host.Frame();
        }

        /// <summary>
        /// The invariant culture keeps a decimal point in the input lines whatever the current
        /// culture.
        /// </summary>
        static string N(float f) => f.ToString(CultureInfo.InvariantCulture);

        static void Wait(float seconds) => Input("wait " + N(seconds));

        /// <summary>Puts the hero at (x, 1), standing on the ground, then runs that many seconds.</summary>
        static void HeroAt(float x, float wait = 0.1f)
        {
            // Setting position teleports the hero, and the tests take y 1 as standing on the
            // ground.
            Hero.position = new Vector3(x, 1, 0);
            Wait(wait);
        }

        /// <summary>The screen pixel of the point (dx, dy) units from the object.</summary>
        static string Screen(GameObject go, float dx = 0, float dy = 0)
        {
            // Gives the pixel that the swipe and click input lines expect; z is dropped.
            Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position + new Vector3(dx, dy, 0));
            return N(p.x) + " " + N(p.y);
        }

        /// <summary>The least and greatest x of each transform over that many tenths of a second.</summary>
        static float[] Spans(int tenths, params Transform[] ts)
        {
            // Slots 2j and 2j+1 hold the least and greatest x of transform j, starting at MaxValue
            // and MinValue so the first sample sets both; Spans(30, gear) samples three seconds.
            float[] x = new float[ts.Length * 2];
            for (int j = 0; j < ts.Length; j++) (x[2 * j], x[2 * j + 1]) = (float.MaxValue, float.MinValue);
            for (int i = 0; i < tenths; i++)
            {
                // Samples are taken only after each tenth, so turning points between samples are
                // missed and the asserts use ranges.
                Wait(0.1f);
                for (int j = 0; j < ts.Length; j++)
                {
                    x[2 * j] = System.Math.Min(x[2 * j], ts[j].position.x);
                    x[2 * j + 1] = System.Math.Max(x[2 * j + 1], ts[j].position.x);
                }
            }
            return x;
        }

        static void Near(Transform t, float x, float y)
        {
            Assert.Equal(x, t.localPosition.x, 0.2f);
            Assert.Equal(y, t.localPosition.y, 0.01f);
        }

        [Fact]
        public void PadButtonStartsThePadThatShuttlesWithItsFiresSwitchingSides()
        {
            Fresh();
            Play();
            GameObject pad = Obj("MovingPad(Clone)"), left = Obj("FireLeft"), right = Obj("FireRight");
            // A second at x 45 presses the pad button, which sinks to -0.075; the pad is then near
            // 54 with the left fire lit, and 1.5 s later near 55 to 56 with the right one lit
            // instead.
            HeroAt(45, 1);
            Assert.Equal(-0.075f, Obj("MovingPadButton(Clone)").transform.position.y, 3);
            Assert.InRange(pad.transform.position.x, 53.5f, 54.5f);
            Assert.True(left.activeSelf && !right.activeSelf);
            Wait(1.5f);
            Assert.InRange(pad.transform.position.x, 55, 56);
            Assert.True(right.activeSelf && !left.activeSelf);
        }

        [Fact]
        public void PlateSwitchesOnTheFanThatLiftsTheHero()
        {
            Fresh();
            Play();
            // Before the plate is pressed, a second at 61 leaves the hero on the ground; after
            // standing on the plate at 57, 0.7 s at 61 lifts it above y 2.
            HeroAt(61, 1);
            Assert.Equal(1f, Hero.position.y, 2);
            HeroAt(57);
            Assert.Equal(-0.15f, Obj("CheckVaCham(Clone)").transform.position.y, 3);
            HeroAt(61, 0.7f);
            Assert.True(Hero.position.y > 2);
        }

        [Fact]
        public void FireFirstTogglesAtTheSceneTimeThenEveryTwoSecondsAndBurns()
        {
            Fresh();
            Play();
            GameObject fire = Obj("Fire");
            // The steps reach 0.9, 1.1, 2.9, 3.1 and 5.1 seconds, so the fire first turns on near
            // 1 s and then toggles about every 2 s.
            foreach (var (wait, on) in new[] { (0.9f, false), (0.2f, true), (1.8f, true), (0.2f, false), (2f, true) })
            {
                Wait(wait);
                Assert.Equal(on, fire.activeSelf);
            }
            // The last step left the fire lit, so the hero at 71 burns.
            HeroAt(71);
            Assert.Equal(State.CharacterState.DEAD, HeroState);
        }

        [Fact]
        public void BarsLoopAndTurnAndLineRotationTurnsAtTheControllersSpeed()
        {
            Fresh();
            Play();
            Transform line = Obj("Line").transform, line2 = Obj("Line2").transform;
            Wait(1);
            // One second in, the LineRotation clone and Line both stand at 270 degrees within two,
            // so the line turns with the controller.
            Assert.Equal(270f, Obj("LineRotation(Clone)").transform.eulerAngles.z, 2f);
            Assert.Equal(270f, line.eulerAngles.z, 2f);
            Wait(1);
            // Line and Line2 travel a loop in local coordinates: at 2 s they are at (4.45, 0) and
            // (0, -1.4), and at 5 s at (2.97, -1.4) and (2.97, 0).
            Near(line, 4.45f, 0);
            Near(line2, 0, -1.4f);
            Wait(3);
            Near(line, 2.97f, -1.4f);
            Near(line2, 2.97f, 0);
        }

        [Fact]
        public void GearTurnsBackAtItsMarkersAndKills()
        {
            Fresh();
            Play();
            Transform gear = Obj("Gear").transform;
            // Over three seconds the gear's x runs from about 88.1–89 up to 95–95.9 and back,
            // which the test takes as its marker turns.
            float[] x = Spans(30, gear);
            Assert.InRange(x[0], 88.1f, 89);
            Assert.InRange(x[1], 95, 95.9f);
            HeroAt(gear.position.x);
            Assert.Equal(State.CharacterState.DEAD, HeroState);
        }

        [Fact]
        public void WalkingAndRollingEnemiesPatrolBetweenTheirWalls()
        {
            Fresh();
            Play();
            // Eight seconds of samples: the walking enemy patrols about 31 to 38, the EnemyManager
            // object about 100 to 108.
            float[] x = Spans(80, Obj("Enemy(Clone)").transform, Obj("EnemyManager").transform);
            Assert.InRange(x[0], 30.6f, 31.5f);
            Assert.InRange(x[1], 37.5f, 38.4f);
            Assert.InRange(x[2], 99.6f, 101.5f);
            Assert.InRange(x[3], 106.5f, 108.4f);
        }

        [Fact]
        public void SwipeAcrossTheRopeCutsIt()
        {
            Fresh();
            Play();
            GameObject rope = Obj("Rope(Clone)");
            HeroAt(116);
            // A swipe from 2 units left of the rope to 0.2 left does not cross it; the second
            // swipe from -1 to 1 does, and the check after it expects the destroyed rope to
            // compare equal to null.
            Input("swipe " + Screen(rope, -2) + " " + Screen(rope, -0.2f), "wait 0.1");
            Assert.True(rope != null);
            Input("swipe " + Screen(rope, -1) + " " + Screen(rope, 1), "wait 0.1");
            Assert.True(rope == null);
        }

        [Fact]
        public void TappedWoodHidesAndDismissesTheWoodGuide()
        {
            Fresh();
            Play();
            GameObject wood = Obj("Wood(Clone)");
            HeroAt(124);
            // A click 2.5 units above the wood misses it; one unit above hits, hides it, removes
            // the guide and plays the wood sound.
            Input("click " + Screen(wood, 0, 2.5f));
            Assert.True(wood.activeSelf && Guide.Instance != null);
            Input("click " + Screen(wood, 0, 1));
            Assert.False(wood.activeSelf);
            Assert.True(Guide.Instance == null);
            Assert.True(Said("sound_woodContact"));
        }

        [Fact]
        public void VucKillsWithTheHopAndWaterWithout()
        {
            // x 133 is the vuc and 139 the water: both kill within 0.05 s, and only the vuc throws
            // the hero up faster than 5.
            foreach (float x in new[] { 133f, 139f })
            {
                Fresh();
                Play();
                HeroAt(x, 0.05f);
                Assert.Equal(State.CharacterState.DEAD, HeroState);
                Assert.Equal(x == 133, Player.Instance.GetComponent<Rigidbody2D>().velocity.y > 5);
            }
            // Checked after the loop, when the last run was the water at 139.
            Assert.True(Common.isWater && Said("sound_fallOnWater"));
        }

        [Fact]
        public void CheckEventButtonFlagsFollowPressesInsideEachRect()
        {
            Fresh();
            CheckEventButton c = Make.Obj("Touch").AddComponent<CheckEventButton>();
            c.btnLeft = Make.Image("Left", null, 100, 100);
            c.btnRigth = Make.Image("Right", null, 300, 100);
            c.btnJump = Make.Image("Jump", null, 1800, 100);
            // Joins the private flags in Left, Right, Jump order, as in TrueFalseTrue.
            string Flags() => "" + F(c, "bLeft") + F(c, "bRight") + F(c, "bJump");
            // (120, 80) falls in Left's rect and (1800, 140) in Jump's.
            c.OnPointerDown(At(120, 80));
            c.OnPointerDown(At(1800, 140));
            Assert.Equal("TrueFalseTrue", Flags());
            // The exit at (1790, 60) clears Jump and leaves Left set.
            c.OnPointerExit(At(1790, 60));
            Assert.Equal("TrueFalseFalse", Flags());
            // The finger pressed on Left slides off and lifts outside every button.
            c.OnPointerUp(new PointerEventData(null) { position = new Vector2(960, 540), pressPosition = new Vector2(120, 80) });
            Assert.Equal("FalseFalseFalse", Flags());
        }

        [Fact]
        public void TestGobalWritesEachEventAndClearEmpties()
        {
            Fresh();
            TestGobal t = Make.Obj("TestGobal").AddComponent<TestGobal>();
            t.testText = Make.Text("Log");
            t.OnPointerDown(1);
            t.OnPointerEnter(2);
            t.OnPointerClick(3);
            t.OnPointerUp(2);
            // Four events give four groups of three flags, each led by the separator, so the text
            // starts with a space.
            Assert.Equal(" || TrueFalseFalse || TrueTrueFalse || TrueTrueFalse || TrueFalseFalse", t.testText.text);
            t.Clear();
            Assert.Equal("", t.testText.text);
        }

        [Fact]
        public void MoveButtonPanelFollowsThePointerWhileHeld()
        {
            Fresh();
            // MoveButton is given a camera tagged MainCamera, a panel and a CanvasScaler with a
            // 1920 by 1080 reference before its handlers are called.
            GameObject cam = Make.Obj("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            RectTransform panel = Make.Ui("Panel", null, 500, 300);
            MoveButton m = Make.Obj("MoveButton").AddComponent<MoveButton>();
            Make.Set(m, "panel", panel);
            CanvasScaler scaler = cam.AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(1920, 1080);
            Make.Set(m, "canvasScaler", scaler);
            // Held at (600, 400) and moved to (900, 700), the panel ends at (800, 600), 300 more
            // on each axis than the 500 and 300 it was made with.
            UnityEngine.Input.SetMouse(true, new Vector2(600, 400));
            m.OnPointerDown(null);
            UnityEngine.Input.SetMouse(true, new Vector2(900, 700));
            Input("wait 0.1");
            Assert.Equal("(800.00, 600.00)", panel.anchoredPosition.ToString());
            m.OnPointerUp(null);
            // After OnPointerUp and a released mouse elsewhere, the panel no longer moves.
            UnityEngine.Input.SetMouse(false, new Vector2(100, 100));
            Input("wait 0.1");
            Assert.Equal("(800.00, 600.00)", panel.anchoredPosition.ToString());
        }
    }
}
