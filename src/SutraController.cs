using UnityEngine;


public class SutraController : MonoBehaviour {

	void Start () {
	}


	void Update () {

	}

	public void StopAnimation(){
		TrainingManager.Instance.stage2BackgroundObjects [3].GetComponent<Animator> ().playbackTime = 0;
		TrainingManager.Instance.stage2BackgroundObjects [3].GetComponent<Animator> ().speed = 0;
	}

}
