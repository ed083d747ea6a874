// Stand-in for the Unity engine's player loop and services (a plain engine stand-in, not Unity's
// code). Host is the host side: build settings, frames and reset; the rest is the engine API the
// scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public IEnumerator routine;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> coroutines = new List<Pending>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool building;
        internal static int pendingLevel = -1;
        static int frameCount;

        public static bool Quitted { get; internal set; }

        /// <summary>Adds a scene to the build settings; its index is the order added.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            scenes.Clear();
            invokes.Clear();
            coroutines.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            RenderSettings.skybox = null;
            Advertisements.Advertisement.initialized = false;
            Application.loadedLevel = 0;
            pendingLevel = -1;
            Quitted = false;
        }

        public static void Run(float seconds, float deltaTime)
        {
            for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>One frame: Start, triggers, Update, Invokes, coroutines, LateUpdate, OnGUI, then a pending load.</summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in Live())
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            Physics.SendTriggers();
            // No FixedUpdate pass runs in a frame, unlike Unity, which calls FixedUpdate on its
            // fixed timestep before Update.
            Each("Update");
            foreach (Pending p in invokes.Where(p => p.due <= Time.time + 1e-4f).OrderBy(p => p.due).ToArray())
                if (invokes.Remove(p)) Call(p.owner, p.method);
            foreach (Pending p in coroutines.ToArray())
                if (p.frame < frameCount && p.due <= Time.time + 1e-4f && coroutines.Contains(p)) Resume(p);
            Each("LateUpdate");
            GUI.texts.Clear();
            Each("OnGUI");
            Input.EndFrame();
            if (pendingLevel >= 0) Load();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb && mb.awoken && mb.enabled && go.activeInHierarchy) yield return mb;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, method);
        }

        static void Load()
        {
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept) Destroy(go);
            Application.loadedLevel = index;
            Time.timeSinceLevelLoad = 0;
            Console.WriteLine("[scene " + index + " " + scenes[index].Key + "]");
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.awoken) Wake(mb);
        }

        internal static void LoadLevel(int index)
        {
            if (index < 0 || index >= scenes.Count) Debug.LogError("Scene " + index + " is not in the build settings");
            else pendingLevel = index;
        }

        /// <summary>Awake, then OnEnable when enabled.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (wasActive == go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (wasActive)
                {
                    coroutines.RemoveAll(p => p.owner == mb);
                    if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
                }
                else if (mb.gameObject.activeInHierarchy)
                {
                    if (!mb.awoken) Wake(mb);
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
            }
        }

        internal static void Destroy(Object o)
        {
            if (!o) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is MonoBehaviour mb) Disable(mb);
                c.gameObject.components.Remove(c);
                o.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) Disable(mb);
                c.destroyed = true;
            }
            go.transform.parent = null;
            objects.Remove(go);
            go.destroyed = true;
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
            invokes.RemoveAll(p => p.owner == mb);
            coroutines.RemoveAll(p => p.owner == mb);
        }

        internal static void StartCoroutine(MonoBehaviour mb, string method)
        {
            IEnumerator routine = Call(mb, method) as IEnumerator;
            if (routine != null) Resume(new Pending { owner = mb, routine = routine });
        }

        static void Resume(Pending p)
        {
            coroutines.Remove(p);
            if (!p.owner || !p.routine.MoveNext()) return;
            WaitForSeconds wait = p.routine.Current as WaitForSeconds;
            p.due = Time.time + (wait == null ? 0 : wait.seconds);
            p.frame = frameCount;
            if (p.owner) coroutines.Add(p);
        }

        /// <summary>Calls a script method by name, public or private; an exception is logged, as the engine does.</summary>
        internal static object Call(MonoBehaviour mb, string method, params object[] args)
        {
            string key = mb.GetType().FullName + "." + method + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + " in " + mb.GetType().Name + "." + method + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static GameObject Clone(GameObject original) { return Clone(original, original.transform.position, original.transform.rotation); }

        /// <summary>
        /// Copies the whole hierarchy, active: serialized fields are copied, references into the
        /// hierarchy point at the copies, arrays are copied. Then Awake and OnEnable run.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            copy.active = true;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                if (from is Behaviour b) ((Behaviour)pair.Value).isEnabled = b.isEnabled;
                for (Type t = from.GetType(); !IsBase(t); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized)
                            f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            }
            if (!building)
                foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>())
                    if (mb.gameObject.activeInHierarchy && !mb.awoken) Wake(mb);
            return copy;
        }

        static bool IsBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map)
        {
            GameObject to = new GameObject(from.name) { tag = from.tag, active = from.active };
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component c in from.components)
                if (!(c is Transform))
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType());
                    made.gameObject = to;
                    to.components.Add(made);
                    map[c] = made;
                }
            foreach (Transform child in from.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parent = to.transform;
                t.localPosition = child.localPosition;
                t.localRotation = child.localRotation;
                t.localScale = child.localScale;
            }
            return to;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        static float scale = 1;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value; } }

        internal static void Advance(float dt)
        {
            deltaTime = dt * scale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            deltaTime = time = timeSinceLevelLoad = realtimeSinceStartup = 0;
            scale = 1;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Loads at the end of the frame; the last call wins.</summary>
        public static void LoadLevel(int index) { Host.LoadLevel(index); }

        public static void LoadLevel(string name)
        {
            int index = Host.SceneIndex(name);
            if (index < 0) Debug.LogError("Scene '" + name + "' is not in the build settings");
            else Host.LoadLevel(index);
        }

        /// <summary>
        /// Quit only sets Host.Quitted, and later frames still run, unlike a Unity player, which
        /// closes.
        /// </summary>
        public static void Quit() { Host.Quitted = true; }
    }

    /// <summary>
    /// These members take the values 0 to 9 in this order, unlike Unity, whose KeyCode values
    /// follow character codes (Space is 32), so casts to or from int give different numbers.
    /// </summary>
    public enum KeyCode { Space, A, D, S, W, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// An axis that was never set reads 0 here, while Unity throws an ArgumentException for an
        /// axis not defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        /// <summary>
        /// Any button name is accepted here, while Unity throws for a button not set up in its
        /// input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }

        /// <summary>Host: holds or releases a key; pressing counts as down for the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Host: the button is down for the next frame.</summary>
        public static void PressButton(string buttonName) { buttons.Add(buttonName); }

        internal static void EndFrame()
        {
            down.Clear();
            buttons.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            axes.Clear();
            gyro = new Gyroscope();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here, whereas Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are stored, in memory, and Host.Reset clears them, unlike Unity's PlayerPrefs,
        /// which also hold floats and strings and write them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        internal static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Both bodies are empty, so nothing is drawn, unlike Unity, which draws these shapes in
        /// the scene view.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        static readonly List<string> clicks = new List<string>();

        /// <summary>Host: the label and button texts drawn in the last OnGUI pass.</summary>
        public static readonly List<string> texts = new List<string>();

        /// <summary>Host: the next Button drawn with this text returns true, once.</summary>
        public static void Click(string text) { clicks.Add(text); }

        /// <summary>
        /// The rect is ignored: the result comes only from texts queued by Click, not from the
        /// mouse as in Unity.
        /// </summary>
        public static bool Button(Rect position, string text) { return GUILayout.Button(text); }
        public static void Label(Rect position, string text) { texts.Add(text); }

        internal static bool Clicked(string text)
        {
            texts.Add(text);
            return clicks.Remove(text);
        }

        internal static void Reset()
        {
            clicks.Clear();
            texts.Clear();
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Empty here, so no layout group is opened and nothing is arranged side by side as Unity
        /// would.
        /// </summary>
        public static void BeginHorizontal(string style) { }
        public static bool Button(string text) { return GUI.Clicked(text); }
        public static void EndHorizontal() { }
    }
}
