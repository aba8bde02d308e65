/*
 * Opens either the inspector-set link or a passed URL through Application.OpenURL.
 */
using UnityEngine;

public class OpenWebLink : MonoBehaviour
{
    public string link;

    public void Open()
    {
        Application.OpenURL(link);
    }

    public void Open(string p_link)
    {
        Application.OpenURL(p_link);
    }
}
