// Stand-in of the object-pool library that the track scripts call: one pool a prefab, filled by
// Instantiate and reused on spawn.
using System.Collections.Generic;
using UnityEngine;

public static class TrashMan
{
    static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

    /// <summary>An inactive copy from the prefab's pool, or a new one; activated.</summary>
    public static GameObject spawn(GameObject prefab)
    {
        GameObject go;
        if (pools.TryGetValue(prefab, out Stack<GameObject> pool) && pool.Count > 0)
            go = pool.Pop();
        else
        {
            go = Object.Instantiate(prefab);
            prefabs[go] = prefab;
        }
        go.SetActive(true);
        return go;
    }

    /// <summary>Deactivated and back in the pool of the prefab it came from.</summary>
    public static void despawn(GameObject go)
    {
        go.SetActive(false);
        GameObject prefab = prefabs[go];
        if (!pools.TryGetValue(prefab, out Stack<GameObject> pool))
            pools[prefab] = pool = new Stack<GameObject>();
        pool.Push(go);
    }
}
