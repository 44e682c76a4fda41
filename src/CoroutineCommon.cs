/*
 * Calls an action after a delay. The wait runs as a coroutine on one host object, created the
 * first time it is needed (and again after the scene is cleared).
 */
using System;
using System.Collections;
using UnityEngine;

public class CoroutineCommon : MonoBehaviour
{
	private static CoroutineCommon instance;

	/// <summary>
	/// seconds秒後にactionを呼ぶ
	/// </summary>
	public static void CallWaitForSeconds(float seconds, Action action)
	{
		if (instance == null)
		{
			instance = new GameObject("CoroutineCommon").AddComponent<CoroutineCommon>();
		}
		instance.StartCoroutine(WaitForSeconds(seconds, action));
	}

	private static IEnumerator WaitForSeconds(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);

		action();
	}
}
