/*
 * Keeps the first awakened instance of T in a static field, and any later one logs an error and
 * destroys its own object. Subclasses that override Awake must call base.Awake.
 */
using UnityEngine;

public class MSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance { get { return instance; } set { instance = value; } }

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
        else
        {
            Debug.LogError("MSingleton: Cant create another instance " + gameObject.name);

            Destroy(gameObject);
        }
    }
}
