/*
 * Hides its game object at start in review mode.
 */
using UnityEngine;

public class ReviewModeInActive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if (DebugManager.Instance.IsReviewMode ()) {
			gameObject.SetActive (false);
		}
	}
}
