// Stand-in for TextMesh Pro (Unity text package): TMP_Text, base of the text components (text and colour, no renderer).
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        private string m_text = string.Empty;
        private Color m_color = Color.white;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public virtual Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }
    }
}
