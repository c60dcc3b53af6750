// Stand-in for Unity's Application, SceneManager, Input, Screen and PlayerPrefs. PlayerPrefs keeps
// its values in a plain text file in the working folder, so settings survive a restart.
namespace UnityEngine
{
    public static class Application
    {
        public static void LoadLevel(string name) => Engine.pending = name;

        public static void Quit()
        {
            Engine.Say("quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Engine.Say("opened " + url);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True in the one frame after the back key is pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Engine.backDown;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> stored => values ??= !File.Exists(file) ? new()
            : File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        public static bool HasKey(string key) => stored.ContainsKey(key);
        public static int GetInt(string key) => stored.GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            stored[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            values = new();
            File.Delete(file);
        }

        /// <summary>The next read comes from the file again, as at a new start.</summary>
        internal static void Unload() => values = null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Application.LoadLevel(name);
    }
}
