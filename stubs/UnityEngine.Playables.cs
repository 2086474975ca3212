// A plain stand-in for the Unity engine (not the engine): the UnityEngine.Playables part the scripts
// use. A PlayableDirector plays for a duration (Host.SetDuration, 1 s by default) of scaled game
// time; a custom clip (a PlayableAsset subclass) assigned as its playableAsset gets CreatePlayable
// and its behaviour the Timeline callbacks at the start, on each frame and at the end.
namespace UnityEngine.Playables
{
    public enum PlayState
    {
        Paused = 0,
        Playing = 1,
    }

    public struct PlayableGraph
    {
    }

    public struct FrameData
    {
    }

    public struct Playable
    {
        internal PlayableBehaviour m_Behaviour;
    }

    public abstract class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void OnGraphStop(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void PrepareFrame(Playable playable, FrameData info) { }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        internal T m_Behaviour;

        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            return new ScriptPlayable<T> { m_Behaviour = template ?? new T() };
        }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            return new Playable { m_Behaviour = playable.m_Behaviour };
        }
    }

    /// <summary>
    /// state is Playing from Play() until its duration has run in scaled game time (counted from
    /// the frame after Play), then Paused. While its object is inactive the time stands still.
    /// </summary>
    public class PlayableDirector : Behaviour
    {
        internal PlayableAsset m_PlayableAsset;
        internal float m_Duration = 1f;
        [System.NonSerialized] internal PlayState m_State = PlayState.Paused;
        [System.NonSerialized] internal double m_Time;
        [System.NonSerialized] internal int m_PlayFrame;
        [System.NonSerialized] internal Playable m_Playable;

        public PlayableAsset playableAsset {
            get { return m_PlayableAsset; }
            set { m_PlayableAsset = value; }
        }

        public PlayState state {
            get { return m_State; }
        }

        public void Play()
        {
            if (m_State == PlayState.Playing) {
                return;
            }
            m_State = PlayState.Playing;
            m_Time = 0.0;
            m_PlayFrame = Time.s_FrameCount;
            m_Playable = new Playable();
            if (m_PlayableAsset is not null) {
                try {
                    m_Playable = m_PlayableAsset.CreatePlayable(new PlayableGraph(), gameObject);
                }
                catch (System.Exception e) {
                    Debug.LogException(e);
                }
            }
            Call(b => b.OnGraphStart(m_Playable));
            Call(b => b.OnBehaviourPlay(m_Playable, new FrameData()));
            Call(b => b.PrepareFrame(m_Playable, new FrameData()));
        }

        internal override void EngineUpdate()
        {
            if (m_State != PlayState.Playing || m_PlayFrame == Time.s_FrameCount) {
                return;
            }
            m_Time += Time.s_DeltaTime;
            if (m_Time < m_Duration - 1e-5) {
                Call(b => b.PrepareFrame(m_Playable, new FrameData()));
                return;
            }
            m_State = PlayState.Paused;
            Call(b => b.OnBehaviourPause(m_Playable, new FrameData()));
            Call(b => b.OnGraphStop(m_Playable));
        }

        private void Call(System.Action<PlayableBehaviour> callback)
        {
            if (m_Playable.m_Behaviour == null) {
                return;
            }
            try {
                callback(m_Playable.m_Behaviour);
            }
            catch (System.Exception e) {
                Debug.LogException(e);
            }
        }
    }
}
