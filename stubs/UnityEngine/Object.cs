// Stand-in for the Unity engine: Object, the base of what the engine owns; a destroyed object equals null.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool _destroyed;
        internal bool _dying;

        public virtual string name { get => _name; set => _name = value; }

        private static bool IsDead(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
        public static implicit operator bool(Object o) { return !IsDead(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool deadA = IsDead(a), deadB = IsDead(b);
            if (deadA || deadB)
                return deadA && deadB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Deferred to the end of the frame; outside a frame (test code) it takes effect at once.
        public static void Destroy(Object obj) { Engine.Destroy(obj, false); }

        public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Engine.Clone(original as GameObject); }

        // Live GameObjects and their components, on active and inactive objects alike.
        public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.FindAll(type, false).ToArray(); }

        public static Object FindObjectOfType(Type type)
        {
            var found = Engine.FindAll(type, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }
}
