/*
 * After PlaySE plays the clear sound, Update adds up elapsed time. Once more than 2 s have passed,
 * it enables the stage-clear button and shows the tap object. Before PlaySE nothing happens.
 */
using UnityEngine;

using UnityEngine.UI;

public class StageClearController : MonoBehaviour {

	[SerializeField]
	private GameObject tapObject;

	[SerializeField]
	private Button stageClearButton;

	private float myTimer = 0f;

	private float bellSoundLength = 2f;

	private bool isBellPlayed = false;

	void Awake () {
	}


	void Start () {
		myTimer = 0;
	}


	void Update () {
		if (isBellPlayed) {
			myTimer += Time.deltaTime;

			if (myTimer > bellSoundLength) {
				stageClearButton.enabled = true;
				tapObject.SetActive (true);
			}
		}
	}


	public void PlaySE(){
		SoundPlayManager.Instance.PlaySeClear ();
		isBellPlayed = true;
	}

}
