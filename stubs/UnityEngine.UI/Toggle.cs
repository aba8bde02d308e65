// Stand-in for the game engine (Unity)'s UI: Toggle, an on/off switch with a change event.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Stores on/off and fires onValueChanged only on a change; unlike Unity, it has no toggle
    /// group or checkmark.
    /// </summary>
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_isOn;
        private ToggleEvent m_onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value)
                {
                    return;
                }
                m_isOn = value;
                m_onValueChanged.Invoke(value);
            }
        }

        public ToggleEvent onValueChanged
        {
            get { return m_onValueChanged; }
            set { m_onValueChanged = value ?? new ToggleEvent(); }
        }
    }
}
