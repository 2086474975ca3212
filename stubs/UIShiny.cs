// Stand-in for Coffee.UIExtensions.UIShiny (a UI shine effect, i.e. rendering): a plain stand-in
// component that keeps the values set on it and draws nothing.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIShiny : MonoBehaviour
    {
        [SerializeField] private float m_Location;
        [SerializeField] private bool m_Play;

        public float location {
            get { return m_Location; }
            set { m_Location = value; }
        }

        public bool play {
            get { return m_Play; }
            set { m_Play = value; }
        }
    }
}
