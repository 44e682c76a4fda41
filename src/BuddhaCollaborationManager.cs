/*
 * Spawns a visiting statue that walks across the training screen and removes it afterwards.
 * JudgeAndInstantiateBuddha creates the statue when conditions allow and moves it from x -540 to
 * 540; when the walk ends, FinishBuddhaMove destroys it and clears isAppear. ExitBuddha turns the
 * statue back toward its starting edge, and a tapped exit also records the touch time and starts a
 * tutorial. isAppear keeps at most one statue on screen at a time.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class BuddhaCollaborationManager : SingletonBehaviour<BuddhaCollaborationManager>
{
	private const float DEFAULT_POSITION_X = -540f;
	private const float DEFAULT_POSITION_Y = 200f;
	private const float DEST_POSITION_X = 540f;

	[SerializeField]
	private GameObject buddhaPrefab;

	private GameObject buddhaObject;
	private bool isAppear;

	private Vector3 tempVec = Vector3.zero;


	/// <summary>
	/// Vector3 is a struct, so the returned value is a copy and reusing tempVec never aliases an
	/// earlier result.
	/// </summary>
	private Vector3 SetVector3(float x, float y, float z)
	{
		tempVec.x = x;
		tempVec.y = y;
		tempVec.z = z;
		return tempVec;
	}


	void Awake()
	{
	}

	void Start()
	{
		isAppear = false;
		JudgeAndInstantiateBuddha();
	}

	void Update()
	{
	}

	/// <summary>
	/// 出現させるか判断して出現させる
	/// </summary>
	public void JudgeAndInstantiateBuddha()
	{
		Debug.Log("[JudgeAndInstantiateBuddha] isAppear:" + isAppear + ", isBuddha:" + SingletonBehaviour<TimeManager>.Instance.IsBuddhaAvailable() + ", fever:" + Button_Fever.isFeverNow);

		if (isAppear)
		{
			return;
		}

		// The statue appears only on stages 2 through 5 inclusive, only while the time manager
		// allows it, and only when no fever is running.
		if (UserData.NowStage >= 2 && UserData.NowStage <= 5 && SingletonBehaviour<TimeManager>.Instance.IsBuddhaAvailable() && !Button_Fever.isFeverNow)
		{
			buddhaObject = InstantiateManager.Instantiate(SingletonBehaviour<TrainingManager>.Instance.virtueItemParentObj,buddhaPrefab);
			buddhaObject.transform.localPosition = SetVector3(DEFAULT_POSITION_X, DEFAULT_POSITION_Y, 0f);
			isAppear = true;
			Vector3 endPos = SetVector3(DEST_POSITION_X, DEFAULT_POSITION_Y, 0f);
			// Crossing 1080 units in 20 seconds gives a steady 54 units per second.
			float time = 20f;
			iTween.MoveTo(buddhaObject, iTween.Hash(
				"position", endPos,
				"easeType" , iTween.EaseType.linear, 
				"time", time, 
				"delay", 0.05f, 
				"loopType" , iTween.LoopType.none, 
				"islocal", true, 
				"oncomplete" , nameof (FinishBuddhaMove), 
				"oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// 仏様が出てきた後の処理
	/// </summary>
	void FinishBuddhaMove()
	{
		Destroy(buddhaObject);
		isAppear = false;
	}
		
	/// <summary>
	/// 退場する
	/// </summary>
	/// <param name="isTapped">true:タップされた</param>
	public void ExitBuddha(bool isTapped)
	{
		// After Destroy, Unity's overloaded null check treats the object as null, so a second exit
		// call does nothing.
		if (buddhaObject == null) {
			return;
		}
		iTween.Stop (buddhaObject);
		buddhaObject.GetComponent<CollaborationBuddhaBehaviour> ().SetCollision (false);
		// Negating the x scale mirrors the sprite so it faces the way back.
		buddhaObject.transform.localScale = SetVector3 (buddhaObject.transform.localScale.x * -1f,buddhaObject.transform.localScale.y, 1f);
		Vector3 endPos = SetVector3(DEFAULT_POSITION_X, DEFAULT_POSITION_Y, 0f);
		float time = 1f;
		// A tapped exit ends in FinishExitMove; other exits end in FinishBuddhaMove, which does
		// not save the touch time.
		if (isTapped){
		iTween.MoveTo(buddhaObject, iTween.Hash(
			"position", endPos,
				"easeType" , iTween.EaseType.linear, 
			"time", time, 
			"delay", 0.05f, 
			"loopType" , iTween.LoopType.none, 
			"islocal", true, 
				"oncomplete" , nameof (FinishExitMove), 
			"oncompletetarget", gameObject));
	}
		else {
			iTween.MoveTo (buddhaObject, iTween.Hash (
		"position", endPos,
				"easeType", iTween.EaseType.linear,
				"time", time,
				"delay", 0.05f,
				"loopType", iTween.LoopType.none,
				"islocal", true,
				"oncomplete", nameof (FinishBuddhaMove),
				"oncompletetarget", gameObject));
		}
	}

	/// <summary>
	/// 退場動作終了
	/// </summary>
	void FinishExitMove()
	{
		SingletonBehaviour<TimeManager>.Instance.SaveBuddhaTouchTime ();
		SingletonBehaviour<TutorialManager> .Instance.StartTutorial(5);
		Destroy (buddhaObject);
		isAppear = false;
	}
}
