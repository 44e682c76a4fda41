/*
 * Generic base that caches one instance of T per type. Instance fills the cache with
 * FindObjectOfType on first use or after the cached object is destroyed, and returns null when the
 * scene has none.
 */
using UnityEngine;


public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;
    public static T Instance
    {

		get
		{
			if (instance == null) {

                instance = (T)FindObjectOfType(typeof(T));
			}

			return instance;
		}
	}

	public static bool CreateIfThisIsNull(string name)
	{
		if(instance == null)
		{
			GameObject obj = new GameObject();
			obj.name = name;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale    = Vector3.one;
			obj.transform.localRotation = Quaternion.identity;

			instance = obj.AddComponent<T>();

			return true;
		}

		return false;
	}
}
