// Stand-in for the game engine (Unity)'s audio: AudioMixer, keeping exposed float parameters by name.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            if (name == null)
            {
                return false;
            }
            m_floats[name] = value;
            return true;
        }

        // False when the parameter has never been set.
        public bool GetFloat(string name, out float value)
        {
            if (name == null)
            {
                value = 0f;
                return false;
            }
            return m_floats.TryGetValue(name, out value);
        }
    }
}
