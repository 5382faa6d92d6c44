// Stand-in for UnityEngine.Resources: text assets, audio clips and placeholder prefabs read from Resources.Root.
// Placeholder prefab <Root>/<path>.prefab, a text file; '#' starts a comment line:
//   first line:        the root's component types, e.g. "LoginWnd" or "UILabel, TweenAlpha"
//   FIELD: [N] [prefab] [Type…]  the object the public field FIELD holds carries those components; a list/array
//                      field gets N entries; 'prefab': that object is a prefab of its own (for cloning), not a child;
//                      'none': the field stays null (the code sets it at run time)
//   FIELD.member = v   sets member on a component of that object ('@' = the root, '@FIELD' = the object FIELD holds;
//                      a Vector3 member takes "x y z")
//   FIELD.Type:member = v  the same on the component of type Type
//   FIELD.active = false   that object starts inactive (the code shows it)
//   NAME: [Type…]      NAME is no field of its object: a child named NAME of the root (or of the object a path a.b
//                      before it names) carries those components, e.g. a button the editor wires; setters and '@' find it by name
// FIELD is a field name or a path a.b (list entries share the list's path; in setters a number picks an entry).
// Every other null public GameObject/Component field of a project component gets a blank child named after it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Loads assets from one folder on disk the way Unity's Resources.Load is called, caching each
    /// by requested type and path: prefab text files are parsed into specs and built into
    /// GameObjects, audio files become empty clips, and other files become text assets.
    /// </summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Always 0 here, unlike Unity, where a clip reports its real duration in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public static class Resources
    {
        static string m_Root;
        static readonly Dictionary<string, Object> m_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> m_Types = new Dictionary<string, Type>();
        static readonly string[] m_Audio = { ".audio", ".wav", ".ogg", ".mp3" };
        const int MaxDepth = 6;

        public static string Root
        {
            // Unlike Unity, which bundles every Resources folder into the build, this looks for
            // one fixed folder by walking up from the working directory, then from the application
            // base, and keeps the first found; Load gives null if none exists.
            get { return m_Root ?? (m_Root = FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory)); }
        }

        static string FindRoot(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "002_TELRELIN", "Resources");
                if (Directory.Exists(p)) return p;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Root == null || string.IsNullOrEmpty(path)) return null;
            string key = systemTypeInstance.Name + ":" + path;
            Object o;
            if (m_Cache.TryGetValue(key, out o) && o != null) return o;
            string file = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(file), stem = Path.GetFileName(file);
            if (!Directory.Exists(dir)) return null;
            o = null;
            foreach (string f in Directory.GetFiles(dir, stem + ".*"))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(f) != stem || ext == ".meta") continue;
                bool audio = Array.IndexOf(m_Audio, ext) >= 0;
                // Any file that is not a prefab, audio or .meta file loads as a TextAsset here,
                // whereas Unity imports only certain text extensions as TextAsset.
                if (ext == ".prefab" && systemTypeInstance.IsAssignableFrom(typeof(GameObject))) o = BuildPrefab(stem, File.ReadAllLines(f));
                else if (audio && systemTypeInstance.IsAssignableFrom(typeof(AudioClip))) o = new AudioClip { name = stem };
                else if (ext != ".prefab" && !audio && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                    o = new TextAsset { name = stem, text = File.ReadAllText(f) };
                if (o != null) break;
            }
            if (o != null) m_Cache[key] = o;
            return o;
        }

        /// <summary>
        /// Does nothing here and returns no operation, unlike Unity, which frees unreferenced
        /// assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        // ---- placeholder prefabs ----
        sealed class Spec
        {
            public int m_Count;
            public bool m_Prefab, m_None;
            public readonly List<Type> m_Types = new List<Type>();
        }

        /// <summary>
        /// Unity would return the serialized prefab; here a GameObject is assembled from the
        /// placeholder text, with Engine.m_BuildingAsset set so every object built counts as an
        /// asset (activeInHierarchy false), and the flag is restored even if building throws.
        /// </summary>
        static GameObject BuildPrefab(string name, string[] lines)
        {
            Dictionary<string, Spec> specs = new Dictionary<string, Spec>();
            List<string> rootTypes = null, setters = new List<string>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (rootTypes == null)
                {
                    rootTypes = new List<string>(line.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    continue;
                }
                if (line.Contains("="))
                {
                    setters.Add(line);
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    Debug.LogError("Placeholder " + name + ": bad line '" + line + "'");
                    continue;
                }
                Spec s = new Spec();
                foreach (string tok in line.Substring(colon + 1).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int n;
                    Type t;
                    if (int.TryParse(tok, out n)) s.m_Count = n;
                    else if (tok == "prefab") s.m_Prefab = true;
                    else if (tok == "none") s.m_None = true;
                    else if ((t = FindType(tok)) != null) s.m_Types.Add(t);
                }
                specs[line.Substring(0, colon).Trim()] = s;
            }
            bool was = Engine.m_BuildingAsset;
            Engine.m_BuildingAsset = true;
            try
            {
                GameObject root = new GameObject(name);
                foreach (string tn in rootTypes ?? new List<string>())
                {
                    Type t = FindType(tn);
                    if (t != null && root.GetComponent(t) == null) root.AddComponent(t);
                }
                HashSet<Type> chain = new HashSet<Type>();
                foreach (Component c in root.m_Components)
                {
                    chain.Add(c.GetType());
                }
                Fill(root, "", specs, chain, 0);
                foreach (KeyValuePair<string, Spec> kv in specs)
                {
                    int dot = kv.Key.LastIndexOf('.');
                    string seg = kv.Key.Substring(dot + 1);
                    GameObject parent = Resolve(root, dot < 0 ? "" : kv.Key.Substring(0, dot));
                    Component owner;
                    if (parent != null && FieldOf(parent, seg, out owner) == null)
                    {
                        Child(parent, seg, typeof(GameObject), kv.Value, kv.Key, specs, new HashSet<Type>(), 0);
                    }
                }
                foreach (string line in setters)
                {
                    Set(root, line);
                }
                return root;
            }
            finally
            {
                Engine.m_BuildingAsset = was;
            }
        }

        static Type FindType(string name)
        {
            Type t;
            if (m_Types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type x in types)
                {
                    if (x != null && (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x))
                    {
                        t = x;
                        break;
                    }
                }
                if (t != null) break;
            }
            if (t == null) Debug.LogError("Placeholder: no component type " + name);
            else m_Types[name] = t;
            return t;
        }

        static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "NGUI"; }
        static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

        static void Fill(GameObject go, string prefix, Dictionary<string, Spec> specs, HashSet<Type> chain, int depth)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (IsStub(c.GetType())) continue;
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || IsStub(f.DeclaringType)) continue;
                    string key = prefix + f.Name;
                    Spec spec;
                    specs.TryGetValue(key, out spec);
                    if (spec != null && spec.m_None) continue;
                    Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType()
                        : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                    if (IsRef(ft))
                    {
                        // Unlike Unity, where an unassigned reference stays null, a null public
                        // reference field of a project component gets a new blank child object
                        // here.
                        if (f.GetValue(c) as Object == null) f.SetValue(c, Child(go, f.Name, ft, spec, key, specs, chain, depth));
                    }
                    else if (et != null)
                    {
                        int n = spec == null ? 0 : spec.m_Count;
                        IList list = f.GetValue(c) as IList;
                        if (list != null && (ft.IsArray ? list.Count >= n : list.Count > 0)) continue;
                        if (list == null || ft.IsArray)
                        {
                            list = ft.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(ft);
                            f.SetValue(c, list);
                        }
                        for (int i = 0; i < n; i++)
                        {
                            object v = IsRef(et) ? Child(go, f.Name + i, et, spec, key, specs, chain, depth)
                                : et == typeof(string) ? "" : et.IsValueType ? Activator.CreateInstance(et) : null;
                            if (ft.IsArray) list[i] = v;
                            else list.Add(v);
                        }
                    }
                }
            }
        }

        static object Child(GameObject parent, string name, Type ft, Spec spec, string key, Dictionary<string, Spec> specs, HashSet<Type> chain, int depth)
        {
            bool comp = ft != typeof(GameObject) && ft != typeof(Transform);
            if (depth >= MaxDepth || comp && (ft.IsAbstract || !IsStub(ft) && chain.Contains(ft) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour))) return null;
            GameObject go = new GameObject(name);
            if (spec == null || !spec.m_Prefab) go.transform.SetParent(parent.transform);
            if (comp) go.AddComponent(ft);
            if (spec != null)
            {
                foreach (Type t in spec.m_Types)
                {
                    if (go.GetComponent(t) == null) go.AddComponent(t);
                }
            }
            HashSet<Type> sub = new HashSet<Type>(chain);
            foreach (Component c in go.m_Components)
            {
                sub.Add(c.GetType());
            }
            Fill(go, key + ".", specs, sub, depth + 1);
            return ft == typeof(GameObject) ? go : ft == typeof(Transform) ? (object)go.transform : go.GetComponent(ft);
        }

        static void Set(GameObject root, string line)
        {
            int eq = line.IndexOf('=');
            string lhs = line.Substring(0, eq).Trim(), val = line.Substring(eq + 1).Trim();
            int dot = lhs.LastIndexOf('.');
            string member = lhs.Substring(dot + 1), only = null;
            int colon = member.IndexOf(':');
            if (colon >= 0)
            {
                only = member.Substring(0, colon);
                member = member.Substring(colon + 1);
            }
            GameObject go = Resolve(root, dot < 0 ? "" : lhs.Substring(0, dot));
            if (go == null)
            {
                Debug.LogError("Placeholder " + root.name + ": no object for '" + line + "'");
                return;
            }
            if (member == "active" && only == null)
            {
                go.SetActive(bool.Parse(val));
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (only != null && c.GetType().Name != only) continue;
                const BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo f = c.GetType().GetField(member, bf);
                PropertyInfo p = f == null ? c.GetType().GetProperty(member, bf) : null;
                Type mt = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
                if (mt == null) continue;
                object v;
                if (val.StartsWith("@"))
                {
                    GameObject r = Resolve(root, val.Substring(1));
                    v = r == null ? null : mt == typeof(GameObject) ? r : mt == typeof(Transform) ? (object)r.transform : r.GetComponent(mt);
                }
                else if (mt == typeof(Vector3))
                {
                    float[] xyz = Array.ConvertAll(val.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), x => float.Parse(x, CultureInfo.InvariantCulture));
                    v = new Vector3(xyz[0], xyz[1], xyz[2]);
                }
                else v = mt.IsEnum ? Enum.Parse(mt, val, true) : Convert.ChangeType(val, mt, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, v);
                else p.SetValue(c, v);
                return;
            }
            Debug.LogError("Placeholder " + root.name + ": no member for '" + line + "'");
        }

        static GameObject Resolve(GameObject root, string path)
        {
            object cur = root;
            foreach (string seg in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i;
                if (cur is IList && int.TryParse(seg, out i))
                {
                    cur = ((IList)cur)[i];
                    continue;
                }
                GameObject go = cur is Component ? ((Component)cur).m_GameObject : cur as GameObject;
                if (go == null) return null;
                Component owner;
                FieldInfo f = FieldOf(go, seg, out owner);
                Transform t = f == null ? go.transform.m_Children.Find(x => x.name == seg) : null;
                cur = f != null ? f.GetValue(owner) : t != null ? t.m_GameObject : null;
            }
            return cur is Component ? ((Component)cur).m_GameObject : cur as GameObject;
        }

        static FieldInfo FieldOf(GameObject go, string name, out Component owner)
        {
            foreach (Component c in go.m_Components)
            {
                FieldInfo f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    owner = c;
                    return f;
                }
            }
            owner = null;
            return null;
        }
    }
}
