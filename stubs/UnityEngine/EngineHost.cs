// Stand-in for Unity's player loop (host-only API, not a Unity class): frame steps, scenes, message dispatch by reflection,
// pending Awake/OnEnable, Invoke, coroutines, destroys, Instantiate and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// All output goes through this one replaceable delegate, whether it comes from Debug.Log,
        /// audio, animation or engine errors; Unity writes to its console and player log instead.
        /// </summary>
        public static Action<string> Log = Console.WriteLine;

        /// <summary>
        /// Every Step advances Time by exactly this 1/30 s, scaled and unscaled, however long the
        /// step really took, whereas Unity measures each frame. So Run(0.5f) makes Math.Round(15.0)
        /// = 15 steps, and Run(0.01f) makes none.
        /// </summary>
        internal const double FrameTime = 1.0 / 30.0;
        const double Eps = 1e-5;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Behaviour> pending = new List<Behaviour>();
        static readonly List<DestroyEntry> destroys = new List<DestroyEntry>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static List<string> guiLast = new List<string>(), guiNow = new List<string>();
        static readonly List<string> clicks = new List<string>();
        static int holdDepth, pendingLoad = -1;
        static bool runtimeInitDone;
        internal static int stepNo;
        internal static Scene activeScene = new Scene("", -1, false);

        class DestroyEntry { public Object obj; public double due; }
        class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float rate; }

        // ---- host API ----

        public static IReadOnlyList<string> GuiLabels { get { return guiLast; } }
        /// <summary>
        /// Unlike Unity's mouse-driven GUI.Button, a click here is a queued label. The next
        /// GuiButton call with exactly that text returns true and uses the click up, and a label
        /// queued twice counts as two clicks.
        /// </summary>
        public static void Click(string label) { clicks.Add(label); }
        public static void PressKey(KeyCode k) { Input.Press(k); }
        public static void SetTouches(params Touch[] t) { Input.current = t ?? new Touch[0]; }
        /// <summary>
        /// Scenes are builder actions in place of Unity's build settings. The order of adding gives
        /// the build index, and a repeated name is kept even though SceneIndex only ever finds the
        /// first.
        /// </summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        /// <summary>
        /// Unity prefabs are assets, but here a prefab is an ordinary GameObject flagged isPrefab,
        /// which DoLoad leaves standing when a scene loads.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            g.isPrefab = true;
            return g;
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 30.0);
            for (int i = 0; i < n; i++) Step();
        }

        // A frame lasts 1/30 s of real time for what waits on the outside world (a web request); the rest runs at once.
        static readonly System.Diagnostics.Stopwatch frameClock = new System.Diagnostics.Stopwatch();
        internal static TimeSpan FrameTimeLeft { get { TimeSpan left = TimeSpan.FromSeconds(FrameTime) - frameClock.Elapsed; return left > TimeSpan.Zero ? left : TimeSpan.Zero; } }

        public static void Step()
        {
            RuntimeInit();
            frameClock.Restart();
            stepNo++;
            Input.Advance();
            Flush();
            if (pendingLoad >= 0) { int i = pendingLoad; pendingLoad = -1; DoLoad(i); }
            foreach (AsyncOperation op in asyncOps.ToArray()) AdvanceAsync(op);
            StartPhase();
            // FixedUpdate runs exactly once per frame, never zero or several times to keep pace
            // with fixedDeltaTime as in Unity. It does not run at all while Time.scale is 0, and
            // each run is followed by one collision check.
            if (Time.scale > 0f) { Broadcast("FixedUpdate"); Physics.Check(); }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            // OnGUI is sent once per frame, whereas Unity sends it at least twice (layout and
            // repaint) and again for input events. The labels drawn now become GuiLabels right
            // after.
            Broadcast("OnGUI");
            guiLast = guiNow;
            guiNow = new List<string>();
            RunDestroys();
            Time.now += FrameTime * Time.scale;
            Time.unscaledNow += FrameTime;
            Time.frames++;
        }

        public static void Flush()
        {
            if (holdDepth > 0) return;
            while (pending.Count > 0)
            {
                Behaviour[] list = pending.ToArray();
                pending.Clear();
                foreach (Behaviour b in list) b.pending = false;
                foreach (Behaviour b in list) Sync(b);
            }
        }

        /// <summary>
        /// No OnApplicationQuit is sent, although Unity sends it to every script before quitting.
        /// Each root object is destroyed with OnDisable and OnDestroy, and PlayerPrefs are saved
        /// last.
        /// </summary>
        public static void Quit()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null) DestroyNow(g);
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.transform.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); pending.Clear(); destroys.Clear(); invokes.Clear();
            coroutines.Clear(); asyncOps.Clear(); scenes.Clear(); clicks.Clear();
            Physics.Clear();
            guiLast = new List<string>(); guiNow = new List<string>();
            holdDepth = 0; pendingLoad = -1; stepNo = 0; runtimeInitDone = false;
            activeScene = new Scene("", -1, false);
            Time.now = Time.unscaledNow = Time.levelLoad = 0; Time.scale = 1f; Time.frames = 0; Time.fixedDeltaTime = 1f / 30f;
            Input.Clear();
            PlayerPrefs.Reload();
        }

        // ---- scenes ----

        internal static int SceneCount { get { return scenes.Count; } }

        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            if (i < 0) Log("Error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return i;
        }

        internal static bool ValidScene(int index)
        {
            if (index >= 0 && index < scenes.Count) return true;
            Log("Error: Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void LoadScene(int index)
        {
            RuntimeInit();
            if (ValidScene(index)) pendingLoad = index;
        }

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            RuntimeInit();
            if (!ValidScene(index)) return null;
            AsyncOperation op = new AsyncOperation { sceneIndex = index };
            asyncOps.Add(op);
            return op;
        }

        /// <summary>
        /// Loading progress takes a fixed 5 frames, not real loading time: 0.18, 0.36, 0.54, 0.72,
        /// then 0.9. On the first later frame with allowSceneActivation true, the scene loads and
        /// progress becomes 1; until then it holds at 0.9, as in Unity.
        /// </summary>
        static void AdvanceAsync(AsyncOperation op)
        {
            op.frames++;
            if (op.frames <= 5) op.progress = 0.9f * op.frames / 5f;
            else if (op.allowSceneActivation)
            {
                asyncOps.Remove(op);
                DoLoad(op.sceneIndex);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static void DoLoad(int index)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null && !g.keepOnLoad && !g.isPrefab) DestroyNow(g);
            // The scene the player starts with gets no OnLevelWasLoaded, as in Unity.
            bool first = !activeScene.isLoaded;
            activeScene = new Scene(scenes[index].Key, index, true);
            Time.levelLoad = Time.now;
            holdDepth++;
            try { if (scenes[index].Value != null) scenes[index].Value(); }
            catch (Exception e) { LogException(e, scenes[index].Key, "build"); }
            finally { holdDepth--; }
            Flush();
            if (first) return;
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.destroyed && InScene(b.go)) Call(b, "OnLevelWasLoaded", index, true);
        }

        /// <summary>
        /// This runs once, at the first Step or scene-load call, and invokes every static method
        /// marked RuntimeInitializeOnLoadMethod in an assembly named Assembly-CSharp before any
        /// scene is built. Unity's default runs them after the first scene loads, and the attribute
        /// here has no load type.
        /// </summary>
        static void RuntimeInit()
        {
            if (runtimeInitDone) return;
            runtimeInitDone = true;
            List<Assembly> found = new List<Assembly>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a.GetName().Name == "Assembly-CSharp") found.Add(a);
            if (found.Count == 0)
                try { found.Add(Assembly.Load(new AssemblyName("Assembly-CSharp"))); } catch (Exception) { }
            foreach (Assembly a in found)
                foreach (Type t in a.GetTypes())
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false))
                            try { m.Invoke(null, null); }
                            catch (Exception e) { LogException(e, t.Name, m.Name); }
        }

        // ---- registry and activation ----

        internal static bool InScene(GameObject g) { return !g.destroyed && g.activeInHierarchy && !g.InPrefab; }

        static bool Live(Behaviour b) { return !b.destroyed && !b.pending && InScene(b.go); }

        internal static void Register(Component c)
        {
            if (c is Behaviour b) { behaviours.Add(b); b.pending = true; pending.Add(b); }
            if (c is Collider col) Physics.colliders.Add(col);
        }

        static void Unregister(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) { behaviours.Remove(b); pending.Remove(b); b.pending = false; }
            if (c is MonoBehaviour mb) { StopRoutines(mb, r => true); CancelInvokes(mb, null); }
            if (c is Collider col) Physics.colliders.Remove(col);
        }

        internal static void Request(Behaviour b)
        {
            if (b.destroyed || b.pending || b.go == null) return;
            if (holdDepth > 0) { b.pending = true; pending.Add(b); return; }
            Sync(b);
        }

        static void Sync(Behaviour b)
        {
            if (b.destroyed || b.dying || b.go.dying) return;
            if (!b.awoken && InScene(b.go)) { b.awoken = true; Call(b, "Awake"); }
            bool live = !b.destroyed && InScene(b.go);
            if (live && b.enabled && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
            else if ((!live || !b.enabled) && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            if (!live && b is MonoBehaviour mb) StopRoutines(mb, r => true);
        }

        static void StartPhase()
        {
            for (int round = 0; round < 10; round++)
            {
                List<Behaviour> list = behaviours.FindAll(b => !b.started && b.awoken && b.enabled && Live(b));
                if (list.Count == 0) return;
                foreach (Behaviour b in list)
                    if (!b.started && b.enabled && Live(b)) { b.started = true; Call(b, "Start"); }
            }
        }

        static void Broadcast(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.enabled && Live(b)) Call(b, message);
        }

        internal static void SendToObject(GameObject g, string message, object arg)
        {
            foreach (Behaviour b in g.Behaviours())
                if (b.awoken && Live(b)) Call(b, message, arg, true);
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeAll)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || (!includeAll && !InScene(g))) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.GetComponents<Component>()) if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages ----

        static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            (Type, string) key = (type, name);
            MethodInfo[] r;
            if (methodCache.TryGetValue(key, out r)) return r;
            r = new MethodInfo[2];
            for (Type t = type; t != null && !IsEngineBase(t) && r[0] == null && r[1] == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n < 2 && r[n] == null) r[n] = m;
                }
            methodCache[key] = r;
            return r;
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            MethodInfo[] ms = Methods(type, name);
            return withArg && ms[1] != null ? ms[1] : ms[0];
        }

        internal static bool Call(Behaviour b, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = FindMethod(b.GetType(), name, hasArg);
            if (m == null) return false;
            object[] args = null;
            if (hasArg && m.GetParameters().Length == 1)
            {
                Type pt = m.GetParameters()[0].ParameterType;
                object a = arg;
                if (pt.IsEnum && a is string)
                    try { a = Enum.Parse(pt, (string)a, true); } catch (Exception) { }
                else if (a != null && !pt.IsInstanceOfType(a) && a is IConvertible)
                    try { a = Convert.ChangeType(a, pt, CultureInfo.InvariantCulture); } catch (Exception) { }
                args = new[] { a };
            }
            // A message that returns IEnumerator (an `IEnumerator Start()`) runs as a coroutine, as in Unity.
            try { if (m.Invoke(b, args) is IEnumerator routine && b is MonoBehaviour mb) StartRoutine(mb, routine, null); }
            catch (Exception e) { LogException(e, b.GetType().Name, name); }
            return true;
        }

        internal static void LogException(Exception e, string script, string method)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Log("Error: " + e.GetType().Name + ": " + e.Message + " (" + script + "." + method + ")");
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            if (Methods(owner.GetType(), method)[0] == null)
            {
                Log("Error: Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.now + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(e => ReferenceEquals(e.owner, owner) && e.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.due > Time.now + Eps) continue;
                if (e.rate < 0f) invokes.Remove(e); else e.due += e.rate;
                Call(e.owner, e.method);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("Error: Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, name);
            coroutines.Add(c);
            c.Run();
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (ReferenceEquals(c.owner, owner) && match(c)) { c.done = true; coroutines.Remove(c); }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (c.Ready()) c.Run();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- GUI ----

        internal static bool GuiButton(string text)
        {
            guiNow.Add(text);
            int i = clicks.IndexOf(text);
            if (i < 0) return false;
            clicks.RemoveAt(i);
            return true;
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            destroys.Add(new DestroyEntry { obj = obj, due = Time.now + t });
        }

        static void RunDestroys()
        {
            List<DestroyEntry> due = destroys.FindAll(e => e.due <= Time.now + Eps);
            destroys.RemoveAll(e => due.Contains(e));
            foreach (DestroyEntry e in due) DestroyNow(e.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed || obj.dying) return;
            if (obj is GameObject g) DestroyGameObject(g);
            else if (obj is Transform) Log("Error: Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c)
            {
                c.dying = true;
                if (c is Behaviour b)
                {
                    if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                }
                c.go.components.Remove(c);
                Unregister(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject g)
        {
            List<GameObject> all = g.Hierarchy();
            foreach (GameObject x in all) x.dying = true;
            foreach (GameObject x in all)
                foreach (Behaviour b in x.Behaviours())
                    if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            foreach (GameObject x in all)
                foreach (Behaviour b in x.Behaviours())
                    if (b.awoken && !b.destroyed) Call(b, "OnDestroy");
            Transform t = g.transform;
            if (t.parentT != null) t.parentT.children.Remove(t);
            t.parentT = null;
            foreach (GameObject x in all)
            {
                x.destroyed = true;
                x.transform.destroyed = true;
                objects.Remove(x);
                foreach (Component c in x.components.ToArray()) Unregister(c);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject;
            if (ReferenceEquals(src, null) && original is Component comp) src = comp.go;
            if (ReferenceEquals(src, null))
            {
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, original.GetType(), map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, sc.GetType(), map, 0);
            root.name = src.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
            // Outside a scene build, every cloned Behaviour gets Awake and OnEnable within this
            // call, as Unity's Instantiate does. During a build (holdDepth above 0), they stay
            // queued until the Flush that follows the builder.
            if (holdDepth == 0)
            {
                List<Behaviour> list = new List<Behaviour>();
                foreach (GameObject g in root.Hierarchy()) list.AddRange(g.Behaviours());
                foreach (Behaviour b in list) { pending.Remove(b); b.pending = false; }
                foreach (Behaviour b in list) Sync(b);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            c.active = s.active;
            Transform st = s.transform;
            if (st.GetType() != typeof(Transform)) c.SetTransform((Transform)New(st.GetType()));
            Transform ct = c.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            map[s] = c;
            map[st] = ct;
            foreach (Component sc in s.components)
            {
                Component cc = (Component)New(sc.GetType());
                cc.go = c;
                c.components.Add(cc);
                Register(cc);
                if (sc is Behaviour sb) ((Behaviour)cc).enabled = sb.enabled;
                map[sc] = cc;
            }
            foreach (Transform child in st.children)
            {
                Transform cct = CloneTree(child.go, map).transform;
                cct.parentT = ct;
                ct.children.Add(cct);
            }
            return c;
        }

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static void CopyFields(object s, object d, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && !IsEngineBase(t) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(All))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !CanSerialize(f.FieldType))) continue;
                    f.SetValue(d, CloneValue(f.GetValue(s), map, depth));
                }
            }
        }

        static bool UserSerializable(Type t)
        {
            return !t.IsGenericType && !t.IsPrimitive && t.Assembly != typeof(object).Assembly
                && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static bool CanSerialize(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && CanSerialize(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(t.GetGenericArguments()[0]);
            return UserSerializable(t);
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) { Object c; return map.TryGetValue(o, out c) ? c : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is UnityEventBase ev)
                return ev.CloneRemapped(x => { Object c; return !ReferenceEquals(x, null) && map.TryGetValue(x, out c) ? c : x; });
            if (v is Array a && a.Rank == 1)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) n.Add(CloneValue(x, map, depth));
                return n;
            }
            if (depth < 10 && UserSerializable(t))
            {
                object n = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : New(t);
                CopyFields(v, n, t, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
