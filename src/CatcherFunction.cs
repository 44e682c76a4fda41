/*
 * Exposes catcher actions as public methods on this object. Move, Stop and CallStage5MoveToRight
 * are forwarded to the CatcherBehaviour singleton, and the stage-3 animator states are played
 * directly on this object's children.
 */
using UnityEngine;


public class CatcherFunction : MonoBehaviour {

	void Awake () {
	}


	void Start () {

	}


	void Update () {

	}


	public void Move(){
		
		CatcherBehaviour.Instance.Stage1Move ();
	}

	public void Stop(){
		CatcherBehaviour.Instance.Stage1Stop ();
	}

	public void Walk(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation3_1");

	}

	public void StepUp(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation3_2");

	}

	public void CallStage5MoveToRight(){
		CatcherBehaviour.Instance.Stage5MoveToRight ();
	}

}
