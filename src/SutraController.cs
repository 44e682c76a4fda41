/*
 * StopAnimation rewinds the stage-2 sutra animator to time 0 and sets its speed to 0. This is the
 * same freeze Stage2MoveRight applies, and Stage2MoveLeft undoes it.
 */
using UnityEngine;


public class SutraController : MonoBehaviour {

	void Start () {
	}


	void Update () {

	}

	public void StopAnimation(){
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Sutra].GetComponent<Animator> ().playbackTime = 0;
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Sutra].GetComponent<Animator> ().speed = 0;
	}

}
