// Stand-in for the Unity engine's player loop: message dispatch by name, Awake/OnEnable/Start,
// the frame (Starts, FixedUpdate, Update, coroutines, tweens, end-of-frame destroys and scene
// load), Instantiate's cloning, and scene loading through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<Component> held = new List<Component>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;
        static int? pendingScene;

        /// <summary>Runs after Update in every frame; LeanTween's replacement advances its tweens here.</summary>
        public static event Action LateTick;
        public static int frameCount { get; private set; }

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

        /// <summary>
        /// A name that no registered scene has throws ArgumentException here, and RequestLoad does
        /// the same for an unknown index, unlike Unity, whose LoadScene logs an error and loads
        /// nothing.
        /// </summary>
        internal static int SceneIndex(string name) =>
            scenes.Where(s => s.Value.name == name).Select(s => (int?)s.Key).FirstOrDefault()
            ?? throw new ArgumentException("Scene '" + name + "' is not registered");

        internal static void RequestLoad(int index)
        {
            if (!scenes.ContainsKey(index)) throw new ArgumentException("Scene " + index + " is not registered");
            pendingScene = index;
        }

        /// <summary>Loads a scene at once: every root not kept is destroyed, then the builder runs.</summary>
        public static void LoadScene(int index)
        {
            pendingScene = null;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(root);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            Build(scenes[index].build);
            // What Awake destroyed while loading is gone before any Start runs.
            DestroyQueued();
        }

        static void DestroyQueued()
        {
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
        }

        /// <summary>Runs a builder with Awake and OnEnable held until it returns, then runs them in creation order.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (Component c in held.OrderBy(c => c.id).ToList())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
            held.Clear();
        }

        /// <summary>Forgets every object, coroutine, scene and queued load, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) go.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); destroyQueue.Clear(); coroutines.Clear(); held.Clear(); scenes.Clear();
            pendingScene = null; frameCount = 0; LateTick = null; building = false;
            Input.keysDown.Clear();
            Time.time = 0;
        }

        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Live<Behaviour>())
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Message(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, just before Update, unlike Unity,
            // which runs it on a fixed timestep and so zero, one or several times in a frame.
            foreach (Behaviour b in Live<Behaviour>()) if (b.started && b.isActiveAndEnabled) Message(b, "FixedUpdate");
            foreach (Behaviour b in Live<Behaviour>()) if (b.started && b.isActiveAndEnabled) Message(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) c.Step();
            coroutines.RemoveAll(c => c.stopped);
            LateTick?.Invoke();
            DestroyQueued();
            Input.keysDown.Clear();
            if (pendingScene.HasValue) LoadScene(pendingScene.Value);
        }

        /// <summary>A message of the player loop: as in Unity, an exception is logged and the frame goes on.</summary>
        static void Message(Behaviour b, string name)
        {
            try { Call(b, name, null); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        static List<T> Live<T>() => components.OfType<T>().Where(c => !((Object)(object)c).destroyed).ToList();

        public static List<Transform> Roots() => objects.Where(o => !o.destroyed && !o.asset && o.transform.parent == null).Select(o => o.transform).ToList();

        /// <summary>Makes a root object a prefab: an asset outside the scene that Instantiate copies, whose scripts never run.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// <summary>The first live object with the given name (active only, unless asked otherwise), roots first.</summary>
        public static GameObject Find(string name, bool activeOnly = true) =>
            Roots().SelectMany(r => r.Walk()).Select(t => t.gameObject).FirstOrDefault(o => o.name == name && (!activeOnly || o.activeInHierarchy));

        public static IEnumerable<GameObject> All() => Roots().SelectMany(r => r.Walk()).Select(t => t.gameObject);

        internal static void Propagate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToList())
                if (on) Activate(c); else Deactivate(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Propagate(child.gameObject, on);
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (building) { if (!held.Contains(c)) held.Add(c); return; }
            if (!b.awoken)
            {
                b.awoken = true;
                // An exception from Awake or OnEnable is not caught here and reaches whatever
                // activated the object, unlike Unity, which logs it and carries on; only the
                // per-frame messages go through Message's logging.
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c is Behaviour b && b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable", null);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                // As in Unity, every script of the hierarchy is disabled before any component goes.
                if (go.activeInHierarchy) Propagate(go, false);
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            Deactivate(c);
            if (c is Behaviour b && b.awoken) Call(b, "OnDestroy", null);
            c.destroyed = true;
            components.Remove(c);
            foreach (Coroutine r in coroutines) if (r.owner == c) r.stopped = true;
        }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .FirstOrDefault(t => t.Name == name || t.FullName == name) ?? throw new ArgumentException("No class named " + name);

        /// <summary>The message method of that name on the concrete type or its bases, public or not.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return methods[(type, name, argCount)] = found;
        }

        static object Call(Component target, string name, object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args?.Length ?? 0);
            if (m == null) return null;
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
            return result;
        }

        /// <summary>SendMessage: calls the named method on every script of an active object, with the value when it takes one.</summary>
        internal static bool Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (go.activeInHierarchy)
                foreach (Component c in go.components.ToList())
                {
                    if (c.destroyed) continue;
                    MethodInfo m = hasValue ? FindMethod(c.GetType(), name, 1) : null;
                    if (m != null)
                    {
                        Type p = m.GetParameters()[0].ParameterType;
                        // A string value is converted to a primitive parameter type with the
                        // invariant culture (for example "3" to the int 3), unlike Unity's
                        // SendMessage, which passes the value as it is.
                        object arg = value is string s && p != typeof(string) && p.IsPrimitive ? Convert.ChangeType(s, p, System.Globalization.CultureInfo.InvariantCulture) : value;
                        Call(c, name, new[] { arg });
                        received = true;
                    }
                    else if (FindMethod(c.GetType(), name, 0) != null)
                    {
                        Call(c, name, null);
                        received = true;
                    }
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return received;
        }

        /// <summary>The physics engine's part: every collider script on the object gets OnTriggerEnter2D.</summary>
        public static void TriggerEnter2D(GameObject receiver, Collider2D other)
        {
            if (!receiver.activeInHierarchy || !other.isActiveAndEnabled) return;
            foreach (Component c in receiver.components.ToList())
                if (c is Behaviour b && b.isActiveAndEnabled) Call(c, "OnTriggerEnter2D", new object[] { other });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines) if (c.owner == owner && (name == null || c.name == name)) c.stopped = true;
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            if (copy.activeSelf) Propagate(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyFrom(source.transform);
            if (parent != null) { copy.transform.SetParent(parent, false); copy.transform.CopyFrom(source.transform); }
            if (!source.activeSelf) copy.SetActive(false);
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b && !b.enabled) ((Behaviour)clone).enabled = false;
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Copies what the engine serializes: public fields, with references into the clone remapped.</summary>
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            // Only public fields are copied, unlike Unity, which also serializes private and
            // protected fields marked SerializeField; such a field in a clone keeps whatever its
            // constructor gave it.
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && Serialized(f.FieldType))
                        f.SetValue(to, CloneValue(f.GetValue(from) ?? Blank(f.FieldType), map));
        }

        /// <summary>The serializer never leaves a field of a serializable custom class null: a clone gets a new instance.</summary>
        static object Blank(Type t) =>
            t.IsClass && t.IsSerializable && !t.IsArray && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
            && t.Namespace?.StartsWith("System") != true ? Activator.CreateInstance(t, true) : null;

        static bool Serialized(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsValueType && t.Namespace == typeof(Vector3).Namespace)
            || (t.IsArray && Serialized(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]))
            || (t.IsClass && t.IsSerializable && t.Namespace?.StartsWith("System") != true);

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case UnityEventBase e:
                    var events = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                    events.CopyPersistent(e, o => o is Object u && map.TryGetValue(u, out Object m) ? m : o);
                    return events;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CloneValue(item, map));
                    return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            object result = Activator.CreateInstance(type, true);
            CopyFields(value, result, type, map);
            return result;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool stopped;
        float waitUntil = float.MinValue;
        Coroutine inner;
        bool startedThisFrame = true;
        int lastFrame = -1;

        internal void Step()
        {
            if (stopped || lastFrame == Engine.frameCount && !startedThisFrame) return;
            if (!owner || !owner.gameObject.activeInHierarchy) { stopped = true; return; }
            if (!startedThisFrame && (Time.time < waitUntil - 1e-5f || inner != null && !inner.stopped)) return;
            startedThisFrame = false;
            lastFrame = Engine.frameCount;
            if (!routine.MoveNext()) { stopped = true; return; }
            inner = null;
            switch (routine.Current)
            {
                case WaitForSeconds w: waitUntil = Time.time + w.seconds; break;
                case Coroutine c: inner = c; break;
                case IEnumerator e: inner = Engine.StartCoroutine(owner, e, null); break;
                default: waitUntil = float.MinValue; break;
            }
        }
    }
}
