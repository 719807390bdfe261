// Stand-in for the PoolBoss object-pool asset: reuses despawned instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

public static class PoolBoss
{
    static readonly Dictionary<Transform, Transform> origin = new Dictionary<Transform, Transform>();
    static readonly Dictionary<Transform, List<Transform>> idle = new Dictionary<Transform, List<Transform>>();

    public static Transform SpawnOutsidePool(Transform prefab, Vector3 position, Quaternion rotation)
    {
        if (!idle.TryGetValue(prefab, out List<Transform> free)) idle[prefab] = free = new List<Transform>();
        free.RemoveAll(t => t == null);
        Transform item;
        if (free.Count > 0) { item = free[0]; free.RemoveAt(0); }
        else { item = Object.Instantiate(prefab); origin[item] = prefab; item.gameObject.SetActive(false); }
        item.parent = null;
        item.position = position;
        item.rotation = rotation;
        item.gameObject.SetActive(true);
        return item;
    }

    public static void Despawn(Transform item)
    {
        item.gameObject.SetActive(false);
        if (origin.TryGetValue(item, out Transform prefab)) idle[prefab].Add(item);
    }
}
