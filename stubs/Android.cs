// Stand-in for Unity's bridge to Android's Java classes. An object records the calls made on it
// and hands itself back, as an intent's builder calls do; the current activity prints the intent
// that startActivity is given.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly List<string> calls = new();

        public AndroidJavaObject(string className) => this.className = className;

        public T Call<T>(string method, params object[] args)
        {
            calls.Add($"{method}({string.Join(", ", args)})");
            return (T)(object)this;
        }

        public void Call(string method, params object[] args)
        {
            if (className == "currentActivity" && method == "startActivity") Engine.Say("started activity: " + args[0]);
            else Call<object>(method, args);
        }

        public override string ToString() => className + " " + string.Join(" ", calls);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>A constant gives its name with its class; an object field gives an object of that name.</summary>
        public T GetStatic<T>(string field) =>
            typeof(T) == typeof(string) ? (T)(object)(className + "." + field) : (T)(object)new AndroidJavaObject(field);
    }
}
