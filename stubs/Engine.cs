/*
 * Stand-in for Unity's player loop: the host side calls Engine.Step to run one frame (Time
 * advances, Start before the first Update, Update on active and enabled behaviours, due Invoke
 * calls, then the frame's Destroy calls take effect). Not the engine: there is no rendering,
 * physics or animation; the host delivers their events through SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Pending
        {
            public readonly MonoBehaviour target; public readonly string method; public readonly float time;
            public Pending(MonoBehaviour target, string method, float time) { this.target = target; this.method = method; this.time = time; }
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            var live = Behaviours();
            foreach (var b in live)
                if (!b.destroyed && !b.started && b.isActiveAndEnabled) { b.started = true; Message(b, "Start"); }
            foreach (var b in live)
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Message(b, "Update");
            foreach (var p in invokes.ToArray())
                if (p.time <= Time.time && invokes.Remove(p) && p.target) Message(p.target, p.method);
            var queued = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var action in queued) action();
            Input.EndFrame();
            // Loops because OnDisable or OnDestroy may queue further Destroy calls, which then
            // also take effect within this frame.
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        /// <summary>Runs frames until the given seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0; t < seconds; t += deltaTime) Step(deltaTime);
        }

        /// <summary>Ends the scene: every object goes at once, time and input start over.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); pendingDestroy.Clear(); invokes.Clear(); nextFrame.Clear();
            Time.Reset();
            Resources.prefabs.Clear();
        }

        static List<Behaviour> Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.components)
                    if (c is Behaviour b) list.Add(b);
            return list;
        }

        internal static void Message(Behaviour b, string name, object arg = null)
        {
            // A message method returning IEnumerator is only created here and never iterated, so
            // its body does not run, unlike Unity, which runs such a Start as a coroutine.
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] args = new object[ps.Length];
            if (ps.Length == 1)
                args[0] = arg == null ? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null)
                    : ps[0].ParameterType.IsEnum ? Enum.ToObject(ps[0].ParameterType, arg) : arg;
            // An exception thrown by a message is rethrown with its own stack trace and ends the
            // Step, unlike Unity, which logs an exception from Start or Update and goes on with
            // the frame.
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
                if (found != null) break;
            }
            return methods[(type, name)] = found;
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Message(b, "OnEnable");
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform) list.Add(child.gameObject);
            return list;
        }

        internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
        {
            return Tree(root).ConvertAll(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy));
        }

        internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var pair in before)
            {
                bool now = pair.Key.activeInHierarchy;
                if (now == pair.Value || pair.Key.destroyed) continue;
                foreach (var c in pair.Key.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.destroyed) continue;
                    if (now) Wake(b);
                    else if (b.awoken && b.enabled) Message(b, "OnDisable");
                }
            }
        }

        internal static void Activate(GameObject root)
        {
            ApplyActiveChanges(Tree(root).ConvertAll(g => new KeyValuePair<GameObject, bool>(g, false)));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var tree = Tree(go);
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray()) DestroyComponent(c);
                foreach (var g in tree) { g.destroyed = true; objects.Remove(g); }
                go.transform.Detach();
            }
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.awoken)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Message(b, "OnDisable");
                Message(b, "OnDestroy");
            }
            c.destroyed = true;
            invokes.RemoveAll(p => p.target == (object)c);
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = Build(source, map);
            foreach (var pair in map)
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            return copy;
        }

        static GameObject Build(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var made = copy.Create(c.GetType());
                if (made is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                map[c] = made;
            }
            foreach (Transform child in source.transform)
                Build(child.gameObject, map).transform.SetParentSilently(copy.transform);
            return copy;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Only public or SerializeField fields of primitives, enums, strings, Objects
                    // and UnityEngine structs, or arrays and lists of these, are copied; Unity's
                    // Instantiate also copies fields of Serializable classes and structs, which
                    // here keep the copy's own initial values.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    if (Copy(f.GetValue(src), f.FieldType, map, out object value)) f.SetValue(dst, value);
                }
        }

        static bool Serializable(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static bool Copy(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (type.IsArray && Serializable(type.GetElementType()))
            {
                if (value == null) return true;
                var src = (Array)value;
                var arr = Array.CreateInstance(type.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) { Copy(src.GetValue(i), type.GetElementType(), map, out object v); arr.SetValue(v, i); }
                result = arr;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]))
            {
                if (value == null) return true;
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (var item in (System.Collections.IList)value) { Copy(item, type.GetGenericArguments()[0], map, out object v); list.Add(v); }
                result = list;
                return true;
            }
            if (!Serializable(type)) return false;
            if (value is Object o && map.TryGetValue(o, out Object mapped)) result = mapped;
            return true;
        }
    }
}
