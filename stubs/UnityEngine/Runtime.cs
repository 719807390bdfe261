// Stand-in for Unity's runtime services: Time, PlayerPrefs (kept in a text file), Application, Debug, Resources, WWW.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>Keeps every key in playerprefs.txt in the working folder, one "key\ttype\tvalue" a line.</summary>
    public static class PlayerPrefs
    {
        public const string FileName = "playerprefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FileName))
                    foreach (string line in File.ReadAllLines(FileName))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3) values[p[0]] = p[1] + "\t" + p[2];
                    }
                return values;
            }
        }

        static string Get(string key, string type)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith(type + "\t") ? v.Substring(type.Length + 1) : null;
        }

        static void Set(string key, string type, string value)
        {
            // Tabs and newlines in a value become spaces here, whereas Unity stores strings
            // unchanged.
            Values[key] = type + "\t" + value.Replace('\t', ' ').Replace('\n', ' ');
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
            // Every set rewrites the whole file at once, whereas Unity writes prefs to disk only
            // on PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(FileName, lines);
        }

        public static int GetInt(string key) { string v = Get(key, "int"); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { string v = Get(key, "float"); return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return Get(key, "string") ?? ""; }
        public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "string", value); }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            if (File.Exists(FileName)) File.Delete(FileName);
        }

        /// <summary>Every saved key with its value, sorted by key.</summary>
        public static SortedDictionary<string, string> All()
        {
            var all = new SortedDictionary<string, string>();
            foreach (KeyValuePair<string, string> kv in Values) all[kv.Key] = kv.Value.Substring(kv.Value.IndexOf('\t') + 1);
            return all;
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Only prints the address; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("open url: " + url); }
        public static void Quit() { Engine.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log: " + message); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadAsset(path); }
    }

    /// <summary>There is no network here: every request finishes at once with an error.</summary>
    public class WWW
    {
        public string url;
        public WWW(string url) { this.url = url; }
        public bool isDone { get { return true; } }
        public string error { get { return "Cannot resolve destination host"; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoadAsync(sceneName); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly System.Collections.Generic.List<UnityAction<T0>> listeners = new System.Collections.Generic.List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg); }
    }
}

namespace UnityEngine.AI
{
}
