// Stand-in for Unity's coroutine types: a coroutine is a stack of enumerators stepped once a frame by the host;
// it waits a frame on null or any other value, on WaitForSeconds for that many seconds of Time.time, and on a
// nested enumerator or Coroutine until that one ends.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        readonly IEnumerator _root;
        internal readonly string methodName;
        float _waitUntil;
        Coroutine _waitFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            _owner = owner;
            _root = routine;
            this.methodName = methodName;
            _stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) { return ReferenceEquals(_root, routine); }

        internal void Stop()
        {
            done = true;
            _owner.coroutines.Remove(this);
        }

        internal void Step()
        {
            if (done) return;
            if (!_owner || !_owner.gameObject.activeInHierarchy) { Stop(); return; }
            if (Time.time + 0.0001f < _waitUntil) return;
            if (_waitFor != null && !_waitFor.done) return;
            _waitFor = null;
            try
            {
                while (_stack.Count > 0)
                {
                    IEnumerator top = _stack.Peek();
                    if (!top.MoveNext()) { _stack.Pop(); continue; }
                    object current = top.Current;
                    if (current is IEnumerator nested) { _stack.Push(nested); continue; }
                    if (current is WaitForSeconds wait) _waitUntil = Time.time + wait.seconds;
                    else if (current is Coroutine other) _waitFor = other;
                    return;
                }
            }
            catch (System.Exception e)
            {
                Host.Report(e, _owner.GetType().Name + " coroutine");
            }
            Stop();
        }
    }
}
