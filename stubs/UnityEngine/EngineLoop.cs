// Stand-in driver for the Unity player loop (no Unity here): scene tree, lifecycle calls, coroutines, frames,
// Instantiate/Destroy, scene loading, editor-style reference auto-fill, prefabs, input feeding. Used by host/ and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Each Step moves Time forward by exactly this amount, so RunSeconds(1) at 1/60 runs 60
        /// frames; in Unity the frame time follows real elapsed time instead of a fixed value.
        /// </summary>
        public static float FrameTime = 1f / 60f;
        public static bool QuitRequested;
        public static event Action OnFrame;
        /// <summary>Exceptions thrown by game code run from the engine (logged like Unity, then kept here).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Component> s_FillQueue = new List<Component>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Coroutine> s_EndOfFrame = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> s_Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int s_Running, s_BuildDepth, s_QueuedScene = -1;
        static bool s_HasPending, s_Launched;

        const BindingFlags k_Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Game code added outside engine-driven calls (or while a scene builds) waits for FinishBuild.
        static bool Deferred => s_BuildDepth > 0 || s_Running == 0;

        #region Scenes and frames

        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            s_Scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        internal static int SceneIndex(string name)
        {
            foreach (var kv in s_Scenes)
                if (kv.Value.Key == name) return kv.Key;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return -1;
        }

        /// <summary>SceneManager.LoadScene: called inside a frame it happens at the end of that frame.</summary>
        internal static void RequestScene(int buildIndex)
        {
            // Outside engine-driven calls the scene is built before this returns, while Unity's
            // SceneManager.LoadScene never loads immediately but in the next frame.
            if (s_Running > 0) s_QueuedScene = buildIndex;
            else LoadScene(buildIndex);
        }

        public static void LoadScene(int buildIndex)
        {
            if (!s_Scenes.TryGetValue(buildIndex, out var scene))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded");
                return;
            }
            foreach (GameObject root in s_Roots.ToArray())
                if (!root.m_Kept && !root.m_IsPrefab) DestroyNow(root);
            s_DestroyQueue.RemoveAll(e => (object)e.Key == null || e.Key.m_Destroyed);
            SceneManagement.SceneManager.s_Active = new SceneManagement.Scene(buildIndex, scene.Key);
            s_BuildDepth++;
            try { scene.Value(); }
            finally { s_BuildDepth--; }
            FinishBuild();
            // As Unity does at launch: every behaviour hears OnApplicationPause(false) after Awake, before Start.
            if (!s_Launched)
            {
                s_Launched = true;
                SendApplicationPause(false);
            }
        }

        /// <summary>Destroys every object (kept and prefabs too), drops coroutines, queues, input and pending notifications; time back to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray()) DestroyNow(root);
            s_Roots.Clear();
            s_FillQueue.Clear();
            s_Coroutines.Clear();
            s_EndOfFrame.Clear();
            s_DestroyQueue.Clear();
            Exceptions.Clear();
            s_HasPending = s_Launched = false;
            s_QueuedScene = -1;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
            Area730.Notifications.AndroidNotifications.cancelAll();
        }

        /// <summary>Auto-fills references of everything added since the last call, then Awake/OnEnable in tree order.</summary>
        public static void FinishBuild()
        {
            FillPending(null);
            s_HasPending = false;
            s_Running++;
            try
            {
                foreach (GameObject go in AllObjects())
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Pending)
                        {
                            mb.m_Pending = false;
                            RefreshBehaviour(mb);
                        }
            }
            finally { s_Running--; }
        }

        public static void RunSeconds(float s)
        {
            int n = (int)Math.Round(s / FrameTime);
            for (int i = 0; i < n; i++) Step();
        }

        public static void Step()
        {
            if (s_QueuedScene >= 0) LoadQueuedScene();
            if (s_HasPending || s_FillQueue.Count > 0) FinishBuild();
            Input.BeginFrame();
            Time.Advance(FrameTime);
            s_Running++;
            try
            {
                var live = new List<MonoBehaviour>();
                foreach (GameObject go in AllObjects())
                    foreach (Component c in go.m_Components)
                        if (c is MonoBehaviour mb && mb.m_Live) live.Add(mb);
                foreach (MonoBehaviour mb in live)
                    if (mb.m_Live && !mb.m_Started)
                    {
                        mb.m_Started = true;
                        Lifecycle(mb, "Start");
                    }
                foreach (MonoBehaviour mb in live)
                    if (mb.m_Live && mb.m_Started) Lifecycle(mb, "Update");
                try { OnFrame?.Invoke(); }
                catch (Exception e) { Report(e); }
                foreach (Coroutine c in s_Coroutines.ToArray())
                    if (!c.m_Done && Ready(c)) Advance(c);
                s_Coroutines.RemoveAll(c => c.m_Done);
                foreach (MonoBehaviour mb in live)
                    if (mb.m_Live && mb.m_Started) Lifecycle(mb, "LateUpdate");
                Coroutine[] eof = s_EndOfFrame.ToArray();
                s_EndOfFrame.Clear();
                foreach (Coroutine c in eof)
                    if (!c.m_Done) Advance(c);
                // Destroy requests, delay 0 included, are carried out here, after LateUpdate and
                // after WaitForEndOfFrame routines have resumed, so those routines still see the
                // objects alive; Unity finishes destruction before rendering, which comes before
                // end-of-frame coroutines.
                foreach (var e in s_DestroyQueue.ToArray())
                    if (e.Value <= Time.time + 1e-5f)
                    {
                        s_DestroyQueue.Remove(e);
                        DestroyNow(e.Key);
                    }
            }
            finally { s_Running--; }
            Input.EndFrame();
            if (s_QueuedScene >= 0) LoadQueuedScene();
        }

        static void LoadQueuedScene()
        {
            int scene = s_QueuedScene;
            s_QueuedScene = -1;
            LoadScene(scene);
        }

        #endregion

        #region Host helpers

        public static void PressKey(KeyCode key) => Input.Queue(key);
        public static void Click(Vector3 screenPos) => Input.QueueClick(screenPos);
        public static void SetMousePosition(Vector3 screenPos) => Input.mousePosition = screenPos;
        public static void SetPersistentDataPath(string dir) => Application.persistentDataPath = dir;

        public static void SendApplicationPause(bool paused)
        {
            s_Running++;
            try
            {
                foreach (GameObject go in AllObjects())
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Live)
                        {
                            MethodInfo m = FindMethod(mb.GetType(), "OnApplicationPause", 1);
                            if (m != null) Call(mb, m, new object[] { paused });
                        }
            }
            finally { s_Running--; }
        }

        /// <summary>Marks a tree as a prefab: kept out of the scene (no Awake/Update, not found), only copied.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.SetParent(null, false);
            go.m_IsPrefab = true;
            return go;
        }

        /// <summary>Scene objects in tree order (roots in creation order), inactive ones too, without prefabs.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in Roots())
                foreach (GameObject go in Walk(root))
                    yield return go;
        }

        internal static List<GameObject> Roots()
        {
            var list = new List<GameObject>();
            foreach (GameObject g in s_Roots)
                if (!g.m_IsPrefab && !g.m_Destroyed) list.Add(g);
            return list;
        }

        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.m_Children.ToArray())
                foreach (GameObject g in Walk(c.m_GameObject))
                    yield return g;
        }

        static bool IsPrefab(GameObject go) => go.transform.root.m_GameObject.m_IsPrefab;

        #endregion

        #region Objects and components

        internal static void OnCreated(GameObject go) => s_Roots.Add(go);

        internal static void Reparent(Transform t, Transform p)
        {
            if ((object)t.m_Parent == p) return;
            GameObject go = t.m_GameObject;
            bool before = go.activeInHierarchy;
            if ((object)t.m_Parent == null) s_Roots.Remove(go);
            else t.m_Parent.m_Children.Remove(t);
            t.m_Parent = p;
            if ((object)p == null) s_Roots.Add(go);
            else p.m_Children.Add(t);
            if (before != go.activeInHierarchy) RefreshTree(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(rc.m_Type) == null) AddComponent(go, rc.m_Type);
            if (typeof(Transform).IsAssignableFrom(type))
                return type.IsInstanceOfType(go.transform) ? go.transform : ReplaceTransform(go, type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            // Components added outside engine-driven calls or while a scene builds are only
            // queued, and their Awake and OnEnable wait for FinishBuild or the next Step, whereas
            // Unity's AddComponent runs them before returning on an active object; components
            // under a prefab are queued for auto-fill only and never marked pending.
            if (Deferred || IsPrefab(go))
            {
                s_FillQueue.Add(c);
                if (c is MonoBehaviour mb && !IsPrefab(go))
                {
                    mb.m_Pending = true;
                    s_HasPending = true;
                }
            }
            else if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            return c;
        }

        static Transform ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.transform, t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = go;
            t.m_Parent = old.m_Parent;
            t.m_Children = old.m_Children;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            foreach (Transform c in t.m_Children) c.m_Parent = t;
            if ((object)t.m_Parent != null) t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
            go.m_Components[go.m_Components.IndexOf(old)] = t;
            go.m_Transform = t;
            old.m_Destroyed = true;
            return t;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null) go.transform.root.m_GameObject.m_Kept = true;
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>(Walk(go));
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Live)
                        {
                            mb.m_Live = false;
                            Lifecycle(mb, "OnDisable");
                        }
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        KillComponent(c);
                if (!go.m_Destroyed)
                {
                    Transform t = go.transform;
                    if ((object)t.m_Parent == null) s_Roots.Remove(go);
                    else t.m_Parent.m_Children.Remove(t);
                    t.m_Parent = null;
                }
                foreach (GameObject g in all) g.m_Destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                    return;
                }
                if (c is MonoBehaviour mb && mb.m_Live)
                {
                    mb.m_Live = false;
                    Lifecycle(mb, "OnDisable");
                }
                KillComponent(c);
                c.m_GameObject?.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                foreach (Coroutine co in mb.m_Coroutines.ToArray()) co.Stop();
                if (mb.m_Awoken) Lifecycle(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        #endregion

        #region Lifecycle

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in Walk(root))
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb) RefreshBehaviour(mb);
        }

        /// <summary>Brings one behaviour in line with its object's state: Awake once when active, OnEnable/OnDisable.</summary>
        internal static void RefreshBehaviour(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.m_Pending || mb.m_Destroyed || (object)mb.m_GameObject == null) return;
            GameObject go = mb.m_GameObject;
            if (IsPrefab(go)) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Lifecycle(mb, "Awake");
                if (mb.m_Destroyed) return;
                active = go.activeInHierarchy;
            }
            bool live = active && mb.enabled && mb.m_Awoken;
            if (live && !mb.m_Live)
            {
                mb.m_Live = true;
                Lifecycle(mb, "OnEnable");
            }
            else if (!live && mb.m_Live)
            {
                mb.m_Live = false;
                Lifecycle(mb, "OnDisable");
            }
            if (!active)
                foreach (Coroutine c in mb.m_Coroutines.ToArray()) c.Stop();
        }

        static void Lifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            object r = Call(mb, m, null);
            // Any zero-argument lifecycle method found here that returns an IEnumerator runs as a
            // coroutine named after it, Update included; Unity accepts a coroutine for Start but
            // not for Update.
            if (r is IEnumerator e && mb.m_GameObject.activeInHierarchy) StartRoutine(mb, e, name);
        }

        /// <summary>Finds an instance method by name and parameter count, private or inherited.</summary>
        public static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(k_Inst))
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            s_Running++;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
            finally { s_Running--; }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy || IsPrefab(owner.m_GameObject))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            owner.m_Coroutines.Add(c);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            object w = c.m_Wait;
            if (w is Coroutine child) return child.m_Done;
            if (w is WaitForEndOfFrame) return false;
            if (Time.frameCount <= c.m_YieldFrame) return false;
            if (w is WaitForSeconds) return Time.time + 1e-5f >= c.m_WakeTime;
            return true;
        }

        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                s_Running++;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e);
                    c.Stop();
                    return;
                }
                finally { s_Running--; }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        c.Stop();
                        foreach (Coroutine waiter in s_Coroutines.ToArray())
                            if (!waiter.m_Done && waiter.m_Wait == c) Advance(waiter);
                        return;
                    }
                    continue;
                }
                object w = top.Current;
                if (w is IEnumerator nested)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                c.m_Wait = w;
                c.m_YieldFrame = Time.frameCount;
                if (w is WaitForSeconds ws) c.m_WakeTime = Time.time + ws.m_Seconds;
                if (w is WaitForEndOfFrame) s_EndOfFrame.Add(c);
                return;
            }
        }

        #endregion

        #region Auto-fill and Instantiate

        static bool IsSerialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.DeclaringType.Assembly == typeof(Object).Assembly)
            && !f.IsDefined(typeof(NonSerializedAttribute), false);

        // Instance fields of a type and its bases, stopping at the engine's own base classes; readonly/const left out.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(k_Inst))
                    if (!f.IsInitOnly && !f.IsLiteral) yield return f;
        }

        // Auto-fills queued components (only those inside `within` if given), and what the filling adds.
        static void FillPending(GameObject within)
        {
            s_BuildDepth++;
            try
            {
                while (true)
                {
                    List<Component> batch = s_FillQueue.FindAll(c => (object)within == null || c.m_GameObject.transform.IsUnder(within.transform));
                    if (batch.Count == 0) break;
                    s_FillQueue.RemoveAll(batch.Contains);
                    foreach (Component c in batch)
                        if (!c.m_Destroyed) AutoFill(c);
                }
            }
            finally { s_BuildDepth--; }
        }

        /// <summary>
        /// Unlike Unity, which leaves an unassigned serialized reference null, each null public or
        /// [SerializeField] field of type GameObject or Transform gets a new child object named
        /// after the field, and a concrete Component field gets the nearest matching component on
        /// this object or an ancestor, else a new child carrying one; e.g. a null Transform field
        /// named pivot becomes the transform of a new child called pivot.
        /// </summary>
        static void AutoFill(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if ((f.DeclaringType.Namespace ?? "").StartsWith("UnityEngine") || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), true)) continue;
                if ((object)f.GetValue(c) != null) continue;
                Type ft = f.FieldType;
                if (ft == typeof(GameObject)) f.SetValue(c, NewChild(c, f.Name));
                else if (ft == typeof(Transform)) f.SetValue(c, NewChild(c, f.Name).transform);
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                {
                    Component found = null;
                    for (Transform t = c.transform; (object)t != null && found == null; t = t.m_Parent)
                        found = t.m_GameObject.GetComponent(ft);
                    f.SetValue(c, found ?? NewChild(c, f.Name).AddComponent(ft));
                }
            }
        }

        static GameObject NewChild(Component c, string name)
        {
            var go = new GameObject(name);
            Reparent(go.transform, c.transform);
            return go;
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if ((object)src != null && s_FillQueue.Count > 0) FillPending(src);
            if ((object)src == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CopyTree(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map);
            Transform rt = root.transform, st = src.transform;
            if (pos.HasValue)
            {
                Reparent(rt, parent);
                rt.position = pos.Value;
                rt.rotation = rot.Value;
            }
            else if ((object)parent != null && !worldStays) Reparent(rt, parent);
            else
            {
                rt.position = st.position;
                rt.rotation = st.rotation;
                if ((object)parent != null) rt.SetParent(parent, true);
            }
            // During a scene build the clone's behaviours are only marked pending, so their Awake
            // waits for FinishBuild; otherwise Awake and OnEnable run before Instantiate returns,
            // as in Unity.
            if (s_BuildDepth > 0)
            {
                foreach (GameObject g in Walk(root))
                    foreach (Component c in g.m_Components)
                        if (c is MonoBehaviour mb) { mb.m_Pending = true; s_HasPending = true; }
            }
            else
            {
                s_Running++;
                try { RefreshTree(root); }
                finally { s_Running--; }
            }
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform st = src.transform;
            Transform t = st.GetType() == typeof(Transform) ? go.transform : ReplaceTransform(go, st.GetType());
            if (!(st.GetType() == typeof(Transform))) CopyFields(st, t, map);
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            map[st] = t;
            if ((object)parent != null)
            {
                s_Roots.Remove(go);
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledRaw(b.enabled);
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
                CopyTree(child.m_GameObject, t, map);
            return go;
        }

        /// <summary>
        /// Unity's Instantiate copies only serialized fields, so private plain values, strings and
        /// object references that are copied here would keep their initial values in a Unity clone.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                if (CopyValue(f.GetValue(from), IsSerialized(f), map, out object copy)) f.SetValue(to, copy);
        }

        // Unity-serialized values are deep-copied (arrays, List<T>, [Serializable] classes); others keep the
        // copy's own constructor value unless they are plain values, strings or engine object references.
        static bool CopyValue(object v, bool serialized, Dictionary<object, object> map, out object copy)
        {
            copy = v;
            // A null serialized [Serializable] class field stays null in the copy; Unity's
            // serializer instead gives the clone a fresh instance.
            if (v == null) return true;
            if (v is Object o)
            {
                if (map.TryGetValue(o, out object m)) copy = m;
                return true;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return true;
            if (!serialized) return false;
            if (map.TryGetValue(v, out object done)) { copy = done; return true; }
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                    if (CopyValue(a.GetValue(i), true, map, out object e)) na.SetValue(e, i);
                copy = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object item in (IList)v)
                    nl.Add(CopyValue(item, true, map, out object e) ? e : null);
                copy = nl;
                return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                foreach (FieldInfo f in Fields(t))
                    if (CopyValue(f.GetValue(v), true, map, out object e)) f.SetValue(n, e);
                copy = n;
                return true;
            }
            return false;
        }

        #endregion
    }
}
