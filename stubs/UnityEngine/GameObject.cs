// Stand-in for the Unity engine: GameObject — a node of the scene hierarchy holding components; SetActive raises
// OnEnable/OnDisable; AddComponent raises Awake/OnEnable as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal string _scene;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// There is no range check here, while Unity accepts only layers 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            if (!register) return;
            _transform = (Transform)AddComponentInternal(typeof(Transform));
            Runtime.Register(this);
        }

        public Transform transform { get { return _transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed) return false;
                for (var t = _transform; t != null; t = t._parent)
                    if (!t.gameObject._activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Runtime.HierarchyActivationChanged(this, now);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = AddComponentInternal(type);
            if (activeInHierarchy && Runtime.CurrentScene == null) Runtime.AwakeComponent(c);
            return c;
        }

        internal Component AddComponentInternal(Type type)
        {
            if (type == typeof(RectTransform) && _transform != null && !(_transform is RectTransform))
            {
                var rt = new RectTransform { _gameObject = this, name = name };
                _transform.CopyTo(rt);
                _components[_components.IndexOf(_transform)] = rt;
                _transform = rt;
                return rt;
            }
            // The UI's components and the Canvas require a RectTransform, as Unity's [RequireComponent] gives them.
            if ((typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || type == typeof(Canvas)) && _transform != null && !(_transform is RectTransform))
                AddComponentInternal(typeof(RectTransform));
            // Nothing stops a second Transform here: it is created and appended, while Unity
            // refuses to add one.
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            c.name = name;
            _components.Add(c);
            Runtime.FillSerializedReferences(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in _components) if (type.IsInstanceOfType(c) && !c._destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in _components) if (c is T t && !c._destroyed) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in Walk(includeInactive))
            {
                var c = go.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var go in Walk(includeInactive)) list.AddRange(go.GetComponents<T>());
            return list.ToArray();
        }

        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in _transform._children.ToArray())
                foreach (var go in child.gameObject.Walk(includeInactive))
                    yield return go;
        }

        internal void Awaken()
        {
            if (!activeInHierarchy) return;
            foreach (var go in Walk(false))
                foreach (var c in go._components.ToArray()) Runtime.AwakeComponent(c);
        }
    }
}
