/*
 * Keeps a language dropdown in step with the localization service, treating each option's text as
 * a language code.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChanger : MonoBehaviour
{
    [SerializeField]
    private Dropdown m_languageDropdown;

    private void Start()
    {
        int index = m_languageDropdown.options.FindIndex(o => o.text == LocalizationService.Instance.CurrentLanguageCode);

        // FindIndex returns -1 when no option text matches, and the dropdown is then left as it
        // was.
        if (index >= 0)
            UnityUIHelper.SetSelectedIndex(m_languageDropdown, index);
    }

    public void SetLanguageFromDropdown(int p_index)
    {
        LocalizationService.Instance.SetLanguageCode(m_languageDropdown.options[p_index].text);
        Analytics.Instance.SetValue(Keys.LANG, m_languageDropdown.options[p_index].text);
    }
}
