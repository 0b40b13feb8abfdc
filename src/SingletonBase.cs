/*
 * Base of the plain singletons: GetInstance makes the one instance on its first call.
 */
public class SingletonBase<T> where T : new()
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
            instance = new T();
        return instance;
    }
}
