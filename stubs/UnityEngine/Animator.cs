// Stand-in for the game engine (Unity): Animator, remembering the state last played and the bool parameters set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Shared by all animators: hash -> name, so Play(hash) can record the name.
        private static readonly Dictionary<int, string> s_hashNames = new Dictionary<int, string>();

        private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        private string m_currentState;
        private float m_speed = 1f;

        // Name of the state last played; null before any Play ("#<hash>" for a hash never made by StringToHash).
        public string CurrentState
        {
            get { return m_currentState; }
        }

        public float speed
        {
            get { return m_speed; }
            set { m_speed = value; }
        }

        // FNV-1a over the name's chars: stable across runs.
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash ^= c;
                hash *= 16777619;
            }
            int result = unchecked((int)hash);
            s_hashNames[result] = name;
            return result;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_currentState = stateName;
        }

        public void Play(int stateNameHash)
        {
            m_currentState = s_hashNames.TryGetValue(stateNameHash, out string name) ? name : "#" + stateNameHash;
        }

        public void SetBool(string name, bool value)
        {
            m_bools[name] = value;
        }

        // False for a parameter never set.
        public bool GetBool(string name)
        {
            return m_bools.TryGetValue(name, out bool value) && value;
        }
    }
}
