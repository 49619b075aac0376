// Stand-in for the ObjectPool pooling script: per prefab, a pool of inactive copies that Spawn
// reuses and Recycle refills.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    // Inactive copies by prefab, and each spawned copy's prefab.
    static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

    // An inactive copy; the prefab is switched off meanwhile so the copy does not wake.
    static GameObject Copy(Component prefab)
    {
        bool on = prefab.gameObject.activeSelf;
        if (on) prefab.gameObject.SetActive(false);
        Component copy = (Component)Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        if (on) prefab.gameObject.SetActive(true);
        return copy.gameObject;
    }

    public static void CreatePool<T>(T prefab, int initial) where T : Component
    {
        if (pools.ContainsKey(prefab.gameObject)) return;
        List<GameObject> pool = pools[prefab.gameObject] = new List<GameObject>();
        for (int i = 0; i < initial; i++) pool.Add(Copy(prefab));
    }

    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        CreatePool(prefab, 0);
        List<GameObject> pool = pools[prefab.gameObject];
        pool.RemoveAll(o => o == null);
        GameObject g = pool.Count > 0 ? pool[0] : Copy(prefab);
        pool.Remove(g);
        spawned[g] = prefab.gameObject;
        g.transform.position = position;
        g.transform.rotation = rotation;
        g.SetActive(true);
        return g.GetComponent<T>();
    }

    public static void Recycle<T>(T obj) where T : Component
    {
        GameObject g = obj.gameObject, prefab;
        if (!spawned.Remove(g, out prefab)) { Object.Destroy(g); return; }
        g.SetActive(false);
        pools[prefab].Add(g);
    }
}

public static class ObjectPoolExtensions
{
    public static void CreatePool<T>(this T prefab) where T : Component { ObjectPool.CreatePool(prefab, 0); }
    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component { return ObjectPool.Spawn(prefab, position, rotation); }
    public static void Recycle<T>(this T obj) where T : Component { ObjectPool.Recycle(obj); }
}
