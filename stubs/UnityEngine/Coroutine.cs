// Stand-in for the Unity engine: coroutines and what they yield (null, WaitForSeconds, WaitForEndOfFrame,
// AsyncOperation, CustomYieldInstruction such as WWW, a nested IEnumerator or another Coroutine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        float _resumeAt;
        int _frame = -1;
        internal readonly IEnumerator Routine;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            Routine = routine;
            _stack.Push(routine);
        }

        internal void Stop() { Done = true; _stack.Clear(); }

        bool Waiting()
        {
            switch (_wait)
            {
                case null: return _frame == Time.frameCount;
                case WaitForSeconds _: return Time.time < _resumeAt;
                case WaitForEndOfFrame _: return _frame == Time.frameCount && !Runtime.InEndOfFrame;
                case Coroutine c: return !c.Done;
                case AsyncOperation op: return !op.isDone;
                case CustomYieldInstruction y: return y.keepWaiting;
                default: return _frame == Time.frameCount;
            }
        }

        // Runs the routine until its next yield that has to wait; true while it is not finished.
        internal bool MoveNext()
        {
            while (!Done)
            {
                if (_stack.Count == 0) { Done = true; break; }
                if (_wait != null || _frame >= 0)
                {
                    if (Waiting()) return true;
                    _wait = null; _frame = -1;
                }
                var top = _stack.Peek();
                // An exception thrown by the routine is not caught here and reaches whoever called
                // MoveNext, while Unity logs it and ends the coroutine.
                bool more = top.MoveNext();
                if (Done) break;  // stopped from inside its own step
                if (!more) { _stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { _stack.Push(nested); continue; }
                _wait = y;
                _frame = Time.frameCount;
                if (y is WaitForSeconds w) _resumeAt = Time.time + w._seconds;
                return true;
            }
            if (_owner != null) _owner._coroutines.Remove(this);
            return false;
        }
    }
}
