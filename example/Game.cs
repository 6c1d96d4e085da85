using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scenes by build index and the input lines: tap, key, click, swipe, wait, level, pause,
    /// resume, quit, show.
    /// </summary>
    public static class Game
    {
        static readonly string[] Sounds =
        {
            "music_menu", "music_section1", "music_section2_cream", "music_section3_jungle",
            "sound_click", "sound_jump", "sound_star", "sound_deadMale1", "sound_deadFemale",
            "sound_fallOnWater", "sound_gameOver", "sound_revive", "sound_woodContact"
        };

        /// <summary>Registers the scenes and the assets: a blank clip for each sound, the levels.</summary>
        public static void Setup()
        {
            foreach (string sound in Sounds) Host.RegisterResource("Sounds/" + sound, new AudioClip(sound));
            Host.AddScene(0, HomeScene.Build);
            Host.AddScene(1, () => Host.Say("[scene] 1 choose-map: its code is not in this project; type \"level N\""));
            Host.AddScene(2, ShopScene.Build);
            Host.AddScene(3, LevelScene.Build);
            LevelLayout.Register();
        }

        public static void Start()
        {
            Host.LoadScene(0);
            Host.Frame();
        }

        /// <summary>Runs one input line; false once the application quits.</summary>
        public static bool Do(string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            switch (w[0])
            {
                case "tap":
                    Tap(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null);
                    Host.Frame();
                    break;
                case "key":
                    Input.SetKey(Enum.Parse<KeyCode>(w[1], true), w[2] == "down");
                    Host.Frame();
                    break;
                case "click":
                    Click(Num(w[1]), Num(w[2]));
                    break;
                case "swipe":
                    Swipe(new Vector2(Num(w[1]), Num(w[2])), new Vector2(Num(w[3]), Num(w[4])));
                    break;
                case "wait":
                    Host.Run(Num(w[1]));
                    break;
                case "level":
                    Common.currLevel = int.Parse(w[1]);
                    UnityEngine.SceneManagement.SceneManager.LoadScene(2);
                    Host.Frame();
                    // The shop's first frame: its Start runs before the next line can tap it.
                    Host.Frame();
                    break;
                case "pause":
                    Host.Broadcast("OnApplicationPause", true);
                    break;
                case "resume":
                    Host.Broadcast("OnApplicationPause", false);
                    Host.Frame();
                    break;
                case "quit":
                    Host.Broadcast("OnApplicationQuit");
                    return false;
                case "show":
                    Console.Write(Show());
                    break;
                default:
                    Host.Say("[example] unknown input: " + line);
                    break;
            }
            return true;
        }

        static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>What a button wired to Class.Method does: calls it on the active component.</summary>
        static void Tap(string target, string argument)
        {
            string[] parts = target.Split('.');
            Type type = typeof(Common).Assembly.GetType(parts[0]);
            MonoBehaviour script = type == null ? null : Host.SceneObjects
                .Where(go => go.activeInHierarchy)
                .Select(go => go.GetComponent(type) as MonoBehaviour)
                .FirstOrDefault(c => c != null);
            if (script == null)
            {
                Host.Say("[example] no active " + parts[0]);
                return;
            }
            int count = argument == null ? 0 : 1;
            MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == count);
            if (method == null)
            {
                Host.Say("[example] no method " + target);
                return;
            }
            object[] args = count == 0 ? new object[0] : new[] { Parse(argument, method.GetParameters()[0].ParameterType) };
            method.Invoke(script, args);
        }

        static object Parse(string s, Type type)
        {
            if (type == typeof(string)) return s;
            if (type.IsEnum) return Enum.Parse(type, s, true);
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }

        /// <summary>A tap on the screen: the mouse button and a touch, down one frame, up the next.</summary>
        static void Click(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            Pointer(TouchPhase.Began, p);
            Pointer(TouchPhase.Ended, p);
        }

        static void Swipe(Vector2 from, Vector2 to)
        {
            Pointer(TouchPhase.Began, from);
            for (int i = 1; i <= 10; i++) Pointer(TouchPhase.Moved, from + (to - from) * (i / 10f));
            Pointer(TouchPhase.Ended, to);
        }

        /// <summary>One frame of the finger at p: the touch in that phase and the mouse button
        /// held until it ends.</summary>
        static void Pointer(TouchPhase phase, Vector2 p)
        {
            Input.SetMouse(phase != TouchPhase.Ended, p);
            Input.SetTouch(phase, p);
            Host.Frame();
        }

        /// <summary>The screen: the scene, every active object with its texts and button states,
        /// the hero's place and state, and the saved values.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("scene " + Host.ActiveSceneIndex);
            foreach (GameObject go in Host.SceneObjects.Where(g => g.transform.parent == null).ToArray())
                ShowObject(sb, go, 1);
            Player hero = Player.Instance;
            if (hero != null)
            {
                Vector3 p = hero.transform.position;
                sb.AppendLine("hero at (" + p.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.00", CultureInfo.InvariantCulture) + ") " + hero._currState);
            }
            sb.AppendLine("saved: " + string.Join(", ", PlayerPrefs.All.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value)));
            return sb.ToString();
        }

        static void ShowObject(StringBuilder sb, GameObject go, int depth)
        {
            if (!go.activeInHierarchy) return;
            sb.Append(new string(' ', depth * 2)).Append(go.name);
            if (!(go.transform is RectTransform))
            {
                Vector3 p = go.transform.position;
                sb.Append(" at (" + p.x.ToString("0.00", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.00", CultureInfo.InvariantCulture) + ")");
            }
            if (go.transform.localScale != Vector3.one) sb.Append(" scale " + go.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
            Text text = go.GetComponent<Text>();
            if (text != null) sb.Append(" \"" + text.text + "\"");
            Image image = go.GetComponent<Image>();
            if (image != null && image.sprite != null) sb.Append(" <" + image.sprite.name + ">");
            Graphic graphic = go.GetComponent<Graphic>();
            if (graphic != null && graphic.color.a < 1) sb.Append(" alpha " + graphic.color.a.ToString("0.00", CultureInfo.InvariantCulture));
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.interactable ? " [button]" : " [button off]");
            sb.AppendLine();
            foreach (Transform child in go.transform) ShowObject(sb, child.gameObject, depth + 1);
        }
    }
}
