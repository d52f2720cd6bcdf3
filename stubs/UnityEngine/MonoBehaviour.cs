// Stand-in for the Unity engine: MonoBehaviour, the base of the game's scripts, with their messages and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _live;
        internal bool _started;
        internal readonly List<Coroutine> _coroutines = new List<Coroutine>();

        // Awake once its object is first active (even while disabled); OnEnable and OnDisable as the
        // script becomes live or not. A script made with `new` has no object and never wakes.
        internal override void Refresh()
        {
            if (_gameObject == null || _dying || _destroyed || Engine.Suspended > 0)
                return;
            bool active = _gameObject.activeInHierarchy;
            if (active && !_awoken)
            {
                _awoken = true;
                Engine.Send(this, "Awake");
                active = !_destroyed && _gameObject.activeInHierarchy;
            }
            bool live = active && _enabled;
            if (live != _live)
            {
                _live = live;
                Engine.Send(this, live ? "OnEnable" : "OnDisable");
            }
        }

        // Runs the body at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            var method = Engine.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)method.Invoke(this, null);
            return StartCoroutine(routine, methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (_gameObject == null || !_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine, methodName);
        }

        // Stops the coroutines started by that name.
        public void StopCoroutine(string methodName)
        {
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (coroutine._method == methodName)
                    coroutine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in _coroutines.ToArray())
                coroutine.Stop();
        }
    }
}
