// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, MonoBehaviour
// and coroutines, run on the simulated frames of Engine.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Keeps the object, and what it holds, through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        /// <summary>Removes the object, and what it holds, from the scene.</summary>
        public static void Destroy(Object target) => Engine.objects.RemoveAll(o => o.Within((GameObject)target));

        /// <summary>As in Unity, a destroyed object, or one of a run that has ended, equals null.</summary>
        public static bool operator ==(Object a, Object b) => a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        static bool Alive(Object o) => o is GameObject g ? Engine.objects.Contains(g) : o is Component c && Alive(c.gameObject);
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
        internal bool Within(GameObject root) => ReferenceEquals(this, root) || parent?.Within(root) == true;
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
        /// <summary>A disabled script gets no FixedUpdate or Update; its coroutines run on.</summary>
        public bool enabled = true;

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
            else wake = Engine.time + (routine.Current is WaitForSeconds w ? w.seconds : Engine.frameTime);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
