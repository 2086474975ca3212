// A plain stand-in for the Unity engine (not the engine): the built-in components and assets of
// UnityEngine that the scripts use (Camera, Animator, AudioSource, Renderer, ParticleSystem,
// Material, Texture, Sprite, AudioClip). They draw and sound nothing; they keep what is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal float m_FieldOfView = 60f;

        public float fieldOfView {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        /// <summary>The camera of the first active scene object tagged "MainCamera", else null.</summary>
        public static Camera main {
            get {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
                    Camera c = go.GetComponent<Camera>();
                    if (c is not null) {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>Plays nothing; keeps the parameters (GetBool) and the triggers set (Host.Triggers).</summary>
    public class Animator : Behaviour
    {
        internal float m_Speed = 1f;
        [System.NonSerialized] internal Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        [System.NonSerialized] internal List<string> m_Triggers = new List<string>();

        public float speed {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            m_Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return m_Bools.TryGetValue(name, out bool v) && v;
        }
    }

    /// <summary>Sounds nothing: isPlaying from Play until Stop.</summary>
    public class AudioSource : Behaviour
    {
        internal AudioClip m_Clip;
        internal float m_Volume = 1f;
        [System.NonSerialized] internal bool m_IsPlaying;

        public AudioClip clip {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        public bool isPlaying {
            get { return m_IsPlaying; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }

    public class Renderer : Component
    {
        internal Material m_Material;
        [System.NonSerialized] internal bool m_Instanced;

        /// <summary>
        /// This renderer's own material: the first read makes a copy of the assigned one (or a new
        /// one); an assigned material is used as it is.
        /// </summary>
        public Material material {
            get {
                if (!m_Instanced) {
                    m_Material = m_Material is null ? new Material() : new Material(m_Material);
                    m_Material.name += " (Instance)";
                    m_Instanced = true;
                }
                return m_Material;
            }
            set {
                m_Material = value;
                m_Instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>
    /// Emits nothing. It plays from Play (or from activation: Unity's "play on awake") until Pause
    /// or until its duration (1 s of scaled time unless Host.SetDuration says otherwise) has run.
    /// </summary>
    public class ParticleSystem : Component
    {
        internal float m_Duration = 1f;
        [System.NonSerialized] internal bool m_Playing;
        [System.NonSerialized] internal double m_StartTime;

        internal override void EngineEnable()
        {
            Play();
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.s_Time;
        }

        public void Pause()
        {
            m_Playing = false;
        }

        /// <summary>Playing and within its duration; withChildren also asks the child systems.</summary>
        public bool IsAlive(bool withChildren)
        {
            if (m_Playing && Time.s_Time - m_StartTime < m_Duration - 1e-6) {
                return true;
            }
            if (withChildren) {
                foreach (Transform child in transform.m_Children) {
                    ParticleSystem ps = child.GetComponent<ParticleSystem>();
                    if (ps is not null && ps.IsAlive(true)) {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>A material: keeps its colours, floats and main texture.</summary>
    public class Material : Object
    {
        internal Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        internal Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        internal Texture m_MainTexture;

        public Material()
        {
        }

        public Material(Material source)
        {
            m_Name = source.m_Name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_MainTexture = source.m_MainTexture;
        }

        /// <summary>The "_Color" property.</summary>
        public Color color {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture {
            get { return m_MainTexture; }
            set { m_MainTexture = value; }
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        /// <summary>White when the colour was never set.</summary>
        public Color GetColor(string name)
        {
            return m_Colors.TryGetValue(name, out Color c) ? c : Color.white;
        }

        public void SetFloat(string name, float value)
        {
            m_Floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return m_Floats.TryGetValue(name, out float f) ? f : 0f;
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
