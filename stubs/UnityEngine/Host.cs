// Stand-in for the Unity player loop: the host that builds scenes by build index, sends the
// scripts their messages by name (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, ...),
// runs frames with the physics step, invokes, destroys and scene changes. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives scripts as the engine loop would. AddScene records one builder per build index, and
    /// LoadScene destroys every object whose root is not kept across loads before running the
    /// builder. Awake and OnEnable wait until the whole scene is built, because Sync does nothing
    /// while loading is set. Frame hands Time a fixed FrameTime and runs pending Starts, then as
    /// many FixedUpdate-plus-physics steps as the accumulated fixedClock allows. It then runs
    /// Update, due Invokes, LeanTween steps, LateUpdate and due destroys, and last any scene asked
    /// for through RequestScene. Message methods are found by reflection and cached per type and
    /// name, and LiveScripts works on copies of the object and component lists, so scripts may add
    /// or destroy objects while a message runs.
    /// </summary>
    public static class Host
    {
        /// <summary>Length of one frame in unscaled seconds.</summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<(MonoBehaviour mb, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static int pendingScene = -1;
        static float fixedClock;

        /// <summary>Every line the stand-ins printed, for tests to read.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static int ActiveSceneIndex { get; private set; } = -1;
        public static IReadOnlyList<GameObject> SceneObjects => scene;

        /// <summary>One line of what a stand-in was asked, printed and kept.</summary>
        public static void Say(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Back to a fresh start: no scene, no assets, time and input at rest.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene) go.destroyed = true;
            scene.Clear();
            builders.Clear();
            resources.Clear();
            invokes.Clear();
            destroys.Clear();
            Lines.Clear();
            loading = false;
            pendingScene = -1;
            ActiveSceneIndex = -1;
            fixedClock = 0;
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
            PlayerPrefs.Reset();
            LeanTween.Reset();
            Application.ResetStandIn();
            Facebook.Unity.FB.ResetStandIn();
            Purchasing.StandInStore.ResetStandIn();
        }

        public static void AddScene(int buildIndex, Action build) => builders[buildIndex] = build;

        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject go) MakePrefab(go);
            resources[path] = asset;
        }

        internal static Object LoadResource(string path) => resources.TryGetValue(path, out Object o) ? o : null;

        /// <summary>Takes an object and its children out of the scene: a prefab until Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isAsset = true;
            scene.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        /// <summary>Builds the scene of that index now, ending the current one.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (!builders.TryGetValue(buildIndex, out Action build))
                throw new ArgumentException("No scene at build index " + buildIndex);
            foreach (GameObject go in scene.ToArray())
                if (!RootOf(go).keepOnLoad) DestroyNow(go);
            ActiveSceneIndex = buildIndex;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in scene.ToArray()) Sync(go, false);
        }

        internal static void RequestScene(int buildIndex) => pendingScene = buildIndex;

        /// <summary>Runs frames until that many unscaled seconds have passed.</summary>
        public static void Run(float seconds)
        {
            // Seconds round to whole frames of exactly FrameTime each, so Run(0.5f) gives 30
            // frames and Run(0.01f) gives 1, unlike Unity, where frame length varies.
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame: starts, fixed steps with physics, Update, invokes, tweens,
        /// LateUpdate, destroys, then a requested scene change.</summary>
        public static void Frame()
        {
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();
            RunStarts();
            fixedClock += Time.deltaTime;
            while (fixedClock >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Tick("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
                RunStarts();
            }
            Tick("Update");
            RunInvokes();
            LeanTween.Step();
            Tick("LateUpdate");
            RunDestroys();
            Input.EndFrame();
            Time.EndFrame();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
            }
        }

        /// <summary>Sends a message to every live script, e.g. OnApplicationPause or OnApplicationQuit.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in LiveScripts()) Send(mb, message, args);
        }

        /// <summary>A frame's message, only to the live scripts that have had their Start.</summary>
        static void Tick(string message)
        {
            foreach (MonoBehaviour mb in LiveScripts())
                if (mb.started) Send(mb, message);
        }

        static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.live && !mb.destroyed) list.Add(mb);
            }
            return list;
        }

        static void RunStarts()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour mb in LiveScripts())
                {
                    if (mb.started || !mb.live) continue;
                    mb.started = true;
                    again = true;
                    Send(mb, "Start");
                }
            }
        }

        /// <summary>Calls a script's method of that name, private or public, as Unity does; an
        /// exception is printed and the frame goes on.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Say("[error] " + mb.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Sends a collision or trigger message to every script on the object.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Send(mb, message, arg);
        }

        internal static void Register(GameObject go)
        {
            scene.Add(go);
        }

        /// <summary>Brings the scripts of an object and its children in line with their state:
        /// Awake when first active, OnEnable and OnDisable as they go live or stop.</summary>
        internal static void Sync(GameObject go, bool recurse = true)
        {
            if (loading || go.isAsset || !scene.Contains(go)) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                bool active = go.activeInHierarchy && !mb.destroyed;
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                bool live = go.activeInHierarchy && !mb.destroyed && mb.enabled;
                if (live && !mb.live)
                {
                    mb.live = true;
                    Send(mb, "OnEnable");
                }
                else if (!live && mb.live)
                {
                    mb.live = false;
                    Send(mb, "OnDisable");
                }
            }
            if (recurse)
                foreach (Transform child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static GameObject GameObjectOf(Object o) => o is GameObject go ? go : ((Component)o).gameObject;

        static GameObject RootOf(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = GameObjectOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            AddToScene(copy);
            Sync(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform);
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            Transform st = source.transform, t = go.transform;
            t.localPos = st.localPos;
            t.localRot = st.localRot;
            t.localScl = st.localScl;
            if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component clone = (Component)c.CloneShallow();
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = mb.live = false;
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(t, false);
            }
            return go;
        }

        /// <summary>References inside the copied tree point at the copies; lists are copied.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Array array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list)
                            copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        static void AddToScene(GameObject go)
        {
            go.isAsset = false;
            scene.Add(go);
            foreach (Transform child in go.transform.children) AddToScene(child.gameObject);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            destroys.Add((obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.due > Time.time + Time.deltaTime + 1e-5f) continue;
                destroys.Remove(d);
                if (d.obj is GameObject go) DestroyNow(go);
                else if (d.obj is Component c && !c.destroyed) DestroyComponent(c);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            go.transform.parent?.children.Remove(go.transform);
            scene.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                if (mb.live)
                {
                    mb.live = false;
                    Send(mb, "OnDisable");
                }
                if (mb.awoken) Send(mb, "OnDestroy");
                invokes.RemoveAll(i => ReferenceEquals(i.mb, mb));
            }
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) => invokes.Add((mb, method, Time.time + delay));

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.due > Time.time + Time.deltaTime + 1e-5f) continue;
                invokes.Remove(i);
                if (!i.mb.destroyed && i.mb.gameObject.activeInHierarchy) Send(i.mb, i.method);
            }
        }
    }
}
