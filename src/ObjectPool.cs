/*
 * Keeps reusable instances of one MonoBehaviour prefab, keyed by each instance's Unity instance
 * ID, and switches them on and off instead of destroying them. Spawn reuses the most recently
 * freed ID, or it instantiates a fresh copy under the pool's parent when none is free. Despawn
 * deactivates an object and returns its ID; Prewarm creates inactive copies ahead of time.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool<TPooledObject> where TPooledObject : MonoBehaviour
{
    private Transform m_parent;
    private TPooledObject m_prefab;

    /// <summary>
    /// Free list used as a stack: it holds the IDs of inactive objects, and the last one freed is
    /// reused first.
    /// </summary>
    private List<int> m_availableObjects = new List<int>();
    /// <summary>
    /// Every object the pool has created, active or not; entries are never removed.
    /// </summary>
    private Dictionary<int, TPooledObject> m_objects = new Dictionary<int, TPooledObject>();

    public ObjectPool(TPooledObject p_prefab, Transform p_parent = null)
    {
        SetPrefab(p_prefab, p_parent);
    }

    public void SetPrefab(TPooledObject p_prefab, Transform p_parent = null)
    {
        m_prefab = p_prefab;
        m_parent = p_parent;
    }

    public TPooledObject Spawn(Vector3 p_spawnPosition, Quaternion p_spawnRotation)
    {
        TPooledObject spawned = Spawn();
        if(spawned != null)
        {
            spawned.transform.position = p_spawnPosition;
            spawned.transform.rotation = p_spawnRotation;
        }

        return spawned;
    }

    public TPooledObject Spawn()
    {
        // With no prefab set the pool spawns nothing, so callers of either Spawn overload must
        // handle null.
        if(m_prefab == null)
        {
            return null;
        }

        if (m_availableObjects.Count > 0)
        {
            int index = m_availableObjects[m_availableObjects.Count - 1];
            m_availableObjects.RemoveAt(m_availableObjects.Count - 1);
            m_objects[index].gameObject.SetActive(true);
            return m_objects[index];
        }

        TPooledObject newObject = UnityEngine.Object.Instantiate(m_prefab);
        m_objects.Add(newObject.GetInstanceID(), newObject);
        newObject.transform.SetParent(m_parent);
        return newObject;
    }

    public void Despawn(TPooledObject p_ref)
    {
        int index = p_ref.GetInstanceID();
        // The free-list check makes a second Despawn of the same object a no-op, and objects the
        // pool never created are ignored.
        if (m_objects.ContainsKey(index) && !m_availableObjects.Contains(index))
        {
            m_objects[index].gameObject.SetActive(false);
            m_availableObjects.Add(index);
        }
    }

    public void DespawnAll()
    {
        foreach (KeyValuePair<int, TPooledObject> pair in m_objects)
        {
            Despawn(pair.Value);
        }
    }

    public void Prewarm(int p_prewarmCount)
    {
        for (int i = 0; i < p_prewarmCount; ++i)
        {
            TPooledObject newObject = UnityEngine.Object.Instantiate(m_prefab);
            m_objects.Add(newObject.GetInstanceID(), newObject);
            m_objects[newObject.GetInstanceID()].gameObject.SetActive(false);
            newObject.transform.SetParent(m_parent);
            m_availableObjects.Add(newObject.GetInstanceID());
        }
    }
}
