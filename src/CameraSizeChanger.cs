/*
 * Sizes the orthographic camera so a fixed horizontal span stays visible at any aspect ratio.
 */
using UnityEngine;

public class CameraSizeChanger : MonoBehaviour
{
    [SerializeField] private float horizontalResolution = 570f;

    private void Start()
    {
        UpdateSize();
    }

    [ContextMenu("UpdateSize")]
    private void UpdateSize()
    {
        float currentRatio = (float)Screen.width / (float)Screen.height;
        // With 570 and a 0.5625 ratio, this gives 1013.3 / 200, about 5.07.
        Camera.main.orthographicSize = (horizontalResolution / currentRatio) / 200;
    }
}
