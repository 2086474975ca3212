// A plain stand-in for the Unity engine (not the engine): the object model of UnityEngine, i.e.
// Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform and
// RectTransform, with Unity's fake null, tags, activation, SendMessage and coroutines. The frame
// loop, lifecycle calls, cloning and destruction live in UnityEngine.Host.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HeaderAttribute : System.Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null (Unity's fake null).
    /// </summary>
    public class Object
    {
        internal string m_Name = "";
        internal bool m_Destroyed;

        public string name {
            get {
                var c = this as Component;
                return c is not null && c.m_GameObject is not null ? c.m_GameObject.m_Name : m_Name;
            }
            set {
                var c = this as Component;
                if (c is not null && c.m_GameObject is not null) {
                    c.m_GameObject.m_Name = value;
                }
                else {
                    m_Name = value;
                }
            }
        }

        internal static bool IsNull(Object o)
        {
            return o is null || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other is null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Clone(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Engine.Clone(original, parent);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent);
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (IsNull(go)) {
                return;
            }
            if (go.m_Transform.m_Parent is not null) {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroy = true;
        }

        /// <summary>The first component of that type on an active scene object, else null.</summary>
        public static Object FindObjectOfType(System.Type type)
        {
            foreach (Component c in Engine.s_Components) {
                if (!c.m_Destroyed && type.IsInstanceOfType(c) && Engine.IsLive(c.m_GameObject)) {
                    return c;
                }
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        // Lifecycle state kept by the engine: Awake ran, enabled (OnEnable ran), Start ran.
        internal bool m_Awoken, m_Enabled, m_Started;

        public GameObject gameObject {
            get { return m_GameObject; }
        }

        public Transform transform {
            get { return m_GameObject.m_Transform; }
        }

        public string tag {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            m_GameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_GameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_GameObject.SendMessage(methodName, options);
        }

        // Engine hooks; MonoBehaviour turns them into the script's message methods.
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineStart() { }
        internal virtual void EngineUpdate() { }
        internal virtual void EngineDestroy() { }
    }

    /// <summary>
    /// Behaviour here has no enabled property, unlike Unity's, so a single component cannot be
    /// switched off; only activating or deactivating its GameObject affects it.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal override void EngineAwake() { Engine.CallMessage(this, "Awake"); }
        internal override void EngineEnable() { Engine.CallMessage(this, "OnEnable"); }
        internal override void EngineDisable() { Engine.CallMessage(this, "OnDisable"); }
        internal override void EngineStart() { Engine.CallMessage(this, "Start"); }
        internal override void EngineUpdate() { Engine.CallMessage(this, "Update"); }
        internal override void EngineDestroy() { Engine.CallMessage(this, "OnDestroy"); }

        /// <summary>Runs the routine up to its first yield now; null if the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>Starts a parameterless IEnumerator method of this script by name.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal string m_Tag = "Untagged";
        internal bool m_ActiveSelf = true;
        // A prefab asset root (Host.NewPrefab): it and its children are not in the scene.
        internal bool m_IsPrefab;
        internal bool m_DontDestroy;
        // Set while its destruction runs, so it counts as inactive.
        internal bool m_Dying;

        public GameObject(string name)
        {
            m_Name = name;
            Attach(new Transform());
            Engine.s_Objects.Add(this);
        }

        /// <summary>
        /// With typeof(RectTransform) among the types the object gets a RectTransform (a UI object).
        /// </summary>
        public GameObject(string name, params System.Type[] components) : this(name)
        {
            foreach (System.Type t in components) {
                AddComponent(t);
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            if (c is Transform t) {
                m_Transform = t;
                m_Components.Insert(0, t);
            }
            else {
                m_Components.Add(c);
            }
            Engine.s_Components.Add(c);
        }

        public string tag {
            get { return m_Tag; }
            // Any string is accepted here, unlike Unity, which throws when the tag is not defined
            // in the tag manager.
            set { m_Tag = value; }
        }

        public Transform transform {
            get { return m_Transform; }
        }

        public GameObject gameObject {
            get { return this; }
        }

        public bool activeSelf {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy {
            get {
                for (Transform t = m_Transform; t is not null; t = t.m_Parent) {
                    if (!t.m_GameObject.m_ActiveSelf) {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) {
                return;
            }
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) {
                if (c is T found && !c.m_Destroyed) {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component; on an active scene object its Awake and OnEnable run now. Adding a
        /// RectTransform replaces the Transform (the object becomes a UI object).
        /// </summary>
        public Component AddComponent(System.Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) {
                    m_Transform.ReplaceWith(new RectTransform());
                }
                return m_Transform;
            }
            var c = (Component)System.Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, null, false, options, false);
        }

        /// <summary>SendMessage to this object and every active child below it.</summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, parameter, true, options, true);
        }

        /// <summary>An active scene object with that tag, else null.</summary>
        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException.
            foreach (GameObject go in Engine.s_Objects) {
                if (go.m_Tag == tag && Engine.IsLive(go)) {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws a
            // UnityException.
            var found = new List<GameObject>();
            foreach (GameObject go in Engine.s_Objects) {
                if (go.m_Tag == tag && Engine.IsLive(go)) {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Position, rotation and scale relative to the parent; world values are composed through the
    /// parent chain. Enumerating it yields a snapshot of the children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [System.NonSerialized] internal Transform m_Parent;
        [System.NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localEulerAngles {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 localScale {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position {
            get { return m_Parent is null ? m_LocalPosition : m_Parent.LocalToWorld(m_LocalPosition); }
            set { m_LocalPosition = m_Parent is null ? value : m_Parent.WorldToLocal(value); }
        }

        public Quaternion rotation {
            get { return m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        internal Vector3 lossyScale {
            get {
                Vector3 s = m_LocalScale;
                return m_Parent is null ? s : Vector3.Scale(m_Parent.lossyScale, s);
            }
        }

        // A point in this transform's space, expressed in world space.
        internal Vector3 LocalToWorld(Vector3 p)
        {
            p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent is null ? p : m_Parent.LocalToWorld(p);
        }

        internal Vector3 WorldToLocal(Vector3 p)
        {
            if (m_Parent is not null) {
                p = m_Parent.WorldToLocal(p);
            }
            p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return Vector3.Divide(p, m_LocalScale);
        }

        /// <summary>Setting it keeps the world position and rotation (SetParent(p, true)).</summary>
        public Transform parent {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (IsNull(parent)) {
                parent = null;
            }
            for (Transform t = parent; t is not null; t = t.m_Parent) {
                if (ReferenceEquals(t, this)) {
                    Debug.LogError("SetParent: a transform cannot be its own ancestor (" + name + ")");
                    return;
                }
            }
            Vector3 worldPos = position, worldScale = lossyScale;
            Quaternion worldRot = rotation;
            m_Parent?.m_Children.RemoveAll(c => ReferenceEquals(c, this));
            m_Parent = parent;
            parent?.m_Children.Add(this);
            if (worldPositionStays) {
                position = worldPos;
                rotation = worldRot;
                m_LocalScale = parent is null ? worldScale : Vector3.Divide(worldScale, parent.lossyScale);
            }
            Engine.Refresh(m_GameObject);
        }

        /// <summary>A child by name or by a path "a/b/c"; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/')) {
                if (part.Length == 0) {
                    continue;
                }
                Transform next = null;
                foreach (Transform c in current.m_Children) {
                    if (c.m_GameObject.m_Name == part) {
                        next = c;
                        break;
                    }
                }
                if (next is null) {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (Vector3.Dot(forward, forward) > 1e-12f) {
                rotation = Quaternion.LookRotation(forward, Vector3.up);
            }
        }

        /// <summary>Rotates by Euler angles about the local axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        /// <summary>Rotates about the world axis through the world point.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        // Puts another transform (a RectTransform) in this one's place, with its values and links.
        internal void ReplaceWith(Transform t)
        {
            t.m_LocalPosition = m_LocalPosition;
            t.m_LocalRotation = m_LocalRotation;
            t.m_LocalScale = m_LocalScale;
            t.m_Parent = m_Parent;
            if (m_Parent is not null) {
                m_Parent.m_Children[m_Parent.m_Children.FindIndex(c => ReferenceEquals(c, this))] = t;
            }
            t.m_Children = m_Children;
            foreach (Transform c in m_Children) {
                c.m_Parent = t;
            }
            GameObject go = m_GameObject;
            go.m_Components.RemoveAt(0);
            Engine.s_Components.RemoveAll(c => ReferenceEquals(c, this));
            m_Destroyed = true;
            go.Attach(t);
        }
    }

    /// <summary>The transform of a UI object.</summary>
    public class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta;

        internal RectTransform()
        {
        }

        public Vector2 sizeDelta {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }
    }
}
