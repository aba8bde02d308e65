// Stand-in for the game engine (Unity): the UI event system, asked whether a touch is over UI.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// The enabled event system of the scene.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                foreach (EventSystem system in Engine.FindAll<EventSystem>())
                {
                    if (system.enabled)
                    {
                        return system;
                    }
                }
                return null;
            }
        }

        public bool IsPointerOverGameObject()
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.m_overUI)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == pointerId && touch.m_overUI)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
