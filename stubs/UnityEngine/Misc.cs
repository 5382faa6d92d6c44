// Stand-in for the rest of UnityEngine the game calls: PlayerPrefs, Debug, device and platform values,
// camera, audio, particles, colliders, WWW (no network) and AssetBundle (none loaded).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string m_Loaded;
        static readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        // One "key<TAB>value" line per key; tab, newline and backslash are escaped.
        static Dictionary<string, string> Values()
        {
            string path = FilePath;
            if (m_Loaded == path) return m_Values;
            m_Values.Clear();
            m_Loaded = path;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        m_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                }
            }
            return m_Values;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    sb.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every Set writes the whole file through Save, while Unity holds changes until Save or
        /// quit.
        /// </summary>
        static void Put(string key, string value)
        {
            Values()[key] = value;
            Save();
        }

        static string Get(string key)
        {
            string v;
            return Values().TryGetValue(key, out v) ? v : null;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static void SetInt(string key, int value) { Put(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Put(key, value ?? ""); }

        public static void Save()
        {
            string path = FilePath;
            Dictionary<string, string> values = Values();
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in values)
            {
                sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        static string m_PersistentDataPath;
        public static bool runInBackground;
        public static string persistentDataPath
        {
            get { return m_PersistentDataPath ?? (m_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn")); }
        }
        /// <summary>
        /// Only logs the address; Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        // The player ends after the frame in which Quit is called.
        public static void Quit() { Engine.m_Quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 960 by 640 size, unlike Unity, which reports the current screen or window size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-" + Environment.MachineName; } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, where Unity vibrates a handheld device.
        /// </summary>
        public static void Vibrate() { }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public static class LayerMask
    {
        static readonly List<string> m_Names = new List<string>();
        /// <summary>
        /// Names get layers 8, 9, and so on in order of first call, with repeats keeping theirs;
        /// Unity returns -1 for a name the project does not define.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!m_Names.Contains(layerName)) m_Names.Add(layerName);
            return 8 + m_Names.IndexOf(layerName);
        }
    }

    public static class Physics
    {
        public static void IgnoreLayerCollision(int layer1, int layer2) { }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void DisableKeyword(string keyword) { }
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public sealed class Camera : Behaviour
    {
        [SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);
        [SerializeField] float m_Aspect = (float)Screen.width / Screen.height;
        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
        public float aspect { get { return m_Aspect; } set { m_Aspect = value; } }
    }

    public sealed class AudioListener : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, panLevel = 1f;
        public bool playOnAwake = true, loop;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { }
    }

    public sealed class ParticleSystem : Component
    {
        const float Duration = 1f;
        public bool loop;
        float m_Start = -1f;
        /// <summary>
        /// A non-looping system counts as playing for one second of Time.time after Play; Unity
        /// goes by its configured duration and live particles.
        /// </summary>
        public bool isPlaying { get { return m_Start >= 0 && (loop || Time.time - m_Start < Duration); } }
        public void Play() { m_Start = Time.time; }
        public void Stop() { m_Start = -1f; }
        public void Clear() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public sealed class AssetBundle : Object
    {
        public bool Contains(string name) { return false; }
        public Object Load(string name, Type type) { return null; }
        public Object[] LoadAll() { return new Object[0]; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // No network here: every request ends at once with an error.
    public sealed class WWW
    {
        public WWW(string url) { this.url = url; }
        public readonly string url;
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return "Could not resolve host: no network in the stand-in"; } }
        public string text { get { return ""; } }
        public AssetBundle assetBundle { get { return null; } }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public static string EscapeURL(string s) { return System.Uri.EscapeDataString(s); }
    }
}
