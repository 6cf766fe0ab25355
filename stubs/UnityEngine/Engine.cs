// Stand-in for Unity's engine (UnityEngine): the player loop a host drives. Scenes are registered by the host
// and built in code; messages are found by name; Invoke, coroutines and WaitForSeconds run on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public bool done; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene;
        internal static double time;
        internal static int frame;
        public static bool quitRequested;
        public static string activeScene;
        public static int scenesLoaded;

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void UsePrefsFile(string path) { PlayerPrefs.Load(path); }
        public static void Press(KeyCode key) { Input.Press(key); }

        /// <summary>Loads a registered scene now: the old scene's objects are destroyed, DontDestroyOnLoad ones kept.</summary>
        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (var go in roots.ToArray()) if (!go.m_Keep) Destroy(go);
            activeScene = name;
            scenesLoaded++;
            building = true;
            try { scenes[index].Value(); } finally { building = false; }
            foreach (var go in roots.ToArray()) if (go.activeInHierarchy) Activate(go);
        }

        internal static string SceneName(int index) { return scenes[index].Key; }
        internal static void RequestLoad(string name) { pendingScene = name; }
        internal static AsyncOperation RequestAsync(string name)
        {
            // The operation reports 0.9 at once, as if loading had already finished. It loads at
            // the end of the first frame in which allowSceneActivation is true. In Unity, progress
            // climbs towards 0.9 over the course of the load.
            var op = new AsyncOperation { scene = name, progress = 0.9f };
            loading.Add(op);
            return op;
        }

        /// <summary>Runs one frame of dt real seconds.</summary>
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            // Start also reaches the behaviours that a Start enables, before any Update.
            for (var pending = Pending(); pending.Count > 0; pending = Pending())
                foreach (var b in pending) if (!b.m_Started && b.m_OnEnableCalled) { b.m_Started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here, and only when timeScale is above
                // zero. Unity runs it zero or more times per frame at a fixed time step.
                foreach (var b in Running()) if (b.m_Started && b.m_OnEnableCalled) Call(b, "FixedUpdate");
                // Bodies move only by their velocity, with no gravity, drag or collisions. Unity's
                // physics applies gravity by default and resolves contacts.
                foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) if (!rb.isKinematic) rb.transform.position += rb.velocity * Time.deltaTime;
            }
            foreach (var b in Running()) if (b.m_Started && b.m_OnEnableCalled) Call(b, "Update");
            if (Time.timeScale > 0)
                foreach (var inv in invokes.ToArray())
                    while (!inv.done && inv.due <= time + 1e-4)
                    {
                        if (inv.owner.m_Destroyed) { inv.done = true; break; }
                        if (inv.rate < 0) inv.done = true; else inv.due += Math.Max(inv.rate, 1e-3);
                        Call(inv.owner, inv.method);
                    }
            invokes.RemoveAll(i => i.done);
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.frame < frame && time + 1e-4 >= c.wakeAt) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var op in loading.ToArray())
                if (op.allowSceneActivation) { loading.Remove(op); LoadScene(op.scene); op.progress = 1; op.isDone = true; }
            if (pendingScene != null) { var name = pendingScene; pendingScene = null; LoadScene(name); }
        }

        /// <summary>Destroys every object and clears time, input, preferences and scenes, for a fresh start.</summary>
        public static void Reset()
        {
            for (int i = 0; i < 3 && roots.Count > 0; i++)
            {
                foreach (var go in roots.Where(g => !g.m_Keep).ToArray()) Destroy(go);
                foreach (var go in roots.ToArray()) Destroy(go);
            }
            roots.Clear(); invokes.Clear(); coroutines.Clear(); loading.Clear(); scenes.Clear();
            pendingScene = null; activeScene = null; quitRequested = false;
            time = 0; frame = 0; Time.timeScale = 1;
            Input.NextFrame(); Input.NextFrame();
            PlayerPrefs.Load(null);
            AudioListener.volume = 1;
        }

        /// <summary>Every object in hierarchy order; with includeInactive false, only the active ones.</summary>
        public static List<GameObject> Objects(bool includeInactive)
        {
            var list = new List<GameObject>();
            Action<GameObject> walk = null;
            walk = g =>
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                list.Add(g);
                foreach (var child in g.transform.m_Children) walk(child.gameObject);
            };
            foreach (var root in roots) walk(root);
            return list;
        }

        /// <summary>Sends a message to every behaviour on the object, enabled or not, as physics does.</summary>
        public static void SendMessage(GameObject go, string method, object arg)
        {
            foreach (var c in go.components.ToArray()) if (c is Behaviour && !c.m_Destroyed) Call(c, method, arg);
        }

        static List<Behaviour> Running() { return Objects(false).SelectMany(g => g.components).OfType<Behaviour>().ToList(); }
        static List<Behaviour> Pending() { return Running().Where(b => !b.m_Started && b.m_OnEnableCalled).ToList(); }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[key] = m;
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            var m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Activate(GameObject go)
        {
            if (building) return;
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c.m_Destroyed) continue;
                if (!c.m_Awoken) { c.m_Awoken = true; Call(c, "Awake"); }
                if (c is Behaviour b && b.enabled && !b.m_OnEnableCalled && go.activeInHierarchy) { b.m_OnEnableCalled = true; Call(c, "OnEnable"); }
            }
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.m_OnEnableCalled) { b.m_OnEnableCalled = false; Call(c, "OnDisable"); }
            foreach (var r in coroutines) if (r.owner.m_GameObject == go) r.done = true;
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_Active) Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !b.m_Awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.m_OnEnableCalled) { b.m_OnEnableCalled = true; Call(b, "OnEnable"); }
            else if (!b.enabled && b.m_OnEnableCalled) { b.m_OnEnableCalled = false; Call(b, "OnDisable"); }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            if (c is RectTransform rt)
            {
                var old = go.m_Transform;
                rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
                rt.m_Parent = old.m_Parent;
                if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
                foreach (var child in old.m_Children) { child.m_Parent = rt; rt.m_Children.Add(child); }
                go.components[0] = go.m_Transform = rt;
                return rt;
            }
            Serializer.Fill(c, 0);
            go.components.Add(c);
            if (!building && go.activeInHierarchy)
            {
                c.m_Awoken = true; Call(c, "Awake");
                if (c is Behaviour b && b.enabled && go.activeInHierarchy) { b.m_OnEnableCalled = true; Call(c, "OnEnable"); }
            }
            return c;
        }

        /// <summary>
        /// Destruction happens at once in this stub: OnDisable runs and the object is gone before
        /// the call returns. No OnDestroy message is ever sent. Unity delays destruction until
        /// after the current Update loop and calls OnDestroy.
        /// </summary>
        internal static void Destroy(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform); else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.m_OnEnableCalled) { b.m_OnEnableCalled = false; Call(c, "OnDisable"); }
                c.m_Destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.m_Destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (var c in go.components) c.m_Destroyed = true;
            foreach (var r in coroutines) if (r.owner.m_GameObject == go) r.done = true;
            foreach (var child in go.transform.m_Children) MarkDestroyed(child.gameObject);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            // Only references held directly in a field are redirected to the copy. References
            // inside arrays or lists still point at the source objects, whereas Unity's
            // Instantiate remaps those too.
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.m_Active = original.m_Active;
            if (copy.activeInHierarchy) Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name) { tag = src.tag, layer = src.layer, m_Active = parent == null ? false : src.m_Active };
            if (src.transform is RectTransform) AddComponent(go, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                // This is a shallow copy: arrays, lists and other reference fields are shared with
                // the source component. Unity's Instantiate gives the copy its own serialized
                // data.
                var copy = (Component)c.CloneRaw();
                copy.m_GameObject = go; copy.m_Awoken = copy.m_Started = false;
                if (copy is Behaviour b) b.m_OnEnableCalled = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.m_Children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (var i in invokes) if (i.owner == owner && i.method == method) i.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; return; }
            c.frame = frame;
            // Any yield other than WaitForSeconds, including a Coroutine or an IEnumerator,
            // resumes on the next frame here. Unity waits for a yielded coroutine to finish and
            // runs a yielded IEnumerator as a nested coroutine.
            c.wakeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }
    }

    /// <summary>Gives the fields Unity's serializer never leaves null their empty values when a component is added.</summary>
    static class Serializer
    {
        internal static void Fill(object o, int depth)
        {
            for (var t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    var ft = f.FieldType;
                    var v = f.GetValue(o);
                    if (v == null)
                    {
                        if (ft == typeof(string)) v = "";
                        else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || Plain(ft)) v = Activator.CreateInstance(ft);
                        if (v != null) f.SetValue(o, v);
                    }
                    if (v is Array a && Plain(ft.GetElementType()))
                        for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(ft.GetElementType()), i);
                    if (v != null && Plain(ft) && depth < 3) Fill(v, depth + 1);
                }
            }
        }

        static bool Plain(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
        }
    }
}
