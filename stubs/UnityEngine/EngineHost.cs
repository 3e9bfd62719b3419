// Not Unity API: the host side of the Unity stand-in, doing what the engine does around the
// scripts. It runs frames on one simulated clock, registers and loads scenes built in code, keeps
// built objects out of the scene as prefabs, presses keys, feeds pointer events to the handlers,
// runs actions on the next frame (for the SDK stand-ins' callbacks), and resets everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.05f;

        class Routine { public MonoBehaviour Owner; public IEnumerator Body; public float ResumeAt; public int YieldFrame; public Coroutine Handle; }
        class Pending { public MonoBehaviour Owner; public string Method; public float Due; }
        class Scene { public string Name; public int Index; public Action Build; }

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Routine> _routines = new List<Routine>();
        static readonly List<Pending> _invokes = new List<Pending>();
        static readonly List<Scene> _scenes = new List<Scene>();
        static List<Action> _nextFrame = new List<Action>();
        static List<GameObject> _built;
        static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        internal static int Frame;
        internal static bool Building { get { return _built != null; } }
        internal static SceneManagement.Scene Active = new SceneManagement.Scene("", -1);

        // Every line that Debug wrote since the last Reset.
        public static readonly List<string> Log = new List<string>();

        internal static IEnumerable<GameObject> Objects() { return _objects.ToList(); }

        // An object of the scene by name, active or not (GameObject.Find sees active ones only).
        public static GameObject FindAny(string name) { return _objects.FirstOrDefault(g => g.name == name && !g.Root()._prefab); }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
            if (_built != null) _built.Add(go);
        }

        internal static void Unregister(IEnumerable<GameObject> gos)
        {
            foreach (GameObject go in gos) _objects.Remove(go);
            _routines.RemoveAll(r => r.Owner._destroyed);
            _invokes.RemoveAll(i => i.Owner._destroyed);
        }

        // Builds objects as a scene does: their fields are set before Awake and OnEnable run.
        public static void Build(Action build)
        {
            List<GameObject> outer = _built;
            var built = new List<GameObject>();
            _built = built;
            try { build(); }
            finally { _built = outer; }
            foreach (GameObject go in built)
                if (go.activeInHierarchy) go.Activate();
        }

        // Keeps a built object (and its children) out of the scene, for Instantiate to copy.
        public static GameObject Prefab(GameObject go)
        {
            go._prefab = true;
            go._dontDestroy = true;
            return go;
        }

        public static void AddScene(string name, int buildIndex, Action build)
        {
            _scenes.RemoveAll(s => s.Name == name || s.Index == buildIndex);
            _scenes.Add(new Scene { Name = name, Index = buildIndex, Build = build });
        }

        internal static void LoadScene(string name, int index)
        {
            Scene scene = _scenes.FirstOrDefault(s => name != null ? s.Name == name : s.Index == index);
            if (scene == null)
            {
                Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Application.isLoadingLevel = true;
            foreach (GameObject go in _objects.Where(g => g.transform.parent == null && !g._dontDestroy).ToList())
                go.DestroyTree();
            Active = new SceneManagement.Scene(scene.Name, scene.Index);
            Debug.Log("Scene loaded: " + scene.Name + " (" + scene.Index + ")");
            Build(scene.Build);
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.Behaviours().OfType<MonoBehaviour>()) Messages.Send(mb, "OnLevelWasLoaded", scene.Index);
            Application.isLoadingLevel = false;
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        // The key counts as pressed (Input.GetKeyDown) during the next frame.
        public static void PressKey(KeyCode key) { _keys.Add(key); }
        internal static bool KeyDown(KeyCode key) { return _keys.Contains(key); }

        public static void NextFrame(Action action) { _nextFrame.Add(action); }

        // What the event system does for a tap at a screen point.
        public static void Click(Vector2 position)
        {
            var data = new PointerEventData { pointerId = -1, position = position };
            Pointer<IPointerDownHandler>(h => h.OnPointerDown(data));
            Pointer<IPointerUpHandler>(h => h.OnPointerUp(data));
            Pointer<IPointerClickHandler>(h => h.OnPointerClick(data));
        }

        // What the event system does for a drag across the screen from its centre.
        public static void Drag(Vector2 delta)
        {
            var data = new PointerEventData { pointerId = -1, position = new Vector2(Screen.width / 2, Screen.height / 2) };
            Pointer<IPointerDownHandler>(h => h.OnPointerDown(data));
            Pointer<IBeginDragHandler>(h => h.OnBeginDrag(data));
            data.delta = delta;
            data.position = data.position + delta;
            Pointer<IDragHandler>(h => h.OnDrag(data));
            // The release, as Unity's input module does it: up, click (the pressed object stays eligible), end of drag.
            Pointer<IPointerUpHandler>(h => h.OnPointerUp(data));
            Pointer<IPointerClickHandler>(h => h.OnPointerClick(data));
            Pointer<IEndDragHandler>(h => h.OnEndDrag(data));
        }

        static void Pointer<T>(Action<T> send)
        {
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy)
                    foreach (T handler in go.Behaviours().Where(b => b.enabled).OfType<T>()) send(handler);
        }

        public static void RunFrame()
        {
            Frame++;
            List<Behaviour> live = _objects.ToList().SelectMany(g => g.Behaviours()).ToList();
            foreach (Behaviour b in live)
                if (b.Live && !b._started)
                {
                    b._started = true;
                    Messages.Send(b, "Start", null);
                }
            foreach (Behaviour b in live)
                if (b.Live && b._started) Messages.Call(b, "Update");
            List<Action> actions = _nextFrame;
            _nextFrame = new List<Action>();
            foreach (Action a in actions) a();
            foreach (Pending p in _invokes.Where(i => i.Due <= Time.time).ToList())
            {
                _invokes.Remove(p);
                if (!p.Owner._destroyed) Messages.Call(p.Owner, p.Method);
            }
            foreach (Routine r in _routines.Where(r => r.YieldFrame < Frame && r.ResumeAt <= Time.time).ToList())
                if (_routines.Contains(r)) Step(r);
            _keys.Clear();
        }

        // Runs frames until the clock has gone on by this many seconds.
        public static void Advance(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++) RunFrame();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { Owner = owner, Body = body, Handle = new Coroutine() };
            _routines.Add(r);
            Step(r);
            return r.Handle;
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.Body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); more = false; }
            if (!more || r.Owner._destroyed)
            {
                _routines.Remove(r);
                r.Handle.isDone = true;
                return;
            }
            r.YieldFrame = Frame;
            r.ResumeAt = r.Body.Current is WaitForSeconds w ? Time.time + w.seconds - 0.0001f : 0;
        }

        internal static void StopCoroutines(Behaviour owner) { _routines.RemoveAll(r => (object)r.Owner == owner); }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            _invokes.Add(new Pending { Owner = owner, Method = method, Due = Time.time + delay - 0.0001f });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return _invokes.Any(i => i.Owner == (object)owner && i.Method == method);
        }

        // A fresh engine: every object is destroyed (OnDisable runs), the clock, prefs, scenes,
        // keys, log and the plug-in stand-ins' state start anew.
        public static void Reset()
        {
            foreach (GameObject go in _objects.Where(g => g.transform.parent == null).ToList()) go.DestroyTree();
            _objects.Clear();
            _routines.Clear();
            _invokes.Clear();
            _scenes.Clear();
            _nextFrame.Clear();
            _keys.Clear();
            _built = null;
            Frame = 0;
            Active = new SceneManagement.Scene("", -1);
            Application.isLoadingLevel = false;
            PlayerPrefs.DeleteAll();
            Random.Seed(1);
            SetScreen(1280, 720);
            ChartboostSDK.Chartboost.Reset();
            GoogleMobileAd.Reset();
            BillingStore.answerPaid = false;
            Log.Clear();
        }
    }

    // Messages by name, as Unity finds them: any visibility, base classes too.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> _cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            if (_cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract));
            return _cache[(type, name)] = list.ToArray();
        }

        internal static void Call(Behaviour target, string name) { Send(target, name, null); }

        // Calls the method if the behaviour has it: without the argument when it takes none; an
        // IEnumerator result starts as a coroutine. Returns whether there was a receiver.
        internal static bool Send(Behaviour target, string name, object arg)
        {
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? methods[0];
            object[] args = new object[0];
            if (m.GetParameters().Length == 1)
            {
                Type p = m.GetParameters()[0].ParameterType;
                object value = arg;
                if (value == null)
                {
                    Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": calling function " + name + " with no parameters but the function requires 1.");
                    return true;
                }
                if (!p.IsInstanceOfType(value))
                {
                    try { value = Convert.ChangeType(value, p); }
                    catch (Exception) { Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name); return true; }
                }
                args = new[] { value };
            }
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + name + ")");
                return true;
            }
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }
    }
}
