// Stand-in for the Unity engine: UnityEngine.Object — names, instance ids, Destroy (then `== null` is true),
// Instantiate (clones a hierarchy and re-points references inside the clone), FindObjectOfType over live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        internal bool _destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() { return _id; }

        /// <summary>
        /// Gives back just the name, unlike Unity, whose ToString adds the object's type in
        /// parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            return !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return _id; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            // A zero delay destroys at once, so `== null` is already true on the next line, unlike
            // Unity, where Destroy waits until after the current Update loop.
            if (t <= 0f) { Runtime.DestroyNow(obj); return; }
            Runtime.Schedule(Time.time + t, () => Runtime.DestroyNow(obj));
        }

        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Runtime.DestroyNow(obj); }

        /// <summary>
        /// Empty in this stub, unlike Unity, where the object survives later scene loads; here a
        /// Single load can still destroy it along with the rest of its scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Runtime.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) return go;
                foreach (var c in go._components)
                    if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) return c;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in Runtime.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go._components) if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

        /// <summary>
        /// worldPositionStays is ignored here: Clone always parents with local values kept, which
        /// Unity does only when the flag is false.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = (T)Clone(original, null);
            Transform t = clone is GameObject g ? g.transform : (clone as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }

        public static Object Instantiate(Object original) { return Clone(original, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }

        static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original is GameObject g ? g : (original as Component)?.gameObject;
            if (root == null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                copy.ResetIdentity();
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var cloneRoot = CloneTree(root, map);
            cloneRoot.name = root.name + "(Clone)";
            foreach (var pair in map) if (pair.Value is Component c) RemapFields(c, map);
            if (parent != null) cloneRoot.transform.SetParent(parent, false);
            foreach (var go in cloneRoot.Walk(true)) Runtime.Register(go);
            cloneRoot.Awaken();
            return original is GameObject ? cloneRoot : map[original];
        }

        internal Object CopyIdentity() { var o = (Object)MemberwiseClone(); o.ResetIdentity(); return o; }

        void ResetIdentity() { typeof(Object).GetField("_id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, ++_nextId); _destroyed = false; }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { _activeSelf = source._activeSelf, tag = source.tag, layer = source.layer };
            map[source] = go;
            foreach (var c in source._components)
            {
                var copy = (Component)c.CopyIdentity();
                copy._gameObject = go;
                copy._awakened = copy._started = false;
                copy.ResetRuntimeState();
                go._components.Add(copy);
                map[c] = copy;
            }
            go._transform = (Transform)map[source.transform];
            go._transform._children = new List<Transform>();
            go._transform._parent = null;
            foreach (var child in source.transform._children)
            {
                var childClone = CloneTree(child.gameObject, map);
                childClone._transform._parent = go._transform;
                go._transform._children.Add(childClone._transform);
            }
            return go;
        }

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name.StartsWith("_parent") && type == typeof(Transform) || f.Name == "_children" && type == typeof(Transform) || f.Name == "_gameObject") continue;
                    var value = f.GetValue(c);
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    }
                    else if (value is UI.Button.ButtonClickedEvent clicked) f.SetValue(c, clicked.Cloned(map));
                    else if (value is Array arr)
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                        f.SetValue(c, copy);
                    }
                    else if (value is IDictionary && value.GetType().IsGenericType)
                        f.SetValue(c, Activator.CreateInstance(value.GetType(), value));
                }
            }
        }
    }
}
