/*
 * On start, runs a 2.5-second iTween tween on this object as a timer, then activates the tap
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinEffectController : MonoBehaviour {

	[SerializeField]
	GameObject tapButtonObject;

	void Awake(){
	}


	// Use this for initialization
	void Start () {

		// The 0-to-1 values go to an empty method, so only the completion callback has an effect.
		iTween.ValueTo(gameObject, iTween.Hash(
			"time", 2.5f,
			"from",   0.0f,
			"to",  1.0f,
			"onUpdate", "NullFunction",
			"oncomplete", "TapEnable",
			"oncompletetarget", gameObject));


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void NullFunction(){
	}

	public void TapEnable(){
		Debug.Log ("TapEnable");
		tapButtonObject.SetActive (true);
	}
}
