// Stand-in for the Unity engine's player loop: the objects in the scene, the MonoBehaviour life cycle
// called by name as Unity does, coroutines, Invoke, Destroy at the end of the frame, Instantiate, the
// scene lists, prefab and child entries of src/Resources/Scenes.txt, and the filling of serialized
// fields that a scene or prefab would have wired. Not part of Unity's API: the host and the tests drive it
// through Engine.Frame and Engine.LoadSceneNow.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>How many blank elements a null serialized array or list gets.</summary>
        public const int BlankArrayLength = 16;

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        static Dictionary<string, List<string[]>> s_Lists;
        static string s_PendingScene;
        static AsyncOperation s_PendingOp;

        /// <summary>Exceptions thrown by the game's callbacks; Unity logs them and goes on, and so does this.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static string LoadedScene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }

        class InvokeCall { public MonoBehaviour Target; public string Method; public float Time; public float Repeat; }

        // ---------- objects ----------
        internal static void AddRoot(GameObject go) { if (!go.m_IsAsset && !s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }
        internal static GameObject[] Roots() { return s_Roots.Where(g => !g.m_Destroyed).ToArray(); }
        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in Roots())
                foreach (Transform t in Walk(root.transform)) yield return t.gameObject;
        }
        static IEnumerable<Transform> Walk(Transform t)
        {
            yield return t;
            foreach (Transform c in t.m_Children.ToArray())
                foreach (Transform d in Walk(c)) yield return d;
        }
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive = false)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.GetComponents(type)) yield return c;
            }
        }
        public static bool IsStandIn(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        internal static Component AddComponent(GameObject go, Type type, bool wire)
        {
            if (type == typeof(Transform)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (wire) Wire(c);
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                if (go.activeInHierarchy) WakeAndEnable(mb);
            }
            return c;
        }

        // ---------- life cycle ----------
        static void WakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Call(mb, "OnEnable");
            }
        }
        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnabled) return;
            mb.m_OnEnabled = false;
            Call(mb, "OnDisable");
        }
        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (active) Activate(go); else Deactivate(go);
        }
        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
                if (!mb.m_Destroyed && go.activeInHierarchy) WakeAndEnable(mb);
            foreach (Transform child in go.transform.m_Children.ToArray()) Activate(child.gameObject);
        }
        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToArray())
            {
                Disable(mb);
                StopCoroutines(mb, c => true);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }
        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) WakeAndEnable(mb); else Disable(mb);
        }

        // ---------- calls by name ----------
        static MethodInfo FindMethod(Type type, string name, int args, Type argType)
        {
            string key = type.FullName + "." + name + "/" + args + (argType == null ? "" : argType.FullName);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != args) continue;
                    if (args == 1 && argType != null && !ps[0].ParameterType.IsAssignableFrom(argType)) continue;
                    found = m;
                    break;
                }
            }
            s_Methods[key] = found;
            return found;
        }
        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); Exceptions.Add(e.InnerException); return null; }
        }
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0, null);
            return m == null ? null : Invoke(m, mb, null);
        }
        internal static object CallByName(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value != null ? FindMethod(mb.GetType(), name, 1, value.GetType()) : null;
            if (m != null) return Invoke(m, mb, new[] { value });
            m = FindMethod(mb.GetType(), name, 0, null);
            if (m != null) return Invoke(m, mb, null);
            m = value == null ? FindMethod(mb.GetType(), name, 1, null) : null;
            if (m != null && !m.GetParameters()[0].ParameterType.IsValueType) return Invoke(m, mb, new object[] { null });
            Debug.LogError("Method " + name + " not found on " + mb.GetType().Name);
            return null;
        }
        internal static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo m = value != null ? FindMethod(c.GetType(), name, 1, value.GetType()) : FindMethod(c.GetType(), name, 1, null);
            if (m != null && (value != null || !m.GetParameters()[0].ParameterType.IsValueType))
            {
                Invoke(m, c, new[] { value });
                return true;
            }
            m = FindMethod(c.GetType(), name, 0, null);
            if (m == null) return false;
            Invoke(m, c, null);
            return true;
        }

        // ---------- coroutines and Invoke ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine co = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in s_Coroutines.Where(c => c.m_Owner == owner && which(c)).ToArray())
            {
                co.m_Done = true;
                s_Coroutines.Remove(co);
            }
        }
        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Owner.m_Destroyed) { Finish(co); return; }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Exceptions.Add(e); Finish(co); return; }
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                co.m_WaitStart = Time.time;
                co.m_WaitFrame = Time.frameCount;
                return;
            }
        }
        static void Finish(Coroutine co) { co.m_Done = true; s_Coroutines.Remove(co); }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds s) return Time.time - co.m_WaitStart >= s.m_Seconds - 1e-5f;
            if (w is Coroutine other) return other.m_Done;
            if (w is YieldInstruction yi) return !yi.KeepWaiting;
            return true;
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (!co.m_Done && (endOfFrame || co.m_WaitFrame != Time.frameCount) && Ready(co, endOfFrame)) Step(co);
        }
        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            s_Invokes.Add(new InvokeCall { Target = mb, Method = method, Time = Time.time + Math.Max(0f, delay), Repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            s_Invokes.RemoveAll(i => i.Target == mb && (method == null || i.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return s_Invokes.Any(i => i.Target == mb && (method == null || i.Method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeCall call in s_Invokes.OrderBy(i => i.Time).ToArray())
            {
                if (call.Time > Time.time + 1e-5f || !s_Invokes.Contains(call)) continue;
                if (call.Repeat > 0) call.Time += call.Repeat; else s_Invokes.Remove(call);
                if (call.Target.m_Destroyed) { s_Invokes.Remove(call); continue; }
                Call(call.Target, call.Method);
            }
        }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform t in Walk(go.transform).Reverse().ToArray())
                    foreach (Component c in t.gameObject.m_Components.ToArray()) DestroyComponent(c, false);
                foreach (Transform t in Walk(go.transform).ToArray()) t.gameObject.m_Destroyed = true;
                Transform p = go.transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.transform);
                s_Roots.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform destroys its whole GameObject here, whereas Unity refuses
                // with an error and leaves both in place.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, true);
            }
            else obj.m_Destroyed = true;
        }
        static void DestroyComponent(Component c, bool detach)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.m_Awoken) Call(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                CancelInvokes(mb, null);
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
            if (detach) c.gameObject.m_Components.Remove(c);
        }
        static void RunDestroys()
        {
            foreach (var d in s_Destroys.ToArray())
            {
                if (d.Value > Time.time + 1e-5f) continue;
                s_Destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Transform parent)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            root.m_ActiveSelf = false;
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) root.transform.SetParent(parent);
            root.m_ActiveSelf = source.m_ActiveSelf;
            foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true)) s_Behaviours.Add(mb);
            if (root.activeInHierarchy) Activate(root);
            return map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                s_Roots.Remove(cc);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
            }
            return go;
        }
        static readonly HashSet<string> s_Internal = new HashSet<string> { "m_GameObject", "m_Awoken", "m_Started", "m_OnEnabled", "m_Destroyed", "m_Parent", "m_Children" };
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                if (IsStandIn(f.DeclaringType) ? s_Internal.Contains(f.Name) || typeof(Delegate).IsAssignableFrom(f.FieldType) : !Serialized(f)) continue;
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ---------- serialized fields a scene or prefab would have wired ----------
        /// <summary>Fills each null serialized field of one of the game's components with a blank placeholder.</summary>
        public static void Wire(Component c)
        {
            if (IsStandIn(c.GetType())) return;
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (IsStandIn(f.DeclaringType) || !Serialized(f)) continue;
                object value = f.GetValue(c);
                Type ft = f.FieldType;
                // An array a setting gave a length, with a child entry: each element that child.
                if (value is Array given && Lists().ContainsKey("child " + c.GetType().Name + "." + f.Name))
                    for (int i = 0; i < given.Length; i++)
                        if (given.GetValue(i) == null) given.SetValue(Blank(ft.GetElementType(), f.Name + i, c, f.Name), i);
                if (value is Object o ? o : value != null) continue;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    // An unassigned serialized array or list gets BlankArrayLength placeholder
                    // elements here, whereas Unity's serializer gives an empty one; a null string
                    // becomes "", as it does in Unity.
                    Array a = Array.CreateInstance(ft.GetElementType(), BlankArrayLength);
                    for (int i = 0; i < a.Length; i++) a.SetValue(Blank(ft.GetElementType(), f.Name + i, c, f.Name), i);
                    f.SetValue(c, a);
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    IList list = (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < BlankArrayLength; i++) list.Add(Blank(ft.GetGenericArguments()[0], f.Name + i, c, f.Name));
                    f.SetValue(c, list);
                }
                else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(c, Blank(ft, f.Name, c));
            }
        }
        static object Blank(Type type, string name, Component owner, string field = null)
        {
            if (type == typeof(string)) return "";
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            string key = owner.GetType().Name + "." + (field ?? name);
            if (!IsStandIn(type) && !Lists().ContainsKey("child " + key))
                return typeof(Component).IsAssignableFrom(type) ? FindObjects(type, true).FirstOrDefault() : null;
            if (type == typeof(GameObject) && Lists().ContainsKey("prefab " + key))
                return BuildPrefab(key);
            if (Lists().TryGetValue("child " + key, out List<string[]> child))
            {
                var made = new List<Component>();
                GameObject go = Build(child, false, made, owner.transform)[0];
                go.name = name;
                foreach (Component c in made) Wire(c);
                return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A prefab's own child of the field's name is the one the field was wired to.
                Transform own = owner.transform.m_Children.FirstOrDefault(t => t.gameObject.name == name);
                if (own != null && (type == typeof(GameObject) || own.gameObject.GetComponent(type) != null))
                    return type == typeof(GameObject) ? own.gameObject : (object)own.gameObject.GetComponent(type);
                GameObject go = new GameObject(name);
                go.transform.SetParent(owner.transform);
                if (type == typeof(GameObject)) return go;
                return type == typeof(Transform) ? go.transform : AddComponent(go, type, false);
            }
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }

        // ---------- scene lists and prefab entries (src/Resources/Scenes.txt) ----------
        static Dictionary<string, List<string[]>> Lists()
        {
            if (s_Lists != null) return s_Lists;
            s_Lists = new Dictionary<string, List<string[]>>();
            string file = Path.Combine(Resources.Root, "Scenes.txt");
            if (!File.Exists(file)) return s_Lists;
            List<string[]> current = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (!char.IsWhiteSpace(raw[0])) { current = new List<string[]>(); s_Lists[line] = current; continue; }
                int colon = line.IndexOf(':');
                string[] comps = line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                current?.Add(new[] { line.Substring(0, colon).Trim() }.Concat(comps).ToArray());
            }
            return s_Lists;
        }
        /// <summary>A component type by name, from the loaded assemblies or, as Unity loads the game's scripts, the ones beside the program.</summary>
        public static Type FindType(string name)
        {
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = asm.GetType(name, false) ?? asm.GetType("UnityEngine." + name, false);
                    if (t != null) return t;
                }
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
                }
            }
            throw new TypeLoadException("No component type " + name);
        }
        static List<GameObject> Build(List<string[]> entries, bool asset, List<Component> created, Transform parent = null)
        {
            var made = new Dictionary<string, GameObject>();
            var roots = new List<GameObject>();
            foreach (string[] entry in entries)
            {
                string path = entry[0];
                int slash = path.LastIndexOf('/');
                GameObject go = new GameObject(slash < 0 ? path : path.Substring(slash + 1), asset && slash < 0);
                if (slash < 0 && parent != null) { go.transform.SetParent(parent); roots.Add(go); }
                else if (slash < 0) { go.m_ActiveSelf = false; roots.Add(go); }
                else go.transform.SetParent(made[path.Substring(0, slash)].transform);
                made[path] = go;
                foreach (string comp in entry.Skip(1).Where(t => !t.Contains('=') && t != "inactive")) created.Add(AddComponent(go, FindType(comp), false));
                if (entry.Contains("inactive")) { go.m_ActiveSelf = false; go.m_StartInactive = true; }
            }
            // The values, once the list's objects are all made.
            foreach (string[] entry in entries)
            {
                GameObject go = made[entry[0]];
                foreach (string setting in entry.Skip(1).Where(t => t.Contains('=')))
                {
                    // "Component.member=value": a value the scene gives that field or property (such as
                    // a behaviour's "enabled"); a GameObject takes the object of that path in the same
                    // list, a component that object's component of the field's type, a Vector3 "x,y,z",
                    // an atlas's sprite list the names of its sprites "01,02", an array or list a number of
                    // elements, each a copy of the field's child entry when there is one, else empty (a
                    // scene's array whose elements the code loads itself; a list's blank placeholders), or the
                    // paths of its objects in the same list "a/b,a/c".
                    string[] parts = setting.Split('=', 2);
                    int dot = parts[0].LastIndexOf('.');
                    string member = parts[0].Substring(dot + 1);
                    Component target = go.GetComponent(FindType(parts[0].Substring(0, dot)));
                    FieldInfo field = target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    PropertyInfo property = field == null ? target.GetType().GetProperty(member) : null;
                    Type type = field != null ? field.FieldType : property.PropertyType;
                    object value = type == typeof(GameObject) ? made[parts[1]]
                        : typeof(Component).IsAssignableFrom(type) ? made[parts[1]].GetComponent(type)
                        : type == typeof(Vector3) ? (object)ParseVector3(parts[1])
                        : type == typeof(List<UISpriteData>) ? parts[1].Split(',').Select(n => new UISpriteData { name = n }).ToList()
                        : type == typeof(GameObject[]) && !char.IsDigit(parts[1][0]) ? parts[1].Split(',').Select(p => made[p]).ToArray()
                        : type.IsArray && !char.IsDigit(parts[1][0]) ? PathArray(type.GetElementType(), parts[1].Split(','), made)
                        : type.IsArray || typeof(IList).IsAssignableFrom(type) ? Elements(type, int.Parse(parts[1]), target, member)
                        : Convert.ChangeType(parts[1], type, System.Globalization.CultureInfo.InvariantCulture);
                    if (field != null) field.SetValue(target, value);
                    else property.SetValue(target, value);
                }
            }
            return roots;
        }

        /// <summary>An array of components: each path's object's component of the element type.</summary>
        static Array PathArray(Type element, string[] paths, Dictionary<string, GameObject> made)
        {
            Array a = Array.CreateInstance(element, paths.Length);
            for (int i = 0; i < paths.Length; i++) a.SetValue(made[paths[i]].GetComponent(element), i);
            return a;
        }

        static IList Elements(Type type, int count, Component owner, string field)
        {
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            IList list = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
            bool child = Lists().ContainsKey("child " + owner.GetType().Name + "." + field);
            for (int i = 0; i < count; i++)
            {
                object value = child || !type.IsArray ? Blank(element, field + i, owner, field) : null;
                if (type.IsArray) list[i] = value;
                else list.Add(value);
            }
            return list;
        }
        static Vector3 ParseVector3(string text)
        {
            float[] xyz = text.Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        static GameObject BuildPrefab(string key)
        {
            var created = new List<Component>();
            List<GameObject> roots = Build(Lists()["prefab " + key], true, created);
            foreach (Component c in created) Wire(c);
            foreach (GameObject r in roots) r.m_ActiveSelf = !r.m_StartInactive;
            return roots.FirstOrDefault();
        }
        internal static Component BlankAsset(string name, Type type)
        {
            GameObject go = new GameObject(name, true);
            return AddComponent(go, type, false);
        }

        /// <summary>The prefab entry that Resources.Load finds under this path, or null.</summary>
        internal static GameObject LoadPrefab(string path)
        {
            // Each call builds a fresh object tree, whereas Unity's Resources.Load returns the
            // same asset object every time.
            if (Lists().ContainsKey("prefab " + path)) return BuildPrefab(path);
            // A prefab with no entry whose name is one of the game's components is that component
            // on one object, as the plainest prefab of it would be.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Type type = null;
            try { type = FindType(name); } catch (TypeLoadException) { }
            if (type == null || IsStandIn(type) || !typeof(Component).IsAssignableFrom(type)) return null;
            s_Lists["prefab " + path] = new List<string[]> { new[] { name, name } };
            return BuildPrefab(path);
        }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            s_PendingScene = name;
            s_PendingOp = op;
        }
        /// <summary>Loads a scene from its scene list at once: the objects not kept by DontDestroyOnLoad go, the scene's roots are built and woken.</summary>
        public static void LoadSceneNow(string name)
        {
            // An unlisted scene throws here, whereas Unity logs an error and keeps the current
            // scene.
            if (!Lists().TryGetValue("scene " + name, out List<string[]> entries))
                throw new ArgumentException("Scene " + name + " is not in the scene list");
            foreach (GameObject root in Roots())
                if (!root.m_DontDestroy) DestroyNow(root);
            LoadedScene = name;
            var created = new List<Component>();
            List<GameObject> roots = Build(entries, false, created);
            foreach (Component c in created) Wire(c);
            foreach (GameObject r in roots) r.SetActive(!r.m_StartInactive);
        }

        // ---------- the frame ----------
        /// <summary>Runs one frame of deltaTime seconds: Start, Update, Invoke, coroutines, LateUpdate, end of frame, destroys, scene change.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Started || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, "Start");
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            if (s_PendingScene != null && (s_PendingOp == null || s_PendingOp.allowSceneActivation))
            {
                string scene = s_PendingScene;
                AsyncOperation op = s_PendingOp;
                s_PendingScene = null;
                s_PendingOp = null;
                LoadSceneNow(scene);
                if (op != null) op.Complete();
            }
        }
        /// <summary>Runs frames of deltaTime until seconds have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-5f && !QuitRequested; t += deltaTime) Frame(deltaTime);
        }

        /// <summary>Drops every object, call and setting of the running game, as at a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots()) DestroyNow(root);
            s_Roots.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_Lists = null; s_PendingScene = null; s_PendingOp = null;
            Exceptions.Clear();
            LoadedScene = "";
            QuitRequested = false;
            Time.Reset();
            PlayerPrefs.Reload();
        }
    }

    public class YieldInstruction
    {
        internal virtual bool KeepWaiting { get { return false; } }
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_WaitStart;
        internal int m_WaitFrame;
        internal bool m_Done;
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }
        /// <summary>
        /// Is 0.9 from the start and 1 once the load completes, whereas Unity's value rises from 0
        /// as the scene loads and holds at 0.9 while allowSceneActivation is false.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
        internal void Complete() { isDone = true; }
        internal override bool KeepWaiting { get { return !isDone; } }
    }
}
