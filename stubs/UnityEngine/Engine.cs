// Stand-in for the Unity player loop and its static services (Time, coroutines, PlayerPrefs, Resources, SceneManager,
// Debug, Gizmos, inspector attributes). Engine is the host's side: it builds scenes through registered builders and
// runs frames of a fixed time step.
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
        /// Each frame advances exactly 0.02 seconds. Unity's deltaTime follows the real frame rate,
        /// and 0.02 is only its default fixed step.
        /// </summary>
        public const float step = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static string sceneToLoad;
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;
        static long scheduled;

        /// <summary>Empties the scene and the clock, and keeps PlayerPrefs in the file at prefsPath.</summary>
        public static void Reset(string prefsPath)
        {
            roots.Clear();
            destroyQueue.Clear();
            routines.Clear();
            overlaps.Clear();
            sceneToLoad = null;
            frame = 0;
            Time.time = 0;
            PlayerPrefs.Open(prefsPath);
        }

        /// <summary>Replaces the scene with the one that the builder registered under name makes, then wakes it.</summary>
        public static void Load(string name)
        {
            foreach (var root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            routines.Clear();
            overlaps.Clear();
            building = true;
            scenes[name]();
            building = false;
            foreach (var root in roots.ToArray()) Awaken(root);
            Flush();
        }

        /// <summary>Takes an object the builder made out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = step;
            Time.time = frame * step;
            // Only Start and Update are sent; Unity also calls FixedUpdate and LateUpdate, which
            // this loop never does.
            var behaviours = SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => b && b.enabled && !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours)
                if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            var due = routines.Where(r => Time.time >= r.time - 1e-4f && frame >= r.frame).OrderBy(r => r.order).ToList();
            foreach (var r in due)
            {
                if (!routines.Contains(r)) continue;
                if (r.owner && r.owner.gameObject.activeInHierarchy) Resume(r);
                else routines.Remove(r);
            }
            // Physics and trigger messages come after Update and coroutines here, while Unity
            // steps physics, with its trigger messages, before Update.
            PhysicsStep();
            Flush();
        }

        public static void PointerDown(GameObject go)
        {
            foreach (var h in go.GetComponents<EventSystems.IPointerDownHandler>()) Guard(() => h.OnPointerDown(new EventSystems.PointerEventData()));
        }

        public static void PointerUp(GameObject go)
        {
            foreach (var h in go.GetComponents<EventSystems.IPointerUpHandler>()) Guard(() => h.OnPointerUp(new EventSystems.PointerEventData()));
        }

        /// <summary>Calls a message method by name, private ones too; like Unity, an exception is logged and play goes on.</summary>
        public static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, Members | BindingFlags.DeclaredOnly);
                methods[key] = method;
            }
            if (method != null) Guard(() => method.Invoke(b, method.GetParameters().Length == 0 ? null : args));
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static List<GameObject> SceneObjects() => roots.ToArray().SelectMany(r => Tree(r, true)).ToList();

        internal static List<GameObject> Tree(GameObject g, bool activeOnly)
        {
            var list = new List<GameObject>();
            if (activeOnly && !g.activeSelf) return list;
            list.Add(g);
            foreach (var c in g.transform.children.ToArray()) list.AddRange(Tree(c.gameObject, activeOnly));
            return list;
        }

        /// <summary>Runs Awake once for each component of the active part of go's tree (not while a scene is built).</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var b in Tree(go, true).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelf };
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                copies[c] = n;
            }
            foreach (var child in source.transform.children) Clone(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void Flush()
        {
            var queue = destroyQueue;
            destroyQueue = new List<Object>();
            foreach (var o in queue) DestroyNow(o);
            if (sceneToLoad != null)
            {
                var name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (o is GameObject g && g)
            {
                g.transform.SetParent(null);
                roots.Remove(g);
                foreach (var t in Tree(g, false))
                {
                    t.destroyed = true;
                    t.components.ForEach(x => x.destroyed = true);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            Resume(new Routine { owner = owner, enumerator = e });
            return new Coroutine();
        }

        static void Resume(Routine r)
        {
            bool more = false;
            Guard(() => more = r.enumerator.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.time = r.enumerator.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.frame = r.enumerator.Current is WaitForSeconds ? 0 : frame + 1;
            r.order = ++scheduled;
            if (!routines.Contains(r)) routines.Add(r);
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator enumerator;
            public float time;
            public int frame;
            public long order;
        }

        internal static List<Collider> Colliders() => SceneObjects().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();

        static void PhysicsStep()
        {
            // Bodies just move by velocity times step. There is no gravity, drag, force or
            // collision response, all of which Unity's physics applies.
            foreach (var body in SceneObjects().SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                body.transform.position += body.velocity * step;
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // A trigger meets a collider when either has a body, and never one of its own body.
                    if ((a.isTrigger || b.isTrigger) && (ra || rb) && ra != rb && a.Overlaps(b))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var pair in now.Where(p => !overlaps.Contains(p)).ToList()) Trigger("OnTriggerEnter", pair.Item1, pair.Item2);
            foreach (var pair in overlaps.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList()) Trigger("OnTriggerExit", pair.Item1, pair.Item2);
            overlaps = now;
        }

        static void Trigger(string message, Collider a, Collider b)
        {
            foreach (var (target, other) in new[] { (a.gameObject, b), (b.gameObject, a), (a.attachedRigidbody?.gameObject, b), (b.attachedRigidbody?.gameObject, a) }.Distinct())
                if (target)
                    foreach (var m in target.GetComponents<MonoBehaviour>()) Send(m, message, other);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Integer settings kept as KEY=VALUE lines in one plain file, so that they last from run to run.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
        }

        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Every SetInt rewrites the whole file, while Unity's PlayerPrefs writes to disk on
            // Save or when the application quits.
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>The art is not shipped: each path loads one blank placeholder object, outside the scene.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            // Unity returns null when no asset exists at the path. This stub makes a blank object
            // for any path and returns that same object on later loads.
            if (!loaded.TryGetValue(path, out var go)) loaded[path] = go = Engine.Prefab(new GameObject(path.Split('/').Last()));
            return go;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Does nothing here, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
