// Stands in for the Android native plugin's singleton base (SA_Singleton<T>): Instance and instance both
// give the live T, found in the scene or made on its own new object when first asked.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T current;

    public static T Instance
    {
        get
        {
            if (current == null) current = FindObjectOfType(typeof(T)) as T;
            if (current == null) current = new GameObject(typeof(T).Name).AddComponent<T>();
            return current;
        }
    }

    public static T instance => Instance;
}
