// A plain stand-in for the Unity engine (not the engine): the part that runs the world. Host is
// the only API Unity lacks: the program that plays Unity's part runs frames, registers assets and
// scenes and builds prefabs with it. Engine (internal) keeps the objects and does the lifecycle,
// SendMessage, coroutines, Instantiate's deep copy and the deferred destruction.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.Playables;

namespace UnityEngine
{
    /// <summary>
    /// What the host (example program, tests) uses to play Unity's part. Prefabs: Host.NewPrefab
    /// makes an asset root; objects parented under it (SetParent before AddComponent) are part of
    /// the asset, which never runs Awake/OnEnable/Update and is not found by tag lookups.
    /// </summary>
    public static class Host
    {
        private const float DefaultFrameLength = 1f / 30f;

        private static string s_PlayerPrefsFolder = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs");

        /// <summary>Real seconds per frame (default 1/30).</summary>
        public static float FrameLength { get; set; } = DefaultFrameLength;

        /// <summary>Every error and exception logged (Debug.LogError / LogException) since Reset.</summary>
        public static List<string> Errors { get; } = new List<string>();

        /// <summary>What Application.systemLanguage reports (default English).</summary>
        public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>What Debug.isDebugBuild reports (default false: a release player).</summary>
        public static bool DebugBuild { get; set; }

        /// <summary>
        /// The folder of PlayerPrefs.json (default: PlayerPrefs/ beside the program). Setting it
        /// drops the preferences in memory; they are read again from the new folder when used.
        /// </summary>
        public static string PlayerPrefsFolder {
            get { return s_PlayerPrefsFolder; }
            set {
                s_PlayerPrefsFolder = value;
                PlayerPrefs.s_Values = null;
            }
        }

        public static void SetScreen(int width, int height)
        {
            Screen.s_Width = width;
            Screen.s_Height = height;
        }

        /// <summary>
        /// One frame: advance time; pending scene load; Start; Update; coroutines waiting on null or
        /// WaitForSeconds; coroutines waiting on WaitForEndOfFrame; deferred destruction.
        /// </summary>
        public static void RunFrame()
        {
            Time.s_FrameCount++;
            Time.s_RealTime += FrameLength;
            Time.s_DeltaTime = FrameLength * Time.s_TimeScale;
            Time.s_Time += Time.s_DeltaTime;
            Engine.LoadPendingScene();
            Engine.StartAndUpdate();
            Engine.ResumeCoroutines(false);
            Engine.ResumeCoroutines(true);
            Engine.DestroyPending();
        }

        /// <summary>Runs as many frames as make up the seconds (rounded up).</summary>
        public static void RunSeconds(float seconds)
        {
            int frames = (int)System.Math.Ceiling(seconds / FrameLength - 1e-4);
            for (int i = 0; i < frames; i++) {
                RunFrame();
            }
        }

        /// <summary>Resources.Load(path) returns this asset (a prefab, a texture, ...).</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            Resources.s_Registered[path] = asset;
        }

        /// <summary>SceneManager.LoadScene(name) runs this builder to make the scene's objects.</summary>
        public static void RegisterScene(string name, System.Action build)
        {
            Engine.s_Scenes[name] = build;
        }

        /// <summary>A new prefab asset root: not in the scene; Instantiate makes live copies.</summary>
        public static GameObject NewPrefab(string name)
        {
            return new GameObject(name) { m_IsPrefab = true };
        }

        /// <summary>How long the director's timeline lasts (default 1 s).</summary>
        public static void SetDuration(PlayableDirector director, float seconds)
        {
            director.m_Duration = seconds;
        }

        /// <summary>How long the system stays alive after Play (default 1 s; infinity loops).</summary>
        public static void SetDuration(ParticleSystem particleSystem, float seconds)
        {
            particleSystem.m_Duration = seconds;
        }

        /// <summary>The triggers set on the animator, in order.</summary>
        public static IReadOnlyList<string> Triggers(Animator animator)
        {
            return animator.m_Triggers;
        }

