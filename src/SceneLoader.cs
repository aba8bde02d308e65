using UnityEngine;

/**
 * Attach this script as a parent of a button to fire events from the button's OnClick event handler
 **/
public class SceneLoader : MonoBehaviour
{
	/// <summary>
	/// Goes through the shared Instance, so a subclass such as SceneManagerOneBigScene handles the
	/// load when it is the active one.
	/// </summary>
	public void LoadActionScene()
	{
		SceneManager.Instance.LoadAction();	
	}
}
