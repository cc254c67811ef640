// The host's part of the engine stand-in, and no Unity type: it holds the scene, runs frames (Awake,
// OnEnable, Start, Update, coroutines, LateUpdate, FixedUpdate, OnGUI, end-of-frame destruction and
// level loads) and lets a program or a test give input and read what the scripts drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> awaiting = new List<Component>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool inFrame;

        // What the last OnGUI pass drew ("Button: OK", "Label: ..."), the control texts that the next
        // pass presses, and the value that the next slider returns.
        public static readonly List<string> drawn = new List<string>();
        internal static readonly List<string> pressed = new List<string>();
        internal static float? sliderValue;

        // Empties the scene and resets the engine's global state.
        public static void Reset()
        {
            objects.Clear(); awaiting.Clear(); awoken.Clear(); started.Clear(); toDestroy.Clear(); coroutines.Clear();
            drawn.Clear(); pressed.Clear(); sliderValue = null;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.realtimeSinceStartup = 0; Time.frameCount = 0;
            PlayerPrefs.DeleteAll(); Resources.assets.Clear();
            Application.loadedLevelName = ""; Application.levelToLoad = null; Application.isEditor = false;
            Application.openedURLs.Clear(); Application.quitRequested = false;
            Application.platform = RuntimePlatform.LinuxPlayer; Application.systemLanguage = SystemLanguage.English;
            Screen.width = 480; Screen.height = 320; Screen.showCursor = true; Screen.orientation = ScreenOrientation.LandscapeLeft;
            SystemInfo.deviceModel = "PC";
            iPhoneSettings.generation = iPhoneGeneration.Unknown; iPhoneUtils.playedMovies.Clear();
            Input.touchList = new Touch[0]; Input.keysHeld.Clear(); Input.keysDown.Clear();
            Input.mousePosition = Vector3.zero; Input.acceleration = Vector3.zero; Input.deviceOrientation = DeviceOrientation.Unknown;
            for (int i = 0; i < 3; i++) Input.mouseHeld[i] = Input.mouseDown[i] = Input.mouseUp[i] = false;
            GUI.color = Color.white; GUI.skin = null;
        }

        // ------------------------------------------------------------ input for the next frame

        public static void Touch(TouchPhase phase, Vector2 position, int tapCount = 1)
        {
            Input.touchList = new[] { new Touch { phase = phase, position = position, tapCount = tapCount, deltaTime = Time.deltaTime } };
        }
        public static void Touches(params Touch[] touches) { Input.touchList = touches; }
        public static void KeyDown(string key) { Input.keysHeld.Add(key); Input.keysDown.Add(key); }
        public static void KeyUp(string key) { Input.keysHeld.Remove(key); }
        public static void MouseDown(Vector3 position, int button = 0) { Input.mousePosition = position; Input.mouseDown[button] = Input.mouseHeld[button] = true; }
        public static void MouseUp(Vector3 position, int button = 0) { Input.mousePosition = position; Input.mouseUp[button] = true; Input.mouseHeld[button] = false; }
        // The device sends the app to the background (true) or brings it back (false).
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationPause", paused);
        }
        public static void Press(string controlText) { pressed.Add(controlText); }
        public static void SetSlider(float value) { sliderValue = value; }

        // ------------------------------------------------------------ frames

        public static void Frame(float dt = 0.02f)
        {
            inFrame = true;
            Time.frameCount++;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            drawn.Clear();

            WakeWaiting();
            foreach (MonoBehaviour mb in Live())
                if (!started.Contains(mb)) { started.Add(mb); Call(mb, "Start", null); }
            // Animations advance before Update, unlike Unity, which samples them after Update and
            // the coroutines and before LateUpdate.
            foreach (Animation a in AllComponents().OfType<Animation>().Where(a => a.enabled && a.gameObject.activeInHierarchy).ToArray())
                a.Advance(Time.deltaTime);
            Message("Update");
            RunCoroutines();
            Message("LateUpdate");
            // FixedUpdate runs once a frame, after LateUpdate, unlike Unity, which runs it on its
            // own fixed timestep before Update, zero or more times a frame.
            Message("FixedUpdate");
            Message("OnGUI");

            foreach (var pair in toDestroy.Where(p => p.Value <= Time.time).ToArray())
            {
                toDestroy.Remove(pair);
                pair.Key.DestroyNow();
            }
            if (Application.levelToLoad != null)
            {
                Application.loadedLevelName = Application.levelToLoad;
                Application.levelToLoad = null;
                // No scene of that name is built: loading only destroys the objects not kept with
                // DontDestroyOnLoad, unlike Unity, which also creates the level's objects.
                foreach (GameObject go in objects.Where(g => !g.keepOnLoad).ToArray()) go.DestroyNow();
            }
            Input.keysDown.Clear();
            for (int i = 0; i < 3; i++) Input.mouseDown[i] = Input.mouseUp[i] = false;
            // Touches last a single frame, so a finger held down must be given again each frame,
            // unlike Unity, where it stays in Input.touches until it lifts.
            Input.touchList = new Touch[0];
            pressed.Clear();
            inFrame = false;
        }

        public static void Frames(int count, float dt = 0.02f) { for (int i = 0; i < count; i++) Frame(dt); }

        // Runs frames for the given real seconds (at least one frame).
        public static void Seconds(float seconds, float dt = 0.02f)
        {
            float end = Time.realtimeSinceStartup + seconds;
            do Frame(dt); while (Time.realtimeSinceStartup < end);
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour mb in Live())
                if (started.Contains(mb) && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, name, null);
        }

        static MonoBehaviour[] Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray())
                .OfType<MonoBehaviour>().Where(m => m.enabled && !m.destroyed && awoken.Contains(m)).ToArray();
        }

        // ------------------------------------------------------------ scene bookkeeping

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void Unregister(GameObject go)
        {
            objects.Remove(go);
            foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject == go)) c.done = true;
        }
        // Takes an object and its children out of the scene, as an asset that Instantiate copies.
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                objects.Remove(t.gameObject);
                awaiting.RemoveAll(c => c.gameObject == t.gameObject);
            }
            return go;
        }

        public static IEnumerable<GameObject> Objects() { return objects.ToArray().Where(g => !g.destroyed); }
        public static IEnumerable<Component> AllComponents() { return Objects().SelectMany(g => g.components.ToArray()).Where(c => !c.destroyed); }

        internal static void QueueDestroy(Object o, float at) { toDestroy.Add(new KeyValuePair<Object, float>(o, at)); }

        internal static void Added(Component c)
        {
            awaiting.Add(c);
            // Outside a frame, Awake and OnEnable wait for the next Frame, unlike Unity, which
            // calls them within AddComponent or Instantiate.
            if (inFrame) WakeWaiting();
        }
        internal static void Wake(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
                foreach (Component c in t.gameObject.components)
                    if (awoken.Contains(c) && c is Behaviour b && b.enabled && t.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
            if (inFrame) WakeWaiting();
        }
        internal static void Enabled(Behaviour b)
        {
            if (awoken.Contains(b) && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }
        internal static void Disabled(Component c)
        {
            if (awoken.Contains(c)) Call(c, "OnDisable", null);
        }

        // Awake and OnEnable of every waiting component whose object is active, before any Start.
        static void WakeWaiting()
        {
            while (true)
            {
                Component[] ready = awaiting.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
                if (ready.Length == 0) return;
                foreach (Component c in ready) { awaiting.Remove(c); awoken.Add(c); }
                foreach (Component c in ready) if (!c.destroyed) Call(c, "Awake", null);
                foreach (Component c in ready) if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) Call(c, "OnEnable", null);
            }
        }

        // Calls a message by name, with or without its argument; true if the component has it.
        internal static bool Call(Component c, string name, object arg)
        {
            Type type = c.GetType();
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                m = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            return true;
        }

        internal static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object v = f.GetValue(src);
                    f.SetValue(dst, CopyValue(v, map, 0));
                }
            if (src is Transform st && dst is Transform dt) { dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale; }
            if (src is Animation sa && dst is Animation da)
                da.states = sa.states.Select(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed, wrapMode = s.wrapMode, layer = s.layer }).ToList();
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object || v is string || v.GetType().IsValueType || depth > 6) return v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly || t.GetConstructor(Type.EmptyTypes) == null) return v;
            object copy = Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                if (!f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }

        // ------------------------------------------------------------ coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                if (!co.done && Ready(co.stack.Peek().Current)) Step(co);
                if (co.done) { coroutines.Remove(co); co.owner.coroutines.Remove(co); }
            }
        }

        static bool Ready(object wait)
        {
            if (wait is WaitForSeconds w) return Time.time >= w.seconds;
            if (wait is Coroutine c) return c.done;
            if (wait is WWW www) return www.isDone;
            return true;
        }

        // Moves the coroutine on to its next wait; WaitForSeconds is turned into its end time.
        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); if (co.stack.Count == 0) break; continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.seconds = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }
    }
}
