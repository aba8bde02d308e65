// Stand-in for the game engine (Unity)'s UI: InputField, holding the text typed in.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        private string m_text = string.Empty;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }
    }
}
