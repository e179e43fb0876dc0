// Stand-in for the ObjectPool plug-in: Spawn reuses a recycled instance of a prefab or clones one;
// Recycle takes a spawned object out of its parent and deactivates it for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    static readonly Dictionary<GameObject, List<GameObject>> recycled = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab) => Spawn(prefab, prefab.transform.localPosition, Quaternion.identity);

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (recycled.TryGetValue(prefab, out List<GameObject> pool))
        {
            // Objects destroyed with their scene are gone from the pool.
            pool.RemoveAll(o => !o);
            if (pool.Count > 0)
            {
                GameObject reused = pool[0];
                pool.RemoveAt(0);
                reused.transform.position = position;
                reused.transform.rotation = rotation;
                reused.SetActive(true);
                return reused;
            }
        }
        GameObject obj = Object.Instantiate(prefab, position, rotation);
        prefabOf[obj] = prefab;
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        if (!prefabOf.TryGetValue(obj, out GameObject prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.transform.SetParent(null);
        obj.SetActive(false);
        if (!recycled.TryGetValue(prefab, out List<GameObject> pool)) recycled[prefab] = pool = new List<GameObject>();
        if (!pool.Contains(obj)) pool.Add(obj);
    }

    public static void Recycle<T>(this T obj) where T : Component => Recycle(obj.gameObject);
}
