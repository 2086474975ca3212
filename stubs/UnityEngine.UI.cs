// A plain stand-in for the Unity engine (not the engine): the UnityEngine.UI part the scripts use
// (Graphic, Image, Text, CanvasScaler). Nothing is drawn; the components keep what is set.
namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        // Unity's default UI material, shared by every graphic that has none of its own.
        internal static Material s_DefaultMaterial;

        internal Color m_Color = Color.white;
        internal Material m_Material;

        public Color color {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>The assigned material, else the shared default UI material.</summary>
        public Material material {
            get { return m_Material ?? (s_DefaultMaterial ?? (s_DefaultMaterial = new Material { name = "Default UI Material" })); }
            set { m_Material = value; }
        }
    }

    public class Image : Graphic
    {
        internal Sprite m_Sprite;

        public Sprite sprite {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class Text : Graphic
    {
        internal string m_Text = "";

        public string text {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class CanvasScaler : Behaviour
    {
        internal float m_MatchWidthOrHeight;

        public float matchWidthOrHeight {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }
}
