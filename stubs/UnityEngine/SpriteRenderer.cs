// Stand-in for the game engine (Unity): SpriteRenderer, holding the sprite and tint to draw (no renderer).
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        private Sprite m_sprite;
        private Color m_color = Color.white;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }
    }
}
