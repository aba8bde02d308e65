using UnityEngine;

public static class Motion
{
    /// <summary>
    /// Spring easing from p_from to p_to: overshoots, settles and returns exactly p_to at t = 1.
    /// p_a and p_b shape the oscillation, p_c its damping and p_d the overshoot.
    /// </summary>
    public static Vector2 Spring(Vector2 p_from, Vector2 p_to, float p_t, float p_a, float p_b, float p_c, float p_d)
    {
        p_t = Mathf.Clamp(p_t, 0f, 1f);
        float value = (Mathf.Sin(p_t * Mathf.PI * (p_a + p_b * p_t * p_t * p_t)) * Mathf.Pow(1f - p_t, p_c) + p_t) * (1f + p_d * (1f - p_t));
        return p_from + (p_to - p_from) * value;
    }
}
