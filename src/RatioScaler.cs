/*
 * Scales this object uniformly by the screen's width over height divided by 0.5625, once at Start.
 */
using UnityEngine;

public class RatioScaler : MonoBehaviour
{
    private float baseRatio = 0.5625f;
    private void Start()
    {
        float normalRatio = (float)Screen.width / (float)Screen.height;
        transform.localScale = Vector3.one * (normalRatio / baseRatio);
    }

}
