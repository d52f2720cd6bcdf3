// Stand-in for the Unity engine: Coroutine, a running IEnumerator of a MonoBehaviour, and the scheduler behind it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Coroutine exposes nothing to scripts, but this one holds its own scheduling state,
    /// and RunPhase is what moves each running one on.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        private static readonly List<Coroutine> _running = new List<Coroutine>();

        internal string _method;
        private MonoBehaviour _owner;
        private IEnumerator _routine;
        private bool _done;
        private object _wait;
        private int _frame;
        private double _until;
        private Coroutine _waiter;

        private Coroutine() { }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var coroutine = new Coroutine { _owner = owner, _routine = routine, _method = method };
            owner._coroutines.Add(coroutine);
            _running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void Stop()
        {
            _done = true;
            _owner._coroutines.Remove(this);
            _running.Remove(this);
        }

        private void Step()
        {
            bool more;
            try
            {
                more = _routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (_done)
                return;
            if (!more)
            {
                Stop();
                // A coroutine waiting for this one goes on at once.
                var waiter = _waiter;
                if (waiter != null && !waiter._done && waiter._wait == this)
                    waiter.Step();
                return;
            }
            Wait(_routine.Current);
        }

        private void Wait(object instruction)
        {
            var nested = instruction as IEnumerator;
            if (nested != null)
                instruction = Start(_owner, nested, null);
            _wait = instruction;
            _frame = Time.frameCount;
            if (instruction is WaitForSeconds)
                _until = Time.timeAsDouble + ((WaitForSeconds)instruction)._seconds;
            else if (instruction is WaitForEndOfFrame)
                _frame = Engine.InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
            else if (instruction is Coroutine && !((Coroutine)instruction)._done)
                ((Coroutine)instruction)._waiter = this;
        }

        private bool Ready(bool endOfFrame)
        {
            if (_wait is WaitForEndOfFrame)
                return endOfFrame && Time.frameCount >= _frame;
            if (endOfFrame || Time.frameCount <= _frame)
                return false;
            // The 1e-5 slack lets the wait end in the frame whose time reaches the target, despite
            // float rounding in the clock.
            if (_wait is WaitForSeconds)
                return Time.timeAsDouble + 1e-5 >= _until;
            if (_wait is Coroutine)
                return ((Coroutine)_wait)._done;
            if (_wait is AsyncOperation)
                return ((AsyncOperation)_wait).isDone;
            return true;
        }

        // After Update (null, a number, WaitForSeconds in scaled time, a coroutine, an AsyncOperation)
        // or at the end of the frame (WaitForEndOfFrame).
        internal static void RunPhase(bool endOfFrame)
        {
            foreach (var coroutine in _running.ToArray())
            {
                if (coroutine._done)
                    continue;
                if (coroutine._owner._destroyed || !coroutine._owner.gameObject.activeInHierarchy)
                    coroutine.Stop();
                else if (coroutine.Ready(endOfFrame))
                    coroutine.Step();
            }
        }
    }
}
