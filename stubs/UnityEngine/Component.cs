// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, Invoke); the Unity messages
// are called by Runtime.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awakened, _started;

        public GameObject gameObject { get { return _gameObject; } }

        /// <summary>A component's name is its GameObject's.</summary>
        public override string name
        {
            get { return _gameObject != null ? _gameObject.name : base.name; }
            set { if (_gameObject != null) _gameObject.name = value; else base.name = value; }
        }

        public Transform transform { get { return _gameObject._transform; } }

        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

        internal virtual void ResetRuntimeState() { }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }

        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (_awakened && _gameObject.activeInHierarchy) Runtime.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal System.Collections.Generic.List<Coroutine> _coroutines = new System.Collections.Generic.List<Coroutine>();

        internal override void ResetRuntimeState() { _coroutines = new System.Collections.Generic.List<Coroutine>(); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This stub never checks that the GameObject is active, while Unity refuses to start a
            // coroutine on an inactive one and logs an error.
            var co = new Coroutine(this, routine);
            _coroutines.Add(co);
            co.MoveNext();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.Stop();
            _coroutines.Remove(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in _coroutines.ToArray()) if (co.Routine == routine) StopCoroutine(co);
        }

        public void StopAllCoroutines()
        {
            foreach (var co in _coroutines.ToArray()) co.Stop();
            _coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            Runtime.Schedule(Time.time + time, () => { if (this) Runtime.Send(this, methodName); });
        }

    }
}
