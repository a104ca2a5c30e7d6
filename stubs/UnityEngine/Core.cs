// Stand-in for the Unity engine, not the engine: objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool _destroyed;

        /// <summary>A destroyed object tests false and equals null.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o._destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>Destroys the object or component at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine._toDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // This stub marks the root of whatever object it is given; Unity applies
            // DontDestroyOnLoad only to root objects and only warns for a child.
            go.transform.root.gameObject._dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Objects<T>().FirstOrDefault();

        /// <summary>Clones the whole tree under parent, pointing references into the original at the clone's parts.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Engine._defer++;
            GameObject clone = CloneObject(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            clone.transform.SetParent(parent, worldPositionStays);
            Engine.EndDefer();
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
        {
            // The clone keeps the source's name, while Unity appends "(Clone)" to the root's name;
            // Program prints these names.
            var clone = new GameObject(source.name) { tag = source.tag, _activeSelf = source._activeSelf };
            Transform from = source.transform, to = clone.transform;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            map[source] = clone; map[from] = to;
            foreach (Component c in source._components.Where(c => !(c is Transform)))
                map[c] = clone.AddComponent(c.GetType());
            foreach (Transform child in from._children)
                CloneObject(child.gameObject, map).transform.SetParent(to, false);
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
            to.CopyFrom(from);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal bool _activeSelf = true, _dontDestroy;
        public Transform transform { get; }

        /// <summary>Joins the running scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine._objects.Add(this);
        }

        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.name = name;
            c._gameObject = this;
            _components.Add(c);
            if (transform != null && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        internal IEnumerable<GameObject> Tree(bool activeOnly) =>
            activeOnly && !activeInHierarchy ? Enumerable.Empty<GameObject>()
                : new[] { this }.Concat(transform._children.SelectMany(c => c.gameObject.Tree(activeOnly)));

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(true).SelectMany(g => g._components.OfType<T>()).ToArray();
        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) found.AddRange(t.gameObject._components.OfType<T>());
            return found.ToArray();
        }
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that no object uses gives an empty array in this stub, unlike Unity, which throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine._objects.Where(g => g && g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _gameObject;
        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => gameObject.GetComponentsInParent<T>();
        /// <summary>Copies what the field copy of Instantiate leaves out.</summary>
        internal virtual void CopyFrom(Component source) { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent => _parent;
        public Transform root => _parent == null ? this : _parent.root;

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject);
        }

        public void SetAsLastSibling()
        {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Add(this);
        }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return _parent == null ? v : _parent.TransformPoint(v);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, localScale.z == 0 ? v.z : v.z / localScale.z);
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        /// <summary>Turns about an axis of the object's own space.</summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _started;

        /// <summary>Runs the routine to its first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { _owner = this };
            co._stack.Push(routine);
            Engine._coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines() => Engine._coroutines.RemoveAll(c => c._owner == (object)this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine._invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine._time + time, rate = repeatRate });
    }

    public class ScriptableObject : Object { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    /// <summary>A running routine and the routines it waits on, innermost on top.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal int _frame;
        internal double _until;
        internal object _waitOn;

        internal bool Ready => _frame < Engine._frame && Engine._time + 1e-6 >= _until
            && !(_waitOn is AsyncOperation op && !op.isDone);

        internal void Step()
        {
            _waitOn = null; _until = 0;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                if (!Engine.Call(_owner, top.MoveNext)) { _stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { _stack.Push(nested); continue; }
                _frame = Engine._frame;
                if (current is WaitForSeconds wait) _until = Engine._time + wait._seconds;
                _waitOn = current;
                return;
            }
            Engine._coroutines.Remove(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// RequireComponent does nothing here, while Unity adds the required component along with the
    /// one that asks for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
