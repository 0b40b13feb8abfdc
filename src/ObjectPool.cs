/*
 * Keeps inactive copies of a prefab under a holder object for each key. A drained pool makes more
 * only when it was built with isExpand; otherwise it gives null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoSingleton<ObjectPool>
{
    class Pool
    {
        public GameObject prefab;
        public Transform holder;
        public bool isExpand;
        public Queue<GameObject> objects = new Queue<GameObject>();
    }

    Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    public void InstantiatePool(string key, GameObject prefab, int count, string holderName, bool isExpand)
    {
        // Each call makes a new holder. A repeated key replaces the old pool, whose holder and
        // objects stay in the scene.
        Pool pool = new Pool { prefab = prefab, holder = new GameObject(holderName).transform, isExpand = isExpand };
        pools[key] = pool;
        for (int i = 0; i < count; i++)
            pool.objects.Enqueue(NewObject(pool));
    }

    GameObject NewObject(Pool pool)
    {
        GameObject obj = Instantiate(pool.prefab, pool.holder);
        // Made inactive so that a pooled copy stays hidden until it is taken.
        obj.SetActive(false);
        return obj;
    }

    public GameObject GetObjectFormPool(string key, Vector3 position)
    {
        // An unknown key throws KeyNotFoundException.
        Pool pool = pools[key];
        // A drained pool built without isExpand gives null, so callers must check for it.
        if (pool.objects.Count == 0 && !pool.isExpand)
            return null;
        GameObject obj = pool.objects.Count > 0 ? pool.objects.Dequeue() : NewObject(pool);
        // The object is moved before activation and OnSpawn, so it starts at its new place.
        obj.transform.position = position;
        obj.SetActive(true);
        // IReusable is optional; an object without it is only moved and shown.
        obj.GetComponent<IReusable>()?.OnSpawn();
        return obj;
    }

    public void ReturnObjectToPool(string key, GameObject obj)
    {
        // OnUnSpawn runs while the object is still active; the object then waits in the queue for
        // that key.
        obj.GetComponent<IReusable>()?.OnUnSpawn();
        obj.SetActive(false);
        pools[key].objects.Enqueue(obj);
    }
}
