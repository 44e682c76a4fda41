/*
 * At start, shows its game object only in review mode.
 */
using UnityEngine;

public class ReviewModeActive : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		gameObject.SetActive (DebugManager.Instance.IsReviewMode ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
