// Stand-in for the Unity engine: the scene behind the object model (objects, messages, waking, destroying, copying, levels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        private const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        internal static bool InFrame;
        internal static bool InEndOfFrame;
        // Above zero while a level builds or a copy is made: nothing wakes until it is done.
        internal static int Suspended;

        // ---- messages ----

        // The most derived declaration of that name wins, whatever its access.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (_methods.TryGetValue((type, name), out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(Declared),
                    m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
            }
            _methods[(type, name)] = found;
            return found;
        }

        // Exceptions are logged and the loop goes on, as in the engine; an IEnumerator result starts a coroutine.
        internal static bool Send(MonoBehaviour target, string name, object arg = null)
        {
            var method = FindMethod(target.GetType(), name);
            if (method == null)
                return false;
            try
            {
                var routine = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator;
                if (routine != null)
                    target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException)
            {
                Debug.LogError(target.GetType().Name + "." + name + " does not take " + arg);
            }
            return true;
        }

        internal static void Broadcast(string name)
        {
            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour._live && behaviour._started && !behaviour._destroyed)
                    Send(behaviour, name);
            }
        }

        // Until no live script is left unstarted, so objects made in a Start start in the same frame.
        internal static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var behaviour in Behaviours.ToArray())
                {
                    if (behaviour._live && !behaviour._started && !behaviour._destroyed)
                    {
                        behaviour._started = again = true;
                        Send(behaviour, "Start");
                    }
                }
            }
        }

        // Brings every component under go in line with its object's state (Awake, OnEnable, OnDisable);
        // the coroutines of objects no longer active stop.
        internal static void Wake(GameObject go)
        {
            foreach (var component in go._components.ToArray())
            {
                if (component is MonoBehaviour && !go.activeInHierarchy)
                    ((MonoBehaviour)component).StopAllCoroutines();
                if (Suspended == 0)
                    component.Refresh();
            }
            foreach (var child in go.transform._children.ToArray())
                Wake(child.gameObject);
        }

        // ---- destroying ----

        internal static void Destroy(Object obj, bool immediate)
        {
            var go = obj as GameObject;
            var component = obj as Component;
            // A Transform is skipped without a message, whereas Unity refuses to destroy it and
            // logs an error.
            if (ReferenceEquals(obj, null) || obj._destroyed || obj._dying || obj is Transform)
                return;
            // Inside a frame the destroy waits for FlushDestroys, but between frames it happens at
            // once, whereas Unity always delays Destroy until after the current update loop.
            if (!immediate && InFrame)
            {
                if (!_pendingDestroy.Contains(obj))
                    _pendingDestroy.Add(obj);
                return;
            }
            if (go == null && (component == null || component._gameObject == null))
            {
                obj._destroyed = true;
                return;
            }
            var tree = new List<GameObject>();
            var doomed = new List<Component>();
            if (go == null)
                doomed.Add(component);
            else
                Collect(go, tree);
            foreach (var g in tree)
            {
                g._dying = true;
                doomed.AddRange(g._components);
            }
            foreach (var c in doomed)
                c._dying = true;
            // OnDisable and OnDestroy run while everything is still there.
            foreach (var c in doomed)
            {
                var behaviour = c as MonoBehaviour;
                if (behaviour != null && behaviour._live)
                {
                    behaviour._live = false;
                    Send(behaviour, "OnDisable");
                }
                if (behaviour != null && behaviour._awoken)
                    Send(behaviour, "OnDestroy");
            }
            foreach (var c in doomed)
            {
                c._destroyed = true;
                var behaviour = c as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.StopAllCoroutines();
                    Behaviours.Remove(behaviour);
                }
            }
            if (go == null)
            {
                component._gameObject._components.Remove(component);
                return;
            }
            foreach (var g in tree)
            {
                g._destroyed = true;
                Objects.Remove(g);
            }
            if (go.transform._parent != null)
                go.transform._parent._children.Remove(go.transform);
        }

        internal static void FlushDestroys()
        {
            while (_pendingDestroy.Count > 0)
            {
                var list = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (var obj in list)
                    Destroy(obj, true);
            }
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform._children)
                Collect(child.gameObject, into);
        }

        internal static List<Object> FindAll(Type type, bool activeOnly)
        {
            var found = new List<Object>();
            foreach (var go in Objects)
            {
                if (activeOnly && !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (var component in go._components)
                {
                    var behaviour = component as Behaviour;
                    if (type.IsInstanceOfType(component) && (!activeOnly || behaviour == null || behaviour.enabled))
                        found.Add(component);
                }
            }
            return found;
        }

        // ---- copying (Instantiate) ----

        internal static GameObject Clone(GameObject go)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Suspended++;
            try
            {
                root = CopyTree(go, null, map);
                root.name = go.name + "(Clone)";
                root.transform._localPosition = go.transform.position;
                root.transform._localRotation = go.transform.rotation;
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                {
                    if (pair.Key is Behaviour)
                        ((Behaviour)pair.Value)._enabled = ((Behaviour)pair.Key)._enabled;
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally
            {
                Suspended--;
            }
            Wake(root);
            return root;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, _activeSelf = source._activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform._localPosition = source.transform._localPosition;
            go.transform._localRotation = source.transform._localRotation;
            go.transform._parent = parent;
            if (parent != null)
                parent._children.Add(go.transform);
            foreach (var component in source._components)
            {
                if (!(component is Transform))
                    map[component] = go.AddComponent(component.GetType(), false);
            }
            foreach (var child in source.transform._children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // Every field of the script's own classes; the engine's bookkeeping in its base classes is not copied.
        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            // Copies every declared field, private and non-serialized ones included, while Unity's
            // Instantiate carries over only serialized fields and leaves the rest as the new
            // script's initializers set them.
            for (Type t = source.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var field in t.GetFields(Declared))
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        // References into the copied hierarchy point at the copies; arrays, lists and the game's own
        // [Serializable] classes are copied deeply; events are not carried over.
        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            object copy;
            if (map.TryGetValue(value, out copy))
                return copy;
            if (value is Delegate || value is Object)
                return value is Delegate ? null : value;
            var type = value.GetType();
            var array = value as Array;
            if (array != null)
            {
                var arrayCopy = (Array)array.Clone();
                map[value] = arrayCopy;
                for (int i = 0; i < array.Length; i++)
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[value] = list;
                foreach (var item in (IList)value)
                    list.Add(CopyValue(item, map));
                return list;
            }
            // Instances of classes without [Serializable], and framework types such as Dictionary,
            // are returned as is, so the copy shares them with the original, which Unity would not
            // do for such fields.
            if (!type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(object).Assembly)
                return value;
            copy = RuntimeHelpers.GetUninitializedObject(type);
            map[value] = copy;
            CopyFields(value, copy, map);
            return copy;
        }

        // ---- levels ----

        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly List<string> _levels = new List<string>();
        private static readonly List<AsyncOperation> _unloads = new List<AsyncOperation>();
        private static string _pendingLevel;
        private static AsyncOperation _pendingOp;
        internal static string LoadedLevelName = "";
        internal static int LoadedLevel;

        internal static void RegisterLevel(string name, Action build)
        {
            _builders[name] = build;
            if (!_levels.Contains(name))
                _levels.Add(name);
        }

        internal static void RequestLoad(string name)
        {
            _pendingLevel = name;
            _pendingOp = null;
        }

        // Operations move on at the end of the frame they were asked in (the next one when asked between frames).
        internal static AsyncOperation RequestLoadAsync(string name)
        {
            return _pendingOp = new AsyncOperation { _level = name, _readyFrame = InFrame ? Time.frameCount : Time.frameCount + 1 };
        }

        internal static AsyncOperation RequestUnload()
        {
            var op = new AsyncOperation { _readyFrame = InFrame ? Time.frameCount : Time.frameCount + 1 };
            _unloads.Add(op);
            return op;
        }

        // A LoadLevel asked between frames takes effect when the next frame begins.
        internal static void LoadPending()
        {
            var name = _pendingLevel;
            _pendingLevel = null;
            if (name != null)
                LoadNow(name);
        }

        // An async load reaches 0.9 at the end of its first frame and loads at the end of a later one
        // once allowSceneActivation is true.
        internal static void EndOfFrameLoads()
        {
            foreach (var op in _unloads.ToArray())
            {
                if (Time.frameCount >= op._readyFrame)
                {
                    op.progress = 1f;
                    op.isDone = true;
                    _unloads.Remove(op);
                }
            }
            var pending = _pendingOp;
            if (_pendingLevel != null)
                LoadPending();
            else if (pending != null && Time.frameCount > pending._readyFrame && pending.allowSceneActivation)
            {
                _pendingOp = null;
                LoadNow(pending._level);
                pending.progress = 1f;
                pending.isDone = true;
            }
            else if (pending != null && Time.frameCount >= pending._readyFrame)
                pending.progress = 0.9f;
        }

        // Destroys the level's objects, builds the next one, wakes it, then sends OnLevelWasLoaded.
        private static void LoadNow(string name)
        {
            foreach (var go in Objects.ToArray())
            {
                if (go.transform._parent == null)
                    Destroy(go, true);
            }
            _pendingDestroy.Clear();
            Time.ResetLevelTime();
            if (!_levels.Contains(name))
                _levels.Add(name);
            LoadedLevelName = name;
            LoadedLevel = _levels.IndexOf(name);
            Action build;
            if (_builders.TryGetValue(name, out build))
            {
                Suspended++;
                try
                {
                    build();
                }
                finally
                {
                    Suspended--;
                }
            }
            foreach (var go in Objects.ToArray())
            {
                if (go.transform._parent == null)
                    Wake(go);
            }
            foreach (var behaviour in Behaviours.ToArray())
            {
                if (behaviour._awoken && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "OnLevelWasLoaded", LoadedLevel);
            }
        }
    }
}
