// Stand-in for the Unity host's player loop: frames, keys, 2D contacts and scene loads. These few
// calls are all that the start (example/) and the tests use to drive the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        /// <summary>Builds the scene of the given name; called by the end-of-frame load.</summary>
        public static Action<string> SceneLoader;
        public static string ActiveScene { get; private set; }
        public static bool QuitCalled { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static string loading;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), awaking = new List<MonoBehaviour>();
        static readonly List<Pair> contacts = new List<Pair>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static double now;
        static int frame;

        sealed class Pair
        {
            public GameObject a, b;
            public bool trigger, touching, live;
        }

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            destroying.Clear();
            keys.Clear();
            keysDown.Clear();
            behaviours.Clear();
            contacts.Clear();
            loading = ActiveScene = null;
            QuitCalled = false;
            now = frame = 0;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (!down) keys.Remove(key);
            else if (keys.Add(key)) keysDown.Add(key);
        }

        /// <summary>Starts or ends a contact between two objects, as trigger or as collision.</summary>
        public static void Touch(GameObject a, GameObject b, bool trigger, bool touching)
        {
            var pair = contacts.Find(p => p.a == a && p.b == b && p.trigger == trigger);
            if (pair != null) pair.touching = touching;
            else if (touching) contacts.Add(new Pair { a = a, b = b, trigger = trigger, touching = true });
        }

        /// <summary>
        /// One frame: Start for new behaviours, contact messages, Update, coroutines, then the
        /// end of the frame (scene load, destroys).
        /// </summary>
        public static void Frame(float deltaTime)
        {
            // Contact messages go out once per frame here, between Start and Update, and only for
            // pairs set with Touch. Unity sends them from its fixed-step physics pass, based on
            // collider geometry.
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (var b in behaviours.ToList()) if (Live(b)) Begin(b);
            Contacts();
            foreach (var b in behaviours.ToList())
            {
                if (!Live(b)) continue;
                Begin(b);
                Call(b, "Update");
            }
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (!c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (frame > c.frame && now + 1e-4 >= c.wakeAt) Step(c);
            }
            keysDown.Clear();
            if (loading != null) Load();
            foreach (var target in destroying.ToList()) foreach (var o in objects.Where(o => Within(o, x => x == target)).ToList()) Remove(o);
            destroying.Clear();
        }

        internal static Coroutine Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return c;
            }
            c.frame = frame;
            // Only WaitForSeconds delays the next step. Any other yielded value, a nested
            // Coroutine included, resumes next frame, whereas Unity waits for a yielded Coroutine
            // to finish.
            c.wakeAt = now + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            if (!coroutines.Contains(c)) coroutines.Add(c);
            return c;
        }

        internal static void Added(Component component)
        {
            if (component is not MonoBehaviour b) return;
            behaviours.Add(b);
            if (building) awaking.Add(b);
            else Call(b, "Awake");
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Begin(MonoBehaviour b)
        {
            if (b.started) return;
            b.started = true;
            Call(b, "Start");
        }

        static bool Within(GameObject o, Func<GameObject, bool> test) =>
            test(o) || o.transform.parent != null && Within(o.transform.parent.gameObject, test);

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            behaviours.RemoveAll(b => b.gameObject == o);
            coroutines.RemoveAll(c => c.owner.gameObject == o);
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
        static void Load()
        {
            foreach (var o in objects.Where(o => !Within(o, x => x.kept)).ToList()) Remove(o);
            ActiveScene = loading;
            loading = null;
            building = true;
            SceneLoader(ActiveScene);
            building = false;
            foreach (var b in awaking) Call(b, "Awake");
            awaking.Clear();
        }

        static void Contacts()
        {
            foreach (var pair in contacts.ToList())
            {
                bool live = pair.touching && Takes(pair.a) && Takes(pair.b);
                string phase = live ? (pair.live ? "Stay" : "Enter") : pair.live ? "Exit" : null;
                pair.live = live;
                if (!live && (!pair.touching || pair.a.destroyed || pair.b.destroyed)) contacts.Remove(pair);
                if (phase == null) continue;
                Message(pair.a, pair.b, pair.trigger, phase);
                Message(pair.b, pair.a, pair.trigger, phase);
            }
        }

        static bool Takes(GameObject o) => o.activeInHierarchy && o.GetComponent<Collider2D>()?.enabled == true;

        /// <summary>Disabled behaviours get contact messages too; inactive objects get none.</summary>
        static void Message(GameObject to, GameObject from, bool trigger, string phase)
        {
            if (!to.activeInHierarchy) return;
            object other = trigger ? from.GetComponent<Collider2D>() : new Collision2D(from.transform);
            foreach (var b in to.GetComponents<MonoBehaviour>()) Call(b, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", other);
        }

        /// <summary>Calls a message method if the script has one; like Unity, an exception is logged and the frame goes on.</summary>
        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
