/*
 * Loads the juice and sucker prefabs from Resources and builds a 500-object pool for each, under
 * the keys "aloeJuice" and "sucker" that Boss.SapwnItem requests when throwing.
 */
using UnityEngine;

public class PoolManager : MonoSingleton<PoolManager>
{
    GameObject aloeJuice;
    GameObject sucker;
    // Start is called before the first frame update
    void Start()
    {
        aloeJuice = Resources.Load<GameObject>("Prefabs/aloeJuice");

        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("aloeJuice", aloeJuice, 500, "aloeJuice",false);

        sucker = Resources.Load<GameObject>("Prefabs/sucker");

        MonoSingleton<ObjectPool>.GetInstance().InstantiatePool("sucker", sucker, 500, "sucker",false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
