// Stand-in for the Unity engine: Animator, which keeps the parameters, triggers and state it is given (nothing animates).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string _name;

        public bool IsName(string name) { return _name == name; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly HashSet<string> _triggers = new HashSet<string>();
        private string _state;

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public void SetFloat(string name, float value) { _parameters[name] = value; }

        // A trigger stays set until reset: no state machine consumes it here.
        public void SetTrigger(string name) { _triggers.Add(name); }
        public void ResetTrigger(string name) { _triggers.Remove(name); }

        public bool GetBool(string name)
        {
            object value;
            return _triggers.Contains(name) || (_parameters.TryGetValue(name, out value) && value is bool && (bool)value);
        }

        public int GetInteger(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && value is int ? (int)value : 0;
        }

        public float GetFloat(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && value is float ? (float)value : 0f;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            _state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { _name = _state };
        }
    }
}
