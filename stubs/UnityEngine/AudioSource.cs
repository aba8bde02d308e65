// Stand-in for the game engine (Unity): AudioSource, only whether it plays and its volume (no sound).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool m_isPlaying;
        private float m_volume = 1f;

        public bool isPlaying
        {
            get { return m_isPlaying; }
        }

        // Kept within 0..1.
        public float volume
        {
            get { return m_volume; }
            set { m_volume = value < 0f ? 0f : value > 1f ? 1f : value; }
        }

        public void Play()
        {
            m_isPlaying = true;
        }

        public void Stop()
        {
            m_isPlaying = false;
        }
    }
}
