// Stand-in for the game engine (Unity)'s UI: Dropdown, a list of text options and the selected index.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds the option texts, a selected index and a change event; no caption or list is drawn.
    /// </summary>
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            private string m_text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_text = text;
            }

            public string text
            {
                get { return m_text; }
                set { m_text = value; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> m_options = new List<OptionData>();
        private int m_value;
        private DropdownEvent m_onValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_options; }
            set { m_options = value ?? new List<OptionData>(); }
        }

        // Kept within 0..options.Count-1 when there are options.
        public int value
        {
            get { return m_value; }
            set { Set(value, true); }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_onValueChanged; }
            set { m_onValueChanged = value ?? new DropdownEvent(); }
        }

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

        private void Set(int input, bool sendCallback)
        {
            int newValue = input;
            // With no options the index is stored as given, unlike Unity, which ignores the set
            // while playing.
            if (m_options.Count > 0)
            {
                newValue = Math.Max(0, Math.Min(newValue, m_options.Count - 1));
            }
            if (newValue == m_value)
            {
                return;
            }
            m_value = newValue;
            if (sendCallback)
            {
                m_onValueChanged.Invoke(newValue);
            }
        }
    }
}
