/*
 * Shows the background sprite for the current rank and slides the first background parent sideways
 * before snapping it back. Init runs once from Start, and each MoveBackGround tween ends by
 * calling SwapBackground.
 */
using UnityEngine;

using UnityEngine.UI;

public class BackgroundBehaviour : SingletonBehaviour<BackgroundBehaviour> {

	private const string TRAINING_BACKGROUND_PATH = "Sprite/Training/Background/";

	[SerializeField]
	private GameObject[] backGroundParentObjects;
	[SerializeField]
	private GameObject[] backGroundObjects;
	[SerializeField]
	private Sprite[] backgroundSprites;


	void Awake () {

	}


	void Start () {
		Init ();
	}


	void Update () {

	}


	private void Init(){
	
		// The rank is used directly as an index into backgroundSprites, so the array needs an
		// entry for every rank that can occur.
		int i = UserData.NowRank;
		backGroundObjects [0].GetComponent<Image>().sprite = backgroundSprites[i];

		foreach (var v in backGroundObjects) {
			v.SetActive (false);
		}

		backGroundObjects [0].SetActive (true);

	}


	public void MoveBackGround(float moveTime = 1){
		float y = 0f;

		// Moves the parent to local x -852 over moveTime seconds. iTween then calls SwapBackground
		// by name on this object, so renaming that method breaks the reset.
		iTween.MoveTo (backGroundParentObjects[0].gameObject, iTween.Hash ("position", new Vector3(-852f,y,0f), "easeType", iTween.EaseType.easeInOutQuad, "time", moveTime, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "SwapBackground","oncompletetarget",gameObject));
	}

	public void SwapBackground(){
		backGroundParentObjects[0].transform.localPosition = new Vector3(0f,0f);
	}

}
