// Stand-in for the game engine (Unity)'s UI: Slider, a clamped value with a change event.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps a float clamped to minValue..maxValue and rounded when wholeNumbers is set; changing
    /// either bound or the rounding re-applies them, and onValueChanged fires only on a real
    /// change.
    /// </summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_minValue = 0f;
        private float m_maxValue = 1f;
        private bool m_wholeNumbers;
        private float m_value;
        private SliderEvent m_onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return m_minValue; }
            set
            {
                m_minValue = value;
                Set(m_value);
            }
        }

        public float maxValue
        {
            get { return m_maxValue; }
            set
            {
                m_maxValue = value;
                Set(m_value);
            }
        }

        public bool wholeNumbers
        {
            get { return m_wholeNumbers; }
            set
            {
                m_wholeNumbers = value;
                Set(m_value);
            }
        }

        public float value
        {
            get { return m_value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged
        {
            get { return m_onValueChanged; }
            set { m_onValueChanged = value ?? new SliderEvent(); }
        }

        private void Set(float input)
        {
            float newValue = input;
            if (newValue < m_minValue)
            {
                newValue = m_minValue;
            }
            else if (newValue > m_maxValue)
            {
                newValue = m_maxValue;
            }
            if (m_wholeNumbers)
            {
                newValue = (float)Math.Round(newValue);
            }
            if (newValue == m_value)
            {
                return;
            }
            m_value = newValue;
            m_onValueChanged.Invoke(newValue);
        }
    }
}
