/*
 * Turns a Toggle's value changes into separate on and off events, and fires each one only when the
 * value differs from the last one recorded.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class OnToggleValueChanged : MonoBehaviour {

    public UnityEvent OnToggleOn;
    public UnityEvent OnToggleOff;

    Toggle m_toggle;

    bool m_previousValue;
	// Use this for initialization
	void Awake () {
        m_toggle = GetComponent<Toggle>();
    }
	
    void Start()
    {
        // Seeded in Start, after Awake has fetched the Toggle, so the initial state does not count
        // as a change.
        m_previousValue = m_toggle.isOn;
    }

	public void ToggleValueChanged (bool p_value)
    {
        Debug.Log(gameObject.name +" => "+p_value);
        if(m_previousValue != p_value)
        {
            if (p_value)
            {
                Debug.Log(gameObject.name + " GoToPage ");
                m_previousValue = true;
                OnToggleOn.Invoke();
            }

            else
            {
                m_previousValue = false;
                OnToggleOff.Invoke();
            }
        }
        else
        {
            m_previousValue = m_toggle.isOn;
        }
        

	}
}
