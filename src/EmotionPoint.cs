/*
 * Holds an emotion parent object assigned in the inspector.
 */
using UnityEngine;

/// <summary>
/// 喜怒哀楽に分割する.
/// Training
/// </summary>
public class EmotionPoint : MonoBehaviour {
	
	public GameObject emotionParent;
}
