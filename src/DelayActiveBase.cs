/*
 * Runs delayed wake-up coroutines on a single host, found lazily in the scene; disabling the host
 * stops all of them.
 */
using UnityEngine;

public class DelayActiveBase : MonoBehaviour {

	private static DelayActiveBase instance;

	public static DelayActiveBase Instance
	{
		get
		{
			if (instance == null) {
				instance = (DelayActiveBase)FindObjectOfType(typeof(DelayActiveBase));
			}
			return instance;
		}
	}

	public void wakeUp(DelayActive da){
		StartCoroutine(da.delayWakeUp());
	}

	void OnDisable() {
		StopAllCoroutines();
	}
}
