/*
 * Animated popup with swipeable pages that opens automatically while the tutorial counter is zero
 * or below.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

public class PopupPanel : MonoBehaviour
{
    [SerializeField]
    private Animator m_animator;
    [SerializeField]
    private HorizontalScrollSnap m_rectSnap;

    public void Start()
    {
        // The counter is incremented right after opening, so later starts skip the automatic open.
        if (Analytics.Instance.GetIntValue(Keys.TUTO_DISPLAYED) <= 0)
        {
            Open();
            Analytics.Instance.AddValue(Keys.TUTO_DISPLAYED, 1);
        }
    }

    public void Open()
    {
        // Every open, automatic or manual, is counted.
        Analytics.Instance.AddValue(Keys.NB_POPUP_OPENED, 1);
        m_animator.Play("PopupIn");
    }

    public void Close()
    {
        m_animator.Play("PopupOut");
    }

    public void GoToScreen(int p_pageNumber)
    {
        m_rectSnap.GoToScreen(p_pageNumber);
    }

    public void GoToScreenInstant(int p_pageNumber)
    {
        m_rectSnap.GoToScreenInstant(p_pageNumber);
    }
}
