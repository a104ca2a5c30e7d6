// Stand-in for the Unity engine, not the engine: the frame loop that the example drives, scenes,
// time, input, saved values and the lines that stand for what the screen and speakers show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's own entry: register scenes, run frames, read what was reported.</summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double at; public float rate; }

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Object> _toDestroy = new List<Object>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> _invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> _loads = new List<AsyncOperation>();
        static readonly List<MonoBehaviour> _pendingAwake = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<string> _report = new List<string>();
        static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        internal static int _frame, _defer;
        internal static double _time, _sinceLoad;

        /// <summary>The name of the scene built last.</summary>
        public static string sceneName { get; private set; }

        public static void RegisterScene(string name, Action build) => _scenes[name] = build;

        /// <summary>Clears every object, timer, saved value and report, for a new run.</summary>
        public static void Reset()
        {
            _objects.Clear(); _toDestroy.Clear(); _coroutines.Clear(); _invokes.Clear(); _loads.Clear();
            _pendingAwake.Clear(); _report.Clear(); _touching.Clear();
            _frame = _defer = 0; _time = _sinceLoad = 0;
            Time.timeScale = 1; Time.deltaTime = 0;
            PlayerPrefs._values.Clear();
            Input._held.Clear();
            GUI._clicks.Clear();
            AudioListener.volume = 1;
            Application.quitRequested = false;
            Advertisements.Advertisement.Reset();
        }

        public static void Report(string line) => _report.Add(line);

        /// <summary>The lines reported since the last call.</summary>
        public static List<string> TakeReport()
        {
            var lines = _report.ToList();
            _report.Clear();
            return lines;
        }

        /// <summary>The components of type T on active objects, in the order the objects were made.</summary>
        public static IEnumerable<T> Objects<T>() where T : class =>
            _objects.Where(g => g && g.activeInHierarchy).SelectMany(g => g._components.OfType<T>()).Where(c => (Object)(object)c);

        static List<MonoBehaviour> Behaviours() => _objects.ToList().SelectMany(g => g._components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt)
        {
            _frame++;
            Time.deltaTime = dt * Time.timeScale;
            _time += Time.deltaTime;
            _sinceLoad += Time.deltaTime;
            // Unity raises progress in steps while a scene loads; here a load jumps straight to
            // 0.9 on the first frame after the one that asked for it.
            foreach (AsyncOperation op in _loads.Where(o => o._frame < _frame)) op.progress = 0.9f;
            Triggers();
            foreach (MonoBehaviour b in Behaviours().Where(b => b._awoken && !b._started && b.isActiveAndEnabled))
            {
                b._started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b._started && b.isActiveAndEnabled)) Send(b, "Update");
            foreach (Invocation inv in _invokes.ToList().Where(i => i.at <= _time + 1e-6))
            {
                if (inv.rate < 0 || !inv.owner) _invokes.Remove(inv);
                else inv.at += inv.rate;
                if (inv.owner && inv.owner.gameObject.activeInHierarchy) Send(inv.owner, inv.method);
            }
            foreach (Coroutine co in _coroutines.ToList())
            {
                if (!_coroutines.Contains(co)) continue;
                if (!co._owner || !co._owner.gameObject.activeInHierarchy) _coroutines.Remove(co);
                else if (co.Ready) co.Step();
            }
            foreach (Animator a in Objects<Animator>().ToList()) if (a.isActiveAndEnabled) a.Tick();
            foreach (MonoBehaviour b in Behaviours().Where(b => b._started && b.isActiveAndEnabled)) Send(b, "OnGUI");
            foreach (Object o in _toDestroy.ToList())
            {
                _toDestroy.Remove(o);
                if (o is GameObject g) DestroyNow(g);
                else if (o is Component c && c) { c._gameObject._components.Remove(c); c._destroyed = true; }
            }
            AsyncOperation ready = _loads.FirstOrDefault(o => o.allowSceneActivation && o.progress >= 0.9f);
            if (ready != null) Activate(ready);
        }

        static void Triggers()
        {
            // Unity sends OnTriggerEnter2D only when one of the colliders is a trigger and a
            // Rigidbody2D takes part; this stub fires it for any two enabled colliders on
            // different active objects whose boxes overlap, once on the frame they start touching.
            var colliders = Objects<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!_touching.Contains((a, b))) entered.Add((a, b));
                }
            _touching = now;
            foreach (var (a, b) in entered)
            {
                if (a && b) Send(a.gameObject, "OnTriggerEnter2D", b);
                if (a && b) Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector2 ea = a.Extents, eb = b.Extents;
            return Math.Abs(pa.x - pb.x) < ea.x + eb.x && Math.Abs(pa.y - pb.y) < ea.y + eb.y;
        }

        static void DestroyNow(GameObject g)
        {
            if (g._destroyed) return;
            foreach (Transform child in g.transform._children.ToList()) DestroyNow(child.gameObject);
            g.transform._parent?._children.Remove(g.transform);
            g._destroyed = true;
            foreach (Component c in g._components) c._destroyed = true;
            _objects.Remove(g);
        }

        /// <summary>
        /// Unity finishes SceneManager.LoadScene on the next frame; this stub destroys the old root
        /// objects and builds the new scene within the call.
        /// </summary>
        internal static void LoadNow(string name)
        {
            foreach (GameObject g in _objects.ToList())
                if (g && g.transform.parent == null && !g._dontDestroy) DestroyNow(g);
            sceneName = name;
            _defer++;
            // A scene name that was never registered throws KeyNotFoundException here, where Unity
            // logs an error and loads nothing.
            _scenes[name]();
            EndDefer();
            _sinceLoad = 0;
        }

        static void Activate(AsyncOperation op)
        {
            _loads.Remove(op);
            LoadNow(op._scene);
            op.progress = 1;
            op.isDone = true;
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b) || b._awoken) return;
            if (_defer > 0) { _pendingAwake.Add(b); return; }
            b._awoken = true;
            Send(b, "Awake");
        }

        /// <summary>Ends a build: Awake reaches each new part that is active, once all are made.</summary>
        internal static void EndDefer()
        {
            if (--_defer > 0) return;
            var pending = _pendingAwake.ToList();
            _pendingAwake.Clear();
            foreach (MonoBehaviour b in pending) if (b && b.gameObject.activeInHierarchy) Awaken(b);
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                foreach (GameObject g in go.Tree(true)) foreach (Component c in g._components.ToList()) Awaken(c);
                return;
            }
            var parts = go.Tree(false).SelectMany(g => g._components).ToList();
            _coroutines.RemoveAll(co => parts.Contains(co._owner));
            foreach (Animator a in parts.OfType<Animator>()) a.Rewind();
        }

        /// <summary>Calls the named message of each script on the object.</summary>
        internal static void Send(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour b in go._components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
        }

        /// <summary>Calls a message by name, public or private, also when a base class declares it.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!_messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                _messages[(type, message)] = m;
            }
            if (m != null) Call(b, () => m.Invoke(b, args));
        }

        /// <summary>Runs script code; an exception is reported as a line and the frame goes on, as in the engine.</summary>
        internal static bool Call(Object owner, Func<bool> code)
        {
            try { return code(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Report("exception: " + e.GetType().Name + ": " + e.Message + " (" + owner?.name + ")");
                return false;
            }
        }
        internal static void Call(Object owner, Action code) => Call(owner, () => { code(); return false; });
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine._time;
        public static float timeSinceLevelLoad => (float)Engine._sinceLoad;
        public static float timeScale = 1;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string _scene;
        internal int _frame;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            /// <summary>Loads over the next frames; it holds at 0.9 until activation is allowed.</summary>
            public static AsyncOperation LoadSceneAsync(string sceneName)
            {
                var op = new AsyncOperation { _scene = sceneName, _frame = Engine._frame };
                Engine._loads.Add(op);
                return op;
            }

            /// <summary>Replaces the scene at once.</summary>
            public static void LoadScene(string sceneName) => Engine.LoadNow(sceneName);
        }
    }

    /// <summary>Kept in memory for the run; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> _values = new Dictionary<string, int>();
        public static int GetInt(string key) => _values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => _values[key] = value;
    }

    public static class Debug
    {
        /// <summary>
        /// Unity writes the message to its console; here it only becomes a report line.
        /// </summary>
        public static void Log(object message) => Engine.Report("log: " + message);
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Unity opens the link; here it is only reported.
        /// </summary>
        public static void OpenURL(string url) => Engine.Report("link: " + url);
        /// <summary>
        /// Unity closes the player, and does nothing in the editor; here a flag is set and a line
        /// is reported.
        /// </summary>
        public static void Quit() { quitRequested = true; Engine.Report("quit"); }
    }

    /// <summary>
    /// Only four keys, numbered from 0, unlike Unity's KeyCode, which has many more keys with other
    /// values.
    /// </summary>
    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        /// <summary>The stand-in's own: holds or releases a key.</summary>
        public static void SetKey(KeyCode key, bool held) { if (held) _held.Add(key); else _held.Remove(key); }
        public static bool GetKey(KeyCode key) => _held.Contains(key);
        /// <summary>
        /// Unity's default Horizontal axis also reads A, D and joysticks, its Vertical axis reads
        /// the up and down keys, and an axis that is not set up throws; here only the left and
        /// right arrows count, and every other name gives 0.
        /// </summary>
        public static float GetAxisRaw(string axisName) =>
            axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
    }

    public static class GUI
    {
        internal static readonly List<string> _clicks = new List<string>();

        /// <summary>The stand-in's own: the next button drawn with this label is clicked, once.</summary>
        public static void Click(string text) => _clicks.Add(text);

        /// <summary>Draws nothing; the label is reported, and true comes once after a click on it.</summary>
        public static bool Button(Rect position, string text)
        {
            Engine.Report("button: " + text);
            return _clicks.Remove(text);
        }
    }
}
