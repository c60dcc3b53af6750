// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, MonoBehaviour
// and coroutines, run on the simulated frames of Engine.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Keeps the object, and what it holds, through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        readonly GameObject parent;
        readonly List<Component> components = new();
        internal bool keep;
        bool active = true;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        internal bool kept => keep || parent?.kept == true;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && parent?.activeInHierarchy != false;

        public void SetActive(bool value)
        {
            if (active != value) Engine.Say((value ? "shown " : "hidden ") + name);
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public IEnumerable<T> GetComponents<T>() where T : Component => components.OfType<T>();

        /// <summary>The first shown object of that name, or null.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public record struct Vector3(float x, float y, float z);

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine to its first yield; the rest runs on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Step();
            if (!c.done) Engine.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wake;
        internal bool done;

        internal void Step()
        {
            if (!routine.MoveNext()) done = true;
            else wake = Engine.time + (routine.Current is WaitForSeconds w ? w.seconds : 0.02);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
