/*
 * Forwards a tap to BuddhaCollaborationManager.ExitBuddha with true, and lets callers switch its
 * BoxCollider2D on or off.
 */
using UnityEngine;


public class CollaborationBuddhaBehaviour : MonoBehaviour {

	[SerializeField]
	private BoxCollider2D collider2d;

	void Awake () {
	}


	void Start () {

	}


	void Update () {

	}


	public void Tapped(){

		BuddhaCollaborationManager.Instance.ExitBuddha(true);

	}

	public void SetCollision(bool value){
		collider2d.enabled = value;
	}

}
