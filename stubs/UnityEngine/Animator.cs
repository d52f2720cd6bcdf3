// Stand-in for the Unity engine: Animator, which keeps the parameters and triggers it is given (nothing animates).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly HashSet<string> _triggers = new HashSet<string>();

        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public void SetFloat(string name, float value) { _parameters[name] = value; }

        // A trigger stays set: no state machine consumes it here.
        public void SetTrigger(string name) { _triggers.Add(name); }

        public bool GetBool(string name)
        {
            object value;
            return _triggers.Contains(name) || (_parameters.TryGetValue(name, out value) && value is bool && (bool)value);
        }

        public float GetFloat(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && value is float ? (float)value : 0f;
        }

        public void Play(string stateName)
        {
        }
    }
}
