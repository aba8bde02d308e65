/*
 * Shows the app version prefixed with "v", using a text on the same object when none is assigned.
 */
using TMPro;
using UnityEngine;

public class AppVersion : MonoBehaviour
{
    public TextMeshProUGUI m_text;

    private void Start()
    {
        if(m_text == null)
        {
            m_text = GetComponent<TextMeshProUGUI>();
        }

        if(m_text != null)
        {
            m_text.text = "v" + Application.version;
        }
    }
}
