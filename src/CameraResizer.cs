/*
 * Sets the main camera's orthographic size from the screen aspect ratio at start; it can also be
 * rerun from the inspector.
 */
using UnityEngine;

public class CameraResizer : MonoBehaviour
{
    private float baseRatio = 0.5625f;

    void Start()
    {
        Compute();
    }

    [ContextMenu("Recompute")]
    void Compute()
    {
        float currentRatio = (float)Screen.width / (float)Screen.height;

        Debug.Log(Screen.width + ":" + Screen.height + " -> " + currentRatio + " >>> " + (baseRatio - currentRatio));

        // At 1080x1920 the ratio is 0.5625 and the size is 5. At 1080x2400 the ratio is 0.45,
        // giving 5.1125. Wider screens clamp to 5.
        Camera.main.orthographicSize = Mathf.Clamp(5f + (baseRatio - currentRatio), 5f, 7f);
    }
}
