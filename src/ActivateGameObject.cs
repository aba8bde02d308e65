/*
 * Turns on or clones each object in m_gameObjectsToActivate, once during Awake or once during
 * Start, as m_activeMode chooses. Any other mode value does nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivateGameObject : MonoBehaviour {

    public ActivationMode m_activeMode;
    public ActivationType m_activeType;
    public List<GameObject> m_gameObjectsToActivate;

    void Awake ()
    {
        if(m_activeMode == ActivationMode.OnAwake)
        {
            foreach(GameObject go in m_gameObjectsToActivate)
            {
                if(m_activeType == ActivationType.Activate)
                {
                    go.SetActive(true);
                }
                else
                {
                    // Instantiate makes a new top-level copy of the listed object and leaves the
                    // listed object as it was. The copy is not kept in any field.
                    Instantiate(go);
                }
            }
        }
	}
	

	void Start ()
    {
        if (m_activeMode == ActivationMode.OnStart)
        {
            foreach (GameObject go in m_gameObjectsToActivate)
            {
                if (m_activeType == ActivationType.Activate)
                {
                    go.SetActive(true);
                }
                else
                {
                    Instantiate(go);
                }
            }
        }
    }

}
