// Stand-in for the Unity engine: the player loop. The host steps frames with Runtime.Frame(); it calls the Unity
// messages (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy)
// as Unity does, runs coroutines and timed calls, and gives unset serialized references a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<KeyValuePair<float, Action>> _timed = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool InEndOfFrame;

        /// <summary>Scene that objects created now belong to (set while a scene builder runs).</summary>
        internal static string CurrentScene;

        /// <summary>Fixed step of one frame, in seconds.</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>Destroys every object and resets time (a fresh player).</summary>
        public static void Reset()
        {
            foreach (var go in _objects.ToArray())
            {
                go._destroyed = true;
                foreach (var c in go._components) c._destroyed = true;
            }
            _objects.Clear();
            _timed.Clear();
            Time.Reset();
            Input.Reset();
            Application.Quitting = false;
            SceneManagement.SceneManager.ResetLoaded();
        }

        internal static void Register(GameObject go)
        {
            go._scene = CurrentScene;
            _objects.Add(go);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (var go in _objects.ToArray()) if (!go._destroyed) yield return go;
        }

        public static GameObject[] RootObjects(string scene)
        {
            var list = new List<GameObject>();
            foreach (var go in AllObjects()) if (go._scene == scene && go.transform._parent == null) list.Add(go);
            return list.ToArray();
        }

        internal static void Schedule(float time, Action action) { _timed.Add(new KeyValuePair<float, Action>(time, action)); }

        internal static void Send(Component c, string message, params object[] args)
        {
            var type = c.GetType();
            if (!_messages.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == message && candidate.GetParameters().Length == args.Length) { m = candidate; break; }
                _messages[(type, message)] = m;
            }
            if (m == null) return;
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
            // Any message that returns an IEnumerator is started as a coroutine here, whereas
            // Unity does this for Start and some event messages but not for Awake or Update.
            if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        internal static void AwakeComponent(Component c)
        {
            if (c._awakened || c._destroyed) return;
            c._awakened = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void HierarchyActivationChanged(GameObject root, bool active)
        {
            foreach (var go in root.Walk(true))
            {
                if (go != root && !go._activeSelf) continue;
                foreach (var c in go._components.ToArray())
                {
                    if (active)
                    {
                        if (!c._awakened) AwakeComponent(c);
                        else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
                    }
                    else if (c._awakened && c is Behaviour b && b.enabled)
                    {
                        Send(c, "OnDisable");
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go._components.ToArray()) DestroyComponent(c);
                if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
                go._destroyed = true;
                _objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { DestroyComponent(c); c.gameObject._components.Remove(c); }
            else obj._destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c._awakened)
            {
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                Send(c, "OnDestroy");
            }
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            c._destroyed = true;
        }

        static IEnumerable<Behaviour> LiveBehaviours()
        {
            foreach (var go in AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go._components.ToArray())
                    if (c is Behaviour b && !b._destroyed && b._awakened && b.enabled && go.activeInHierarchy) yield return b;
            }
        }

        static readonly List<System.Threading.Tasks.Task> _io = new List<System.Threading.Tasks.Task>();

        /// <summary>Outside work (a network request) the game waits for: while it runs, frames keep to real time.</summary>
        public static void Awaits(System.Threading.Tasks.Task io)
        {
            lock (_io) _io.Add(io);
        }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            bool waiting;
            lock (_io) { _io.RemoveAll(t => t.IsCompleted); waiting = _io.Count > 0; }
            // Frames take no wall-clock time of their own: Time moves by a fixed FrameStep each
            // frame, and the loop sleeps for one step only while an awaited task is still running,
            // unlike Unity, where deltaTime is measured from real time.
            if (waiting) System.Threading.Thread.Sleep((int)(FrameStep * 1000));
            Time.Advance(FrameStep);
            foreach (var b in LiveBehaviours())
                if (!b._started) { b._started = true; Send(b, "Start"); }
            // FixedUpdate is sent exactly once per frame, unlike Unity, which sends it zero or
            // more times a frame to keep its own fixed timestep.
            foreach (var b in LiveBehaviours()) Send(b, "FixedUpdate");
            foreach (var b in LiveBehaviours()) Send(b, "Update");
            RunTimed();
            RunCoroutines();
            foreach (var b in LiveBehaviours()) Send(b, "LateUpdate");
            InEndOfFrame = true;
            RunCoroutines();
            InEndOfFrame = false;
        }

        /// <summary>Runs frames until the condition holds or maxFrames have passed; true when it holds.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        static void RunTimed()
        {
            var due = _timed.FindAll(p => p.Key <= Time.time);
            _timed.RemoveAll(p => p.Key <= Time.time);
            foreach (var p in due) p.Value();
        }

        static void RunCoroutines()
        {
            foreach (var go in AllObjects())
                foreach (var c in go._components.ToArray())
                    if (c is MonoBehaviour mb && !mb._destroyed)
                        foreach (var co in mb._coroutines.ToArray()) co.MoveNext();
        }

        /// <summary>Gives each unset serialized reference (public or [SerializeField] field of a Component,
        /// GameObject or asset type) a blank placeholder, the way an authored scene would have filled it.</summary>
        internal static void FillSerializedReferences(Component c)
        {
            for (var type = c.GetType(); type != null && type.Assembly != typeof(Runtime).Assembly; type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.IsNotSerialized || f.GetCustomAttribute<HideInInspector>() != null && !f.IsPublic) continue;
                    if (f.GetValue(c) != null) continue;
                    if (typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        // Unity leaves an unassigned object reference null; this stub sets a new
                        // object named after the owner's GameObject and field, so a null check on
                        // such a field finds it set, and since Child never registers it, its
                        // GameObject gets no frame messages and no Find call returns it.
                        var placeholder = Placeholder(f.FieldType, c.gameObject.name + "." + f.Name);
                        if (placeholder != null) f.SetValue(c, placeholder);
                    }
                    else f.SetValue(c, EmptyValue(f.FieldType, 0));
                }
            }
        }

        // Unity's serializer never leaves a serialized array, list or [Serializable] class null: it gives an empty one.
        static object EmptyValue(Type type, int depth)
        {
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (depth > 7 || type.IsAbstract || type.IsValueType || type.Assembly == typeof(object).Assembly || !type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)
                || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var value = Activator.CreateInstance(type);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsInitOnly && !f.IsNotSerialized
                    && !typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(value) == null)
                    f.SetValue(value, EmptyValue(f.FieldType, depth + 1));
            return value;
        }

        static Object Placeholder(Type type, string name)
        {
            if (type.IsAbstract) return null;
            if (type == typeof(GameObject)) return Child(name);
            if (typeof(Transform).IsAssignableFrom(type)) return Child(name).AddComponent(type);
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != typeof(Runtime).Assembly && !IsEngineUi(type)) return null;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = Child(name);
                go.SetActive(false);
                var comp = go.AddComponent(type);
                // A canvas made in the editor comes with its raycaster.
                if (type == typeof(Canvas)) go.AddComponent(typeof(UI.GraphicRaycaster));
                go._activeSelf = true;
                return comp;
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static bool IsEngineUi(Type type) { return type.Namespace != null && type.Namespace.StartsWith("UnityEngine"); }

        static GameObject Child(string name)
        {
            var go = new GameObject(name, false) { _activeSelf = true };
            go._transform = (Transform)go.AddComponentInternal(typeof(Transform));
            return go;
        }
    }
}
