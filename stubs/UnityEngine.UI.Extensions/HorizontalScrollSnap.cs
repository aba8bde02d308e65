// Stand-in for the UI Extensions package (open-source Unity UI add-ons): HorizontalScrollSnap, pages shown one at a time.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        private int m_currentPage;

        // The page shown, 0-based.
        public int CurrentPage
        {
            get { return m_currentPage; }
        }

        private void Start()
        {
            ShowPage(m_currentPage);
        }

        public void GoToScreen(int screenIndex)
        {
            ShowPage(screenIndex);
        }

        public void GoToScreenInstant(int screenIndex)
        {
            ShowPage(screenIndex);
        }

        // Pages are the children of this transform; only the shown one stays active.
        private void ShowPage(int screenIndex)
        {
            int pages = transform.childCount;
            if (pages == 0)
            {
                m_currentPage = 0;
                return;
            }
            if (screenIndex < 0)
            {
                screenIndex = 0;
            }
            else if (screenIndex > pages - 1)
            {
                screenIndex = pages - 1;
            }
            m_currentPage = screenIndex;
            for (int i = 0; i < pages; i++)
            {
                transform.GetChild(i).gameObject.SetActive(i == screenIndex);
            }
        }
    }
}
