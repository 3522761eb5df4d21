/*
 * Keeps one pool of prefab copies per name. AddNewObject must run first for a name: it loads the
 * prefab and records the parent. Spawn2D then reuses an inactive copy, or grows the pool. ResetAll
 * deactivates every copy. The three dictionaries always share the same keys.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools copies of prefabs by name: AddNewObject loads the prefab with Resources.Load and keeps
/// inactive copies under a parent; Spawn2D hands out a free copy, growing the pool when all are used.
/// </summary>
public class OObjectMgr : Singleton<OObjectMgr>
{
    readonly Dictionary<string, List<GameObject>> m_pools = new Dictionary<string, List<GameObject>>();
    readonly Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();
    readonly Dictionary<string, GameObject> m_parents = new Dictionary<string, GameObject>();

    public void AddNewObject(string objectName, int count, GameObject parent)
    {
        // Only the first call for a name sets the prefab and the parent. Later calls keep the
        // first parent and only add copies.
        if (!m_pools.ContainsKey(objectName))
        {
            m_prefabs[objectName] = Resources.Load(objectName) as GameObject;
            m_parents[objectName] = parent;
            m_pools[objectName] = new List<GameObject>();
        }
        for (int i = 0; i < count; i++)
        {
            NewCopy(objectName);
        }
    }

    GameObject NewCopy(string objectName)
    {
        GameObject copy = Instantiate(m_prefabs[objectName]);
        copy.name = objectName;
        copy.SetActive(false);
        copy.transform.SetParent(m_parents[objectName].transform, false);
        m_pools[objectName].Add(copy);
        return copy;
    }

    public GameObject Spawn2D(string objectName, Vector2 position)
    {
        // A copy counts as free when its own active flag is off. A name never added throws
        // KeyNotFoundException.
        GameObject spawned = m_pools[objectName].Find(item => !item.activeSelf) ?? NewCopy(objectName);
        spawned.transform.position = new Vector3(position.x, position.y, spawned.transform.position.z);
        spawned.SetActive(true);
        return spawned;
    }

    /// <summary>
    /// Copies stay in their pools, inactive, ready for reuse.
    /// </summary>
    public void ResetAll()
    {
        foreach (List<GameObject> pool in m_pools.Values)
        {
            foreach (GameObject item in pool)
                item.SetActive(false);
        }
    }
}
