// Stand-in for Unity's player loop: the frame loop, coroutines, messages, destruction, cloning and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int FramesPerSecond = 30;
        public const float Step = 1f / FramesPerSecond;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> s_Methods = new Dictionary<string, MethodInfo[]>();
        internal static bool s_BuildingAsset;
        internal static int s_Frame;
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }

        public static void Frame()
        {
            s_Frame++;
            MonoBehaviour[] bs = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in bs) if (b.m_Started && Runs(b)) Call(b, "FixedUpdate", null, false);
            Resume(2);
            foreach (MonoBehaviour b in bs)
                if (!b.m_Started && Runs(b))
                {
                    b.m_Started = true;
                    IEnumerator e = Call(b, "Start", null, false) as IEnumerator;
                    if (e != null) StartCoroutine(b, e, null);
                }
            foreach (MonoBehaviour b in bs) if (b.m_Started && Runs(b)) Call(b, "Update", null, false);
            Resume(0);
            foreach (MonoBehaviour b in bs) if (b.m_Started && Runs(b)) Call(b, "LateUpdate", null, false);
            Resume(1);
            foreach (KeyValuePair<Object, float> d in s_Doomed.ToArray())
                if (d.Value <= Time.s_Time) { s_Doomed.Remove(d); DestroyNow(d.Key); }
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Doomed.Clear();
            Resources.s_Cache.Clear();
            s_Frame = 0;
        }

        static bool Runs(MonoBehaviour b) { return !b.m_Destroyed && b.enabled && b.m_GameObject.activeInHierarchy; }

        internal static void Register(GameObject go) { if (!go.m_Asset) s_Objects.Add(go); }

        // ---- messages ----
        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] ms;
            if (s_Methods.TryGetValue(key, out ms)) return ms;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Inst | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
            return s_Methods[key] = list.ToArray();
        }

        internal static bool HasMethod(GameObject go, string name)
        {
            foreach (Component c in go.m_Components) if (c is MonoBehaviour && Methods(c.GetType(), name).Length > 0) return true;
            return false;
        }

        // Calls the method `name` (0 or 1 parameter, private too) on c; the argument is dropped for 0 parameters.
        internal static object Call(Component c, string name, object arg, bool report)
        {
            MethodInfo pick = null;
            foreach (MethodInfo m in Methods(c.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; break; }
                if (ps.Length == 0 && pick == null) pick = m;
            }
            if (pick == null)
            {
                if (report) Debug.LogError("Method " + name + " not found on " + c.GetType().Name);
                return null;
            }
            try { return pick.Invoke(c, pick.GetParameters().Length == 0 ? null : new object[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return null; }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            if (go == null || !go.activeInHierarchy || string.IsNullOrEmpty(name)) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_Destroyed) continue;
                IEnumerator e = Call(b, name, arg, false) as IEnumerator;
                if (e != null) StartCoroutine(b, e, null);
            }
        }

        // ---- components and activity ----
        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (go.activeInHierarchy) Awake(c as MonoBehaviour);
            return c;
        }

        static void Awake(MonoBehaviour b)
        {
            if (b == null || b.m_Awake || b.m_Destroyed) return;
            b.m_Awake = true;
            s_Behaviours.Add(b);
            Call(b, "Awake", null, false);
        }

        static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) Awake(c as MonoBehaviour);
            foreach (Transform t in go.transform.m_Children.ToArray()) AwakeTree(t.m_GameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) AwakeTree(go);
            if (was && !now)
                foreach (Coroutine co in s_Coroutines.ToArray())
                    if (!co.m_Owner.m_GameObject.activeInHierarchy) Kill(co);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Name = name, m_Routine = routine };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)owner && (name == null || co.m_Name == name) && (routine == null || co.m_Routine == routine)) Kill(co);
        }

        static void Kill(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }

        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    Kill(co);
                    foreach (Coroutine w in s_Coroutines.ToArray()) if (w.m_Wait == co && !w.m_Done && !w.m_Owner.m_Destroyed && w.m_Owner.m_GameObject.activeInHierarchy) Advance(w);
                    return;
                }
                IEnumerator e = co.m_Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogError(ex.ToString()); Kill(co); return; }
                if (co.m_Done) return;
                if (!more) { co.m_Stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
                co.m_Wait = y;
                co.m_Frame = s_Frame;
                if (y is WaitForSeconds) co.m_Until = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
                return;
            }
        }

        // phase 0: after Update (null, WaitForSeconds, Coroutine, WWW), 1: end of frame, 2: fixed update.
        static void Resume(int phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) { Kill(co); continue; }
                object y = co.m_Wait;
                bool ready;
                if (y is WaitForEndOfFrame) ready = phase == 1;
                else if (y is WaitForFixedUpdate) ready = phase == 2 && co.m_Frame < s_Frame;
                else if (phase != 0) ready = false;
                else if (y is Coroutine) ready = ((Coroutine)y).m_Done;
                else if (y is WaitForSeconds) ready = co.m_Frame < s_Frame && Time.s_Time >= co.m_Until;
                else ready = co.m_Frame < s_Frame;
                if (ready) Advance(co);
            }
        }

        // ---- destruction ----
        internal static void DestroyLater(Object obj, float t)
        {
            if (obj == null) return;
            s_Doomed.Add(new KeyValuePair<Object, float>(obj, Time.s_Time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                foreach (Transform t in go.transform.m_Children.ToArray()) DestroyNow(t.m_GameObject);
                foreach (Component c in go.m_Components.ToArray()) DropComponent(c);
                go.transform.SetParent(null);
                s_Objects.Remove(go);
            }
            else if (comp != null)
            {
                if (comp is Transform) return;
                comp.m_GameObject.m_Components.Remove(comp);
                DropComponent(comp);
            }
            obj.m_Destroyed = true;
        }

        static void DropComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.m_Awake && !b.m_Destroyed) Call(b, "OnDestroy", null, false);
            c.m_Destroyed = true;
            if (b == null) return;
            s_Behaviours.Remove(b);
            StopCoroutines(b, null, null);
        }

        // ---- cloning ----
        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component ? ((Component)original).m_GameObject : original as GameObject;
            if (src == null) return original.CloneShallow();
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool asset = s_BuildingAsset;
            s_BuildingAsset = false;
            GameObject root;
            try { root = CloneTree(src, null, map); }
            finally { s_BuildingAsset = asset; }
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> kv in map)
                if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, 0);
            AwakeTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParent(parent);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform t in src.transform.m_Children) CloneTree(t.m_GameObject, go.transform, map);
            return go;
        }

        static readonly object s_Skip = new object();

        // Copies what Unity would serialize: public and [SerializeField] fields, with references into the clone remapped.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Inst | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v = CopyValue(f.GetValue(src), map, depth);
                    if (v != s_Skip) f.SetValue(dst, v);
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            Type vt = v.GetType();
            if (vt.IsValueType || v is string) return v;
            if (v is Delegate || depth > 8) return s_Skip;
            if (vt.IsArray)
            {
                Array a = (Array)v, n = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); if (e != s_Skip) n.SetValue(e, i); }
                return n;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(vt);
                foreach (object o in (IList)v) { object e = CopyValue(o, map, depth + 1); n.Add(e == s_Skip ? null : e); }
                return n;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) && vt.Assembly != typeof(object).Assembly)
            {
                object n = Activator.CreateInstance(vt, true);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return s_Skip;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Name;
        internal IEnumerator m_Routine;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_Frame;
        internal float m_Until;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public static class Time
    {
        internal static float s_Time { get { return (float)((double)Engine.s_Frame / Engine.FramesPerSecond); } }
        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return Engine.Step; } }
        public static float realtimeSinceStartup { get { return s_Time; } }
        public static float fixedTime { get { return s_Time; } }
        public static float timeSinceLevelLoad { get { return s_Time; } }
    }
}