        /// <summary>
        /// A fresh world: every object is gone (no game code runs for it), assets and scenes are
        /// forgotten, time restarts with timeScale 1, the screen is 1080x1920, the language English,
        /// a release player, Errors is empty and PlayerPrefs are read again from PlayerPrefsFolder
        /// (kept).
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Engine.s_Objects) {
                go.m_Destroyed = true;
            }
            foreach (Component c in Engine.s_Components) {
                c.m_Destroyed = true;
            }
            Engine.s_Objects.Clear();
            Engine.s_Components.Clear();
            Engine.s_Coroutines.Clear();
            Engine.s_PendingDestroy.Clear();
            Engine.s_Scenes.Clear();
            Engine.s_PendingScene = null;
            Engine.s_Suspend = 0;
            Resources.s_Registered.Clear();
            Resources.s_DataAssets.Clear();
            UI.Graphic.s_DefaultMaterial = null;
            Time.s_FrameCount = 0;
            Time.s_Time = Time.s_RealTime = 0.0;
            Time.s_DeltaTime = 0f;
            Time.s_TimeScale = 1f;
            FrameLength = DefaultFrameLength;
            Random.s_Random = new System.Random(0);
            SetScreen(1080, 1920);
            SystemLanguage = SystemLanguage.English;
            DebugBuild = false;
            PlayerPrefs.s_Values = null;
            Errors.Clear();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, System.Action> s_Scenes = new Dictionary<string, System.Action>();
        internal static string s_PendingScene;
        // Above 0 while a scene builder runs: Awake/OnEnable wait until the scene is built.
        internal static int s_Suspend;

        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(System.Type, string), MethodInfo[]> s_Methods = new Dictionary<(System.Type, string), MethodInfo[]>();

        /// <summary>Active in the hierarchy of the scene (not a prefab asset), not being destroyed.</summary>
        internal static bool IsLive(GameObject go)
        {
            for (Transform t = go.m_Transform; t is not null; t = t.m_Parent) {
                GameObject g = t.m_GameObject;
                if (!g.m_ActiveSelf || g.m_Destroyed || g.m_Dying || (t.m_Parent is null && g.m_IsPrefab)) {
                    return false;
                }
            }
            return true;
        }

        // ---- lifecycle ----

        /// <summary>
        /// Brings the object and its children in line with whether they are live: Awake (once) and
        /// OnEnable for live components, OnDisable (and their coroutines stop) for the others.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            if (s_Suspend > 0 || go.m_Destroyed) {
                return;
            }
            foreach (Component c in go.m_Components.ToArray()) {
                if (c.m_Destroyed) {
                    continue;
                }
                if (IsLive(go)) {
                    if (!c.m_Awoken) {
                        c.m_Awoken = true;
                        c.EngineAwake();
                    }
                    if (!c.m_Enabled && !c.m_Destroyed && IsLive(go)) {
                        c.m_Enabled = true;
                        c.EngineEnable();
                    }
                }
                else if (c.m_Enabled) {
                    c.m_Enabled = false;
                    StopCoroutines(c);
                    c.EngineDisable();
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) {
                Refresh(child.m_GameObject);
            }
        }

        internal static void StartAndUpdate()
        {
            Component[] components = s_Components.ToArray();
            foreach (Component c in components) {
                if (c.m_Enabled && !c.m_Started && !c.m_Destroyed) {
                    c.m_Started = true;
                    c.EngineStart();
                }
            }
            foreach (Component c in components) {
                if (c.m_Enabled && c.m_Started && !c.m_Destroyed) {
                    c.EngineUpdate();
                }
            }
        }

        // All methods of that name with at most one parameter, most-derived declaration first,
        // from the script's class up to (not including) MonoBehaviour.
        private static MethodInfo[] Methods(System.Type type, string name)
        {
            if (!s_Methods.TryGetValue((type, name), out MethodInfo[] found)) {
                var list = new List<MethodInfo>();
                for (System.Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
                    foreach (MethodInfo m in t.GetMethods(Declared)) {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !m.ContainsGenericParameters) {
                            list.Add(m);
                        }
                    }
                }
                s_Methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        internal static MethodInfo FindMethod(System.Type type, string name, int parameters)
        {
            foreach (MethodInfo m in Methods(type, name)) {
                if (m.GetParameters().Length == parameters) {
                    return m;
                }
            }
            return null;
        }

        private static void Invoke(MethodInfo m, object target, object[] args)
        {
            try {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        /// <summary>Calls the script's message method (Awake, Update, ...) if it declares or inherits one.</summary>
        internal static void CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m != null) {
                Invoke(m, mb, null);
            }
        }

        // ---- SendMessage ----

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
        {
            int received = Deliver(go, name, value, hasValue, broadcast);
            if (received == 0 && options == SendMessageOptions.RequireReceiver) {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        private static int Deliver(GameObject go, string name, object value, bool hasValue, bool broadcast)
        {
            if (!IsLive(go)) {
                return 0;
            }
            int received = 0;
            foreach (Component c in go.m_Components.ToArray()) {
                if (!(c is MonoBehaviour) || c.m_Destroyed) {
                    continue;
                }
                MethodInfo[] candidates = Methods(c.GetType(), name);
                if (candidates.Length == 0) {
                    continue;
                }
                received++;
                MethodInfo target = null;
                foreach (MethodInfo m in candidates) {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))) {
                        target = m;
                        break;
                    }
                }
                if (target == null) {
                    Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + "\n"
                        + (hasValue ? "Calling function " + name + " with a parameter of type " + (value?.GetType().Name ?? "null")
                            + " that the function does not take." : "Calling function " + name + " with no parameters but the function requires 1."));
                    continue;
                }
                Invoke(target, c, target.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (broadcast) {
                foreach (Transform child in go.m_Transform.m_Children.ToArray()) {
                    received += Deliver(child.m_GameObject, name, value, hasValue, true);
                }
            }
            return received;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) {
                return null;
            }
            if (!IsLive(owner.m_GameObject) || owner.m_Destroyed) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try {
                more = co.m_Routine.MoveNext();
            }
            catch (System.Exception e) {
                Debug.LogException(e);
                more = false;
            }
            if (!more) {
                co.m_Done = true;
            }
            if (co.m_Done) {
                return;
            }
            object current = co.m_Routine.Current;
            if (current is WaitForSeconds w) {
                co.m_Wait = Coroutine.Wait.Seconds;
                co.m_Until = Time.s_Time + w.m_Seconds;
            }
            else if (current is WaitForEndOfFrame) {
                co.m_Wait = Coroutine.Wait.EndOfFrame;
            }
            else {
                co.m_Wait = Coroutine.Wait.NextFrame;
                co.m_Frame = Time.s_FrameCount;
            }
        }

        /// <summary>Steps the coroutines due now: end-of-frame ones, or those on null / WaitForSeconds.</summary>
        internal static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray()) {
                if (co.m_Done) {
                    continue;
                }
                bool due = endOfFrame ? co.m_Wait == Coroutine.Wait.EndOfFrame
                    : co.m_Wait == Coroutine.Wait.NextFrame ? co.m_Frame < Time.s_FrameCount
                    : co.m_Wait == Coroutine.Wait.Seconds && Time.s_Time >= co.m_Until - 1e-6;
                if (due) {
                    Step(co);
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        private static void StopCoroutines(Component c)
        {
            foreach (Coroutine co in s_Coroutines) {
                if (ReferenceEquals(co.m_Owner, c)) {
                    co.m_Done = true;
                }
            }
        }

        // ---- destruction and scenes ----

        internal static void Destroy(Object obj)
        {
            if (!Object.IsNull(obj) && !s_PendingDestroy.Exists(o => ReferenceEquals(o, obj))) {
                s_PendingDestroy.Add(obj);
            }
        }

        internal static void DestroyPending()
        {
            for (int round = 0; s_PendingDestroy.Count > 0 && round < 100; round++) {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch) {
                    DestroyNow(o);
                }
            }
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
        }

        /// <summary>OnDisable, then OnDestroy (for awoken components), then gone: it compares equal to null.</summary>
        private static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) {
                return;
            }
            if (obj is GameObject go) {
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all) {
                    g.m_Dying = true;
                }
                Refresh(go);
                foreach (GameObject g in all) {
                    foreach (Component c in g.m_Components.ToArray()) {
                        if (c.m_Awoken && !c.m_Destroyed) {
                            c.EngineDestroy();
                        }
                    }
                }
                go.m_Transform.m_Parent?.m_Children.RemoveAll(t => ReferenceEquals(t, go.m_Transform));
                foreach (GameObject g in all) {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) {
                        c.m_Destroyed = true;
                        StopCoroutines(c);
                    }
                }
            }
            else if (obj is Transform) {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c) {
                if (c.m_Enabled) {
                    c.m_Enabled = false;
                    StopCoroutines(c);
                    c.EngineDisable();
                }
                if (c.m_Awoken) {
                    c.EngineDestroy();
                }
                c.m_Destroyed = true;
                StopCoroutines(c);
                c.m_GameObject.m_Components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else {
                obj.m_Destroyed = true;
            }
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) {
                Collect(child.m_GameObject, all);
            }
        }

        /// <summary>
        /// At the start of a frame: destroys the scene's root objects not kept by DontDestroyOnLoad,
        /// runs the scene's builder with the lifecycle held back, then wakes the built objects.
        /// </summary>
        internal static void LoadPendingScene()
        {
            if (s_PendingScene == null) {
                return;
            }
            string scene = s_PendingScene;
            s_PendingScene = null;
            foreach (GameObject go in s_Objects.ToArray()) {
                if (!go.m_Destroyed && go.m_Transform.m_Parent is null && !go.m_IsPrefab && !go.m_DontDestroy) {
                    DestroyNow(go);
                }
            }
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
            s_Suspend++;
            try {
                s_Scenes[scene]();
            }
            catch (System.Exception e) {
                Debug.LogException(e);
            }
            finally {
                s_Suspend--;
            }
            foreach (GameObject go in s_Objects.ToArray()) {
                if (go.m_Transform.m_Parent is null) {
                    Refresh(go);
                }
            }
        }

        // ---- Instantiate ----

        /// <summary>
        /// Deep copy of a GameObject (or of the object a component is on): hierarchy, components,
        /// their serialized fields, references inside the copied hierarchy remapped to the copies.
        /// Awake/OnEnable of the copy run once it is complete (and parented).
        /// </summary>
        internal static Object Clone(Object original, Transform parent)
        {
            if (Object.IsNull(original)) {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source is null) {
                Object copy = original.ShallowCopy();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map) {
                if (pair.Key is Component c) {
                    CopyFields(c, pair.Value, map, 0);
                }
            }
            clone.m_Name = source.m_Name + "(Clone)";
            if (!Object.IsNull(parent)) {
                clone.m_Transform.m_Parent = parent;
                parent.m_Children.Add(clone.m_Transform);
            }
            Refresh(clone);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.m_Name) { m_Tag = source.m_Tag, m_ActiveSelf = source.m_ActiveSelf };
            if (source.m_Transform is RectTransform) {
                clone.m_Transform.ReplaceWith(new RectTransform());
            }
            map[source] = clone;
            map[source.m_Transform] = clone.m_Transform;
            foreach (Component c in source.m_Components) {
                if (!(c is Transform) && !c.m_Destroyed) {
                    var copy = (Component)System.Activator.CreateInstance(c.GetType(), true);
                    clone.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.m_Transform.m_Children) {
                Transform t = CloneTree(child.m_GameObject, map).m_Transform;
                t.m_Parent = clone.m_Transform;
                clone.m_Transform.m_Children.Add(t);
            }
            return clone;
        }

        private static bool IsEngineBase(System.Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        // Copies what Unity serializes: for scripts and plain [Serializable] classes their public
        // and [SerializeField] fields of serializable types; for built-in components their state.
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (System.Type t = source.GetType(); t != null && !IsEngineBase(t); t = t.BaseType) {
                bool builtIn = t.Namespace != null && t.Namespace.StartsWith("UnityEngine", System.StringComparison.Ordinal);
                foreach (FieldInfo f in t.GetFields(Declared)) {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(System.NonSerializedAttribute), false)) {
                        continue;
                    }
                    if (!builtIn && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) {
                        continue;
                    }
                    f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) {
                return value;
            }
            if (value is Object o) {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            System.Type type = value.GetType();
            if (value is System.Array array) {
                var copy = System.Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                var copy = (IList)System.Activator.CreateInstance(type);
                foreach (object item in (IList)value) {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (IsPlainSerializable(type)) {
                if (depth >= 10) {
                    return null;
                }
                object copy = System.Activator.CreateInstance(type, true);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        private static bool Serializable(System.Type t)
        {
            if (t.IsArray) {
                return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                return Serializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || IsPlainSerializable(t);
        }

        private static bool IsPlainSerializable(System.Type t)
        {
            return t.IsDefined(typeof(System.SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericTypeDefinition
                && !typeof(System.Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System", System.StringComparison.Ordinal));
        }
    }
}
