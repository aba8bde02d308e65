using System.Collections.Generic;
using UnityEngine;

public class ObjectPool<TPooledObject> where TPooledObject : MonoBehaviour
{
    private Transform m_parent;
    private TPooledObject m_prefab;

    private List<int> m_availableObjects = new List<int>();
    private Dictionary<int, TPooledObject> p_object = new Dictionary<int, TPooledObject>();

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
        if(m_prefab == null)
        {
            return null;
        }

        if (m_availableObjects.Count > 0)
        {
            int index = m_availableObjects[m_availableObjects.Count - 1];
            m_availableObjects.RemoveAt(m_availableObjects.Count - 1);
            p_object[index].gameObject.SetActive(true);
            return p_object[index];
        }

        TPooledObject o_newObject = UnityEngine.Object.Instantiate(m_prefab);
        p_object.Add(o_newObject.GetInstanceID(), o_newObject);
        o_newObject.transform.SetParent(m_parent);
        return o_newObject;
    }

    public void Despawn(TPooledObject p_ref)
    {
        int index = p_ref.GetInstanceID();
        if (p_object.ContainsKey(index) && !m_availableObjects.Contains(index))
        {
            p_object[index].gameObject.SetActive(false);
            m_availableObjects.Add(index);
        }
    }

    public void DespawnAll()
    {
        foreach (KeyValuePair<int, TPooledObject> pair in p_object)
        {
            Despawn(pair.Value);
        }
    }

    public void Prewarm(int p_prewarmCount)
    {
        for (int i = 0; i < p_prewarmCount; ++i)
        {
            TPooledObject o_newObject = UnityEngine.Object.Instantiate(m_prefab);
            p_object.Add(o_newObject.GetInstanceID(), o_newObject);
            p_object[o_newObject.GetInstanceID()].gameObject.SetActive(false);
            o_newObject.transform.SetParent(m_parent);
            m_availableObjects.Add(o_newObject.GetInstanceID());
        }
    }
}
