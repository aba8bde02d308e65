using UnityEngine;
using UnityEngine.UI;

public static class UnityUIHelper
{
    /// <summary>
    /// Removes every child at once, so the parent can be filled again in the same frame.
    /// </summary>
    public static void ClearChildren(Transform p_parent)
    {
        for (int i = p_parent.childCount - 1; i >= 0; i--)
        {
            Object.DestroyImmediate(p_parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Shows the option as selected without firing the dropdown's change event.
    /// </summary>
    public static void SetSelectedIndex(Dropdown p_dropdown, int p_index)
    {
        p_dropdown.SetValueWithoutNotify(p_index);
    }
}
