// Stand-in for the Unity engine: the host's side of it. A host registers scene builders, makes
// prefabs, passes in touches, taps and keys, steps frames and reads what the GUI drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public float rate;
            public int frame;
        }

        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> unawake = new List<Component>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string nextLevel;
        static double fixedTime;
        static int frame;

        /// <summary>What the GUI drew in the last frame: buttons, labels, textures and shown GUITexts.</summary>
        public static readonly List<string> drawn = new List<string>();
        public static bool quit;

        public static IEnumerable<GameObject> Objects => objects.Where(o => o.live);

        /// <summary>A fresh engine with no scenes, PlayerPrefs read from prefsFile and a seeded Random.</summary>
        public static void Reset(string prefsFile, int seed)
        {
            scenes.Clear();
            objects.Clear();
            unawake.Clear();
            doomed.Clear();
            timers.Clear();
            contacts.Clear();
            drawn.Clear();
            nextLevel = null;
            Time.now = Time.levelLoad = fixedTime = 0;
            Time.timeScale = 1;
            Input.finger = null;
            Input.key = null;
            GUI.tap = null;
            quit = false;
            AudioListener.volume = 1;
            PlayerPrefs.Load(prefsFile);
            Random.seed = seed;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>A template: not in the scene, never updated or hit, only cloned.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void Touch(float x, float y)
        {
            var point = new Vector2(x, y);
            if (Input.finger is Vector2 old)
                Input.fingerMove += point - old;
            Input.finger = point;
        }

        public static void Release() => Input.finger = null;

        public static void Tap(float x, float y) => GUI.tap = new Vector2(x, y);

        public static void Key(KeyCode key) => Input.key = key;

        /// <summary>Loads a scene at once: every object but those kept goes, and the scene's builder runs.</summary>
        public static void Load(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Error($"Level '{name}' is not registered");
                return;
            }
            foreach (var o in objects.Where(o => !o.kept).ToList())
                Remove(o);
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            Time.levelLoad = Time.now;
            scenes[index].build();
            Wake();
        }

        public static void Frame(float seconds = 1 / 60f)
        {
            frame++;
            float scaled = seconds * Time.timeScale;
            Time.now += scaled;
            fixedTime += scaled;
            Wake();
            Time.inFixedStep = true;
            for (; fixedTime >= FixedStep - 1e-6; fixedTime -= FixedStep)
            {
                Each("Start");
                Each("FixedUpdate");
                Physics();
            }
            Time.inFixedStep = false;
            Time.frameDelta = scaled;
            Each("Start");
            Each("Update");
            foreach (var t in timers.ToList())
                if (t.frame != frame && Time.now >= t.due)
                    Resume(t);
            drawn.Clear();
            Each("OnGUI");
            drawn.AddRange(Objects.Select(o => o.guiText).Where(g => g != null && g.enabled).Select(g => $"text \"{g.text}\""));
            foreach (var o in doomed.ToList())
                Remove(o);
            doomed.Clear();
            if (nextLevel != null)
            {
                string name = nextLevel;
                nextLevel = null;
                Load(name);
            }
            Input.fingerMove = new Vector2();
            Input.key = null;
            GUI.tap = null;
        }

        /// <summary>Awake, then Main, for scripts that came into the scene.</summary>
        internal static void Wake()
        {
            while (unawake.Count > 0)
            {
                var waking = unawake.ToList();
                unawake.Clear();
                foreach (var c in waking.Where(c => c.gameObject.inScene))
                {
                    Call(c, "Awake");
                    Call(c, "Main");
                }
            }
        }

        /// <summary>Calls a frame method on the enabled scripts of live objects; Start only once, before the first.</summary>
        static void Each(string method)
        {
            foreach (var s in Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList())
            {
                if (!s.gameObject.live || s.started != (method != "Start"))
                    continue;
                s.started = true;
                Call(s, method);
            }
        }

        static void Physics()
        {
            foreach (var o in Objects.ToList())
                if (o.rigidbody != null)
                    o.transform.position += o.rigidbody.velocity * FixedStep;
            var colliders = Objects.Select(o => o.collider).Where(c => c != null && c.enabled).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
                        continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b)) || !a.gameObject.live || !b.gameObject.live)
                        continue;
                    // Any two overlapping enabled spheres trigger here, with no isTrigger flag or
                    // Rigidbody needed as in Unity, and there is no OnTriggerStay or
                    // OnTriggerExit.
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            contacts = touching;
        }

        static void Remove(GameObject o)
        {
            o.Disable();
            o.inScene = false;
            objects.Remove(o);
            timers.RemoveAll(t => t.owner.gameObject == o);
            contacts.RemoveWhere(p => p.Item1.gameObject == o || p.Item2.gameObject == o);
        }

        /// <summary>Runs a due invoke, or a coroutine up to its next yield.</summary>
        internal static void Resume(Timer t)
        {
            t.frame = frame;
            if (t.routine == null)
            {
                if (t.rate > 0)
                    t.due += t.rate;
                else
                    timers.Remove(t);
                Call(t.owner, t.method);
                return;
            }
            bool more;
            try
            {
                more = t.routine.MoveNext();
            }
            catch (Exception e)
            {
                Error($"{t.owner.GetType().Name} coroutine: {e}");
                more = false;
            }
            if (!more)
                timers.Remove(t);
            else
                t.due = t.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        /// <summary>Calls the named method if the script has one, with the value where it takes one;
        /// a method that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(Component c, string name, object value = null)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null)
                return false;
            try
            {
                if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
                    ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Error($"{c.GetType().Name}.{name}: {(e as TargetInvocationException)?.InnerException ?? e}");
            }
            return true;
        }

        /// <summary>Printed to the error stream; the frame goes on, as in Unity.</summary>
        internal static void Error(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
