/*
 * Stores a DateTime as a UTC file-time long so JsonUtility can serialize it, and caches the
 * converted DateTime.
 */
using UnityEngine;

[System.Serializable]
public struct JsonDateTime
{
    public long value;
    System.DateTime m_lastConvertion;
    bool hasBeenConverted;

    public System.DateTime ToDateTime()
    {
        // Converts once and reuses the result until FromDateTime clears the flag.
        if (!hasBeenConverted)
        {
            m_lastConvertion = System.DateTime.FromFileTimeUtc(value);
            hasBeenConverted = true;
        }
        return m_lastConvertion;
    }
    public void FromDateTime(System.DateTime dt)
    {
        value = dt.ToFileTimeUtc();
        hasBeenConverted = false;
    }
    /// <summary>
    /// Implicit conversion lets a DateTime be assigned directly, as PlayerInfo's field initializers
    /// do.
    /// </summary>
    public static implicit operator JsonDateTime(System.DateTime dt)
    {
        JsonDateTime jdt = new JsonDateTime();
        jdt.value = dt.ToFileTimeUtc();
        jdt.hasBeenConverted = false;
        return jdt;
    }
}
