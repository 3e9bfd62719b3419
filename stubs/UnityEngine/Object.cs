// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour: the plain object model that the game's scripts run on (no renderer, no physics
// engine). Unity itself is not here; EngineHost.cs does the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a._destroyed;
            bool bNull = ReferenceEquals(b, null) || b._destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && _destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destroy here takes effect at once and calls OnDisable but never OnDestroy, whereas Unity
        /// delays destruction until the end of the current frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go != null) go.Root()._dontDestroy = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            // The copy keeps the source's name and the rotation argument is ignored, whereas Unity
            // appends "(Clone)" to the name and applies the rotation.
            GameObject copy = Cloner.Clone(source);
            copy.transform.position = position;
            copy.Activate();
            if (original is Component comp) return copy.GetComponent(comp.GetType().Name);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true, _dontDestroy, _prefab;
        readonly Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._go = this;
            _components.Add(_transform);
            EngineHost.Register(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return !_destroyed && _active && !_prefab && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject Root()
        {
            Transform t = _transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            _components.Add(c);
            if (!EngineHost.Building && activeInHierarchy && c is Behaviour b) b.Wake();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b && activeInHierarchy) b.Sleep();
            c._destroyed = true;
            _components.Remove(c);
        }

        public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(string type)
        {
            return _components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        internal IEnumerable<Behaviour> Behaviours() { return _components.OfType<Behaviour>().ToList(); }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in _transform._children.ToList())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            if (value)
            {
                _active = true;
                Activate();
            }
            else
            {
                List<GameObject> was = Tree().Where(g => g.activeInHierarchy).ToList();
                _active = false;
                foreach (GameObject g in was)
                    foreach (Behaviour b in g.Behaviours()) b.Sleep();
            }
        }

        // Awake and OnEnable on the behaviours of this tree that are now active.
        internal void Activate()
        {
            foreach (GameObject g in Tree().ToList())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Behaviour b in g.Behaviours())
                    if (!b._destroyed) b.Wake();
            }
        }

        internal void DestroyTree()
        {
            if (_destroyed) return;
            List<GameObject> tree = Tree().ToList();
            foreach (GameObject g in tree.Where(g => g.activeInHierarchy).ToList())
                foreach (Behaviour b in g.Behaviours()) b.Sleep();
            if (_transform.parent != null) _transform.parent._children.Remove(_transform);
            foreach (GameObject g in tree)
            {
                g._destroyed = true;
                foreach (Component c in g._components) c._destroyed = true;
            }
            EngineHost.Unregister(tree);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToList())
                    received |= Messages.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in EngineHost.Objects())
            {
                if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
                Transform t = go.transform.parent;
                bool match = true;
                for (int i = path.Length - 2; i >= 0 && match; i--)
                {
                    if (path[i] == "" && i == 0) match = t == null;
                    else if (t == null || t.name != path[i]) match = false;
                    else t = t.parent;
                }
                if (match) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject { get { return _go; } }
        public Transform transform { get { return _go.transform; } }
        public override string name { get { return _go.name; } set { _go.name = value; } }
        public string tag { get { return _go.tag; } set { _go.tag = value; } }

        public T GetComponent<T>() { return _go.GetComponent<T>(); }
        public Component GetComponent(string type) { return _go.GetComponent(type); }
        public T GetComponentInParent<T>() { return _go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { _go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { _go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _go.SendMessage(methodName, value, options); }

        internal Component CloneFor(GameObject owner)
        {
            // MemberwiseClone copies every field, private and unserialized ones included, whereas
            // Unity's Instantiate copies only serialized fields.
            var c = (Component)MemberwiseClone();
            c._go = owner;
            if (c is Behaviour b) { b._awake = false; b._enabledCalled = false; b._started = false; }
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public int childCount { get { return _children.Count; } }

        public Vector3 position
        {
            // The position only adds up the parents' local positions and leaves out their rotation
            // and scale, which Unity's Transform applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        /// <summary>
        /// The child keeps its localPosition, so its world position moves with the new parent,
        /// whereas Unity's one-argument SetParent keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (_parent != null) _parent._children.Remove(this);
            _parent = newParent;
            if (newParent != null) newParent._children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool _awake, _enabledCalled, _started;
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!gameObject.activeInHierarchy || !_awake) return;
                if (value) Wake();
                else if (_enabledCalled) { _enabledCalled = false; Messages.Call(this, "OnDisable"); }
            }
        }

        internal bool Live { get { return !_destroyed && _enabled && _go.activeInHierarchy; } }

        internal void Wake()
        {
            if (!_awake)
            {
                _awake = true;
                Messages.Call(this, "Awake");
            }
            if (_enabled && !_enabledCalled && !_destroyed && _go.activeInHierarchy)
            {
                _enabledCalled = true;
                Messages.Call(this, "OnEnable");
            }
        }

        internal void Sleep()
        {
            EngineHost.StopCoroutines(this);
            if (!_enabledCalled) return;
            _enabledCalled = false;
            Messages.Call(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
        public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    // Instantiate: a deep copy whose references into the original tree point into the copy.
    static class Cloner
    {
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            foreach (Object o in map.Values.ToList())
                if (o is Component c && !(c is Transform)) Remap(c, map);
            return copy;
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag };
            dst._active = src._active;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.localEulerAngles = src.transform.localEulerAngles;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src._components)
            {
                if (c is Transform) continue;
                Component clone = c.CloneFor(dst);
                dst._components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in src.transform._children)
                Copy(child.gameObject, map).transform.SetParent(dst.transform);
            return dst;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
                                              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    // Each UnityEvent field gets a fresh, empty instance that has no listeners,
                    // whereas Unity's Instantiate keeps the listeners that were serialized on the
                    // original.
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Events.UnityEventBase) f.SetValue(c, Activator.CreateInstance(value.GetType()));
                    else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
