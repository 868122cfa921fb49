// Stand-in for the ObjectPool library: keeps clones of a prefab, hands out inactive ones again and deactivates recycled ones.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    // Each prefab's clones, keyed by the prefab's GameObject.
    private static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    private static HashSet<GameObject> pooled = new HashSet<GameObject>();

    public static void CreatePool<T>(T prefab, int count) where T : Component
    {
        GameObject key = prefab.gameObject;
        if (!pools.ContainsKey(key))
        {
            pools[key] = new List<GameObject>();
        }
        List<GameObject> pool = pools[key];
        while (pool.Count < count)
        {
            GameObject clone = UnityEngine.Object.Instantiate<GameObject>(key);
            clone.SetActive(false);
            pool.Add(clone);
            pooled.Add(clone);
        }
    }

    public static void CreatePool<T>(this T prefab) where T : Component
    {
        CreatePool(prefab, 0);
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        GameObject key = prefab.gameObject;
        GameObject obj = null;
        List<GameObject> pool;
        if (pools.TryGetValue(key, out pool))
        {
            foreach (GameObject clone in pool)
            {
                if (clone != null && !clone.activeSelf)
                {
                    obj = clone;
                    break;
                }
            }
        }
        if (obj == null)
        {
            obj = UnityEngine.Object.Instantiate<GameObject>(key);
            if (pool != null)
            {
                pool.Add(obj);
                pooled.Add(obj);
            }
        }
        obj.transform.position = position;
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        if (pooled.Contains(obj.gameObject))
        {
            obj.gameObject.SetActive(false);
        }
        else
        {
            UnityEngine.Object.Destroy(obj.gameObject);
        }
    }
}
