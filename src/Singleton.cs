/*
 * Generic base for scene singletons. The first instance to run Awake registers itself in a static
 * field; later ones log an error and destroy their GameObject. Subclasses that override Awake must
 * call base.Awake.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;
    public static T Instance { get => instance; }

    protected virtual void Awake()
    {
        if (IsInitialized)
        {
            Debug.LogError("[Singleton] Trying to instantiate a second instance of a singleton class.");
            Destroy(gameObject);
        }
        else
        {
            instance = (T)this;
        }
    }

    public static bool IsInitialized
    {
        get { return instance != null; }
    }

    protected virtual void OnDestroy()
    {
        // Only the registered instance clears the field, so a destroyed duplicate leaves the live
        // instance in place.
        if(instance == this)
        {
            instance = null;
        }

    }

}
