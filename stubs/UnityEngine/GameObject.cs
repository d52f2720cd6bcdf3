// Stand-in for the Unity engine: GameObject, a named, tagged, layered holder of components that can be switched off.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Engine.Objects.Add(this);
        }

        public Transform transform => _transform;
        /// <summary>
        /// Any int is accepted in this stub, unlike Unity, which logs an error for a layer outside
        /// 0 to 31 and keeps the old layer.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted in this stub, unlike Unity, which throws when a tag that is not
        /// defined in the project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                var parent = _transform._parent;
                return !_destroyed && _activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType) { return AddComponent(componentType, true); }

        // The components that [RequireComponent] names come first; the new one wakes if its object is active.
        internal Component AddComponent(Type componentType, bool addRequired)
        {
            if (addRequired)
            {
                foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                {
                    if (require.ComponentType != null && GetComponent(require.ComponentType) == null)
                        AddComponent(require.ComponentType);
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            if (component is MonoBehaviour)
                Engine.Behaviours.Add((MonoBehaviour)component);
            component.Refresh();
            return component;
        }

        // Classes and interfaces alike: GetComponent(typeof(IGameAction<T>)) finds the implementing component.
        public Component GetComponent(Type type) { return _components.Find(type.IsInstanceOfType); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return _components.FindAll(type.IsInstanceOfType).ToArray(); }

        // Active objects only, by name.
        public static GameObject Find(string name)
        {
            return Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        // Every script on the object receives it (disabled ones too); inactive objects receive nothing.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (var component in _components.ToArray())
                {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour != null && !behaviour._destroyed)
                        received |= Engine.Send(behaviour, methodName, value);
                }
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
