// Stand-in for the game engine (Unity)'s UI: Graphic, base of visible UI elements (colour only, no renderer).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Color m_color = Color.white;

        public virtual Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }
    }
}
