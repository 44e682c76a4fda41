/*
 * Shows at most one emotion object: SetEmotion hides every configured object, then re-enables the
 * entry whose name matches, leaving all hidden when nothing matches.
 */
using UnityEngine;

public class EmotionView : MonoBehaviour{
	[System.Serializable]
	public class EmotionResources {
		public string emotionName;
		public GameObject emotionObj;
	}

	public EmotionResources[] emotionResources;

	public void SetEmotion(string emotionName) {
		EmotionResources targetEmotion = null;

		// With duplicate names, the last matching entry is the one shown.
		foreach (EmotionResources emotionResource in emotionResources) {
			emotionResource.emotionObj.SetActive(false);
			if (emotionResource.emotionName == emotionName) {
				targetEmotion = emotionResource;
			}
		}

		if (targetEmotion != null) {
			targetEmotion.emotionObj.SetActive(true);
		}
	}
}
