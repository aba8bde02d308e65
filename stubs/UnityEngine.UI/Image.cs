// Stand-in for the game engine (Unity)'s UI: Image, a Graphic showing a Sprite.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private Sprite m_sprite;
        private bool m_preserveAspect;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }

        public bool preserveAspect
        {
            get { return m_preserveAspect; }
            set { m_preserveAspect = value; }
        }
    }
}
