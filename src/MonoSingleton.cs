/*
 * Base of the scene singletons. A newer one replaces the one before it, so a manager kept from an
 * earlier scene gives way to the one that the scene loaded again brings.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
            instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
        return instance;
    }

    protected virtual void Awake()
    {
        if (instance != null && instance != this)
            Destroy(instance.gameObject);
        instance = (T)this;
    }
}
