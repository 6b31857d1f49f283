/*
 * Stand-in for Unity's player loop; not part of Unity's API. The host registers scenes (code that
 * builds them) and prefabs, then calls Step, which runs one frame of simulated time: Start,
 * FixedUpdate with physics, Update, invokes, coroutines, animation, LateUpdate, end-of-frame
 * coroutines, destroys and scene loads. Every print of the stand-ins goes through Print.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step advances simulated time by exactly this amount, whatever the wall clock does.
        /// Unity's frames vary in length.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static TextWriter Out = Console.Out;
        public static bool QuitRequested;
        public static string ActiveScene { get; private set; } = "";

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static List<GameObject> pending;
        static string sceneToLoad;
        static float fixedTime;
        internal static int frame;

        class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public float time, rate;
        }

        public static void Print(string line) { Out.WriteLine(line); }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void RegisterPrefab(string path, Object prefab) { prefabs[path] = prefab; }

        public static IEnumerable<GameObject> LiveObjects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

        public static void PressKey(KeyCode key) { nextKeys.Add(key); }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += FrameTime) Step();
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear(); scenes.Clear(); prefabs.Clear();
            keys.Clear(); nextKeys.Clear();
            sceneToLoad = null; ActiveScene = ""; QuitRequested = false; fixedTime = 0; frame = 0;
            Time.Reset();
            Physics.Reset();
        }

        internal static void LoadScene(string name)
        {
            if (scenes.ContainsKey(name)) sceneToLoad = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
        }

        public static void Step()
        {
            frame++;
            Time.Advance(FrameTime);
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();

            StartPass();
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate", null, true);
                Physics.Simulate();
            }
            Broadcast("Update", null, true);
            RunInvokes();
            RunRoutines(false);
            foreach (var go in LiveObjects)
                foreach (var player in go.components.OfType<ClipPlayer>().ToArray()) player.Advance();
            Broadcast("LateUpdate", null, true);
            RunRoutines(true);

            foreach (var entry in toDestroy.Where(e => e.Value <= Time.time).ToArray())
            {
                toDestroy.Remove(entry);
                DestroyNow(entry.Key);
            }
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (var go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
                ActiveScene = name;
                Print("[scene] " + name);
                Batch(scenes[name]);
            }
        }

        // ---------------------------------------------------------------- life cycle

        internal static void Created(GameObject go) { pending?.Add(go); }

        /// <summary>Runs build; the objects it creates become live, and then awake, together.</summary>
        internal static void Batch(Action build)
        {
            if (pending != null) { build(); return; }
            var list = pending = new List<GameObject>();
            try { build(); }
            finally { pending = null; }
            foreach (var go in list) { go.live = true; objects.Add(go); }
            foreach (var go in list)
                if (go.activeInHierarchy) Wake(go);
        }

        static void Wake(GameObject go)
        {
            foreach (var m in go.components.OfType<MonoBehaviour>().ToArray()) WakeComponent(m);
        }

        static void WakeComponent(MonoBehaviour m)
        {
            if (m.destroyed || !m.gameObject.activeInHierarchy) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            if (m.enabled && !m.isOn && m.gameObject.activeInHierarchy)
            {
                m.isOn = true;
                Call(m, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour m)
        {
            StopRoutines(m, null);
            if (!m.isOn) return;
            m.isOn = false;
            Call(m, "OnDisable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour m && c.gameObject.live) WakeComponent(m);
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            foreach (var g in Tree(go))
            {
                if (now && g.activeInHierarchy) Wake(g);
                else if (!now)
                {
                    foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) Sleep(m);
                    foreach (var p in g.components.OfType<ClipPlayer>()) p.Rewind();
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !m.gameObject.live) return;
            if (m.enabled) WakeComponent(m);
            else if (m.isOn)
            {
                m.isOn = false;
                Call(m, "OnDisable");
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        static void StartPass()
        {
            foreach (var go in LiveObjects)
                foreach (var m in go.components.OfType<MonoBehaviour>().ToArray()) StartIfNeeded(m);
        }

        /// <summary>Start runs once, before the behaviour's first update.</summary>
        static void StartIfNeeded(MonoBehaviour m)
        {
            if (!m.isOn || m.started) return;
            m.started = true;
            Call(m, "Start");
        }

        /// <summary>Sends a message to every live behaviour (only those enabled and started when onlyRunning).</summary>
        public static void Broadcast(string message, object value = null, bool onlyRunning = false)
        {
            foreach (var go in LiveObjects)
                foreach (var m in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (m.destroyed || (onlyRunning && !m.isOn) || (!onlyRunning && !m.awoken)) continue;
                    if (onlyRunning) StartIfNeeded(m);
                    Call(m, message, value);
                }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (!(obj is GameObject) && !(obj is Component)) { obj.destroyed = true; return; }
            toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in Tree(go).Reverse().ToArray())
                {
                    foreach (var c in g.components.ToArray()) DestroyComponent(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParent(null, false);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m)
            {
                Sleep(m);
                CancelInvokes(m, null);
                if (m.awoken) Call(m, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
            return messages[(type, name)] = found;
        }

        /// <summary>Calls a message on a behaviour; an exception is logged, as Unity does, and play goes on.</summary>
        internal static object Call(MonoBehaviour target, string name, object value = null)
        {
            var method = FindMessage(target.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException?.ToString());
                return null;
            }
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.resumeFrame = frame + 1;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
            else if (c.wait is WaitForSecondsRealtime r) c.until = Time.realtimeSinceStartup + r.seconds;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (c.wait is Coroutine inner) return inner.done;
            if (c.wait is WaitForSeconds) return frame >= c.resumeFrame && Time.time >= c.until - 1e-5f;
            if (c.wait is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= c.until - 1e-5f;
            // Any other yielded value, such as a nested IEnumerator or a CustomYieldInstruction
            // like WaitUntil, only waits one frame. Unity runs a yielded IEnumerator as a nested
            // coroutine and polls a CustomYieldInstruction until keepWaiting is false.
            return frame >= c.resumeFrame;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
                if (!c.done && Ready(c, endOfFrame)) Advance(c);
            routines.RemoveAll(c => c.done);
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (var c in routines)
                if (c.owner == owner && (name == null || c.methodName == name)) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, name = name, time = Time.time + delay, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name == null || i.name == name));
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.time - 1e-5f) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.time += i.rate;
                // If no method matches the name, Call returns without doing anything, so the
                // invoke passes silently. Unity logs an error when an invoked method can't be
                // called.
                Call(i.owner, i.name);
            }
        }

        // ---------------------------------------------------------------- cloning

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return (T)CopyValue(original, new Dictionary<Object, Object>(), true);
            var map = new Dictionary<Object, Object>();
            Batch(() =>
            {
                var copy = CopyTree(source, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation;
                }
            });
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            foreach (var c in source.components)
            {
                Component made;
                if (c is Transform && c.GetType() == typeof(Transform)) made = copy.transform;
                else
                {
                    made = (Component)System.Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(made);
                }
                map[c] = made;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Copies what Unity serializes: every field of engine types, public and [SerializeField] ones of others.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !engine) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, false));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, bool asset)
        {
            if (value == null || value is Delegate) return null;
            if (value is Object o && !asset) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var type = value.GetType();
            if (type.IsValueType || value is string) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, false), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)System.Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map, false));
                return copy;
            }
            // A field holding an instance of a class without [Serializable] ends up sharing that
            // one instance with the original. Unity does not serialize such a field, so its copy
            // keeps whatever the new object's own field initializer gave it.
            if (!type.IsDefined(typeof(SerializableAttribute), false) && !asset) return value;
            var clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
