// Stand-in for the Unity engine's player loop and scene host: no rendering, no physics, no real
// clock. The start registers scenes by name and feeds frames, time and the back key; what a player
// would see or hear is printed, one line for each change.
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal const double frameTime = 0.02;
        static readonly Dictionary<string, Action> scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Coroutine> coroutines = new();
        internal static string pending;
        internal static bool backDown;
        static bool building;
        static int frame;

        public static string scene { get; private set; }
        public static bool quit { get; internal set; }
        internal static double time => frame * frameTime;

        /// <summary>Forgets every object, scene and setting read, as a new run of the program.</summary>
        public static void Reset()
        {
            scenes.Clear();
            objects.Clear();
            coroutines.Clear();
            pending = scene = null;
            backDown = quit = false;
            frame = 0;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            PlayerPrefs.Unload();
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object not kept, builds the scene, then sends Awake and Start.</summary>
        public static void LoadScene(string name)
        {
            objects.RemoveAll(o => !o.kept);
            coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject));
            int first = objects.Count;
            building = true;
            scenes[name]();
            building = false;
            scene = name;
            var made = objects.Skip(first).ToList();
            Say($"scene {name}, buttons: " + string.Join(" ",
                made.Where(o => o.activeInHierarchy && o.GetComponent<Button>() != null).Select(o => o.name)));
            var scripts = made.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            Send(scripts, "Awake");
            Send(scripts, "Start");
        }

        /// <summary>One frame: FixedUpdate, Update, the coroutines that are due, then a scene load asked for.</summary>
        public static void Frame()
        {
            frame++;
            var scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled).ToList();
            Send(scripts, "FixedUpdate");
            Send(scripts, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && time >= c.wake - 1e-6) c.Step();
            coroutines.RemoveAll(c => c.done);
            backDown = false;
            if (pending != null)
            {
                var name = pending;
                pending = null;
                LoadScene(name);
            }
        }

        public static void PressBack()
        {
            backDown = true;
            Frame();
        }

        public static void Wait(double seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0 && !quit; i--) Frame();
        }

        internal static void Say(string line)
        {
            if (!building) Console.WriteLine(line);
        }

        static void Send(List<MonoBehaviour> scripts, string message)
        {
            foreach (var s in scripts)
                s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    Type.EmptyTypes)?.Invoke(s, null);
        }
    }
}
