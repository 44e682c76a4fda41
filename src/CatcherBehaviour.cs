/*
 * Drives the catcher's movement for the current rank by chaining iTween tweens whose oncomplete
 * callbacks name the next method as a string. Move picks the starting routine on Start. Ranks 2, 3
 * and 4 loop through their own chains. Rank 5 stops at the center until Stage5MoveToRight is
 * called. Rank 1 moves only through the public Stage1Move and Stage1Stop. Several steps also
 * switch TrainingManager background objects or scroll BackgroundBehaviour. Renaming a callback
 * method silently ends its chain.
 */
using UnityEngine;


public class CatcherBehaviour : SingletonBehaviour<CatcherBehaviour> {

	private const float STAGE_3_MOVE_SLOW_TIME = 6f;
	private const float STAGE_3_MOVE_FAST_TIME = 2f;

	[SerializeField]
	private GameObject getEffect;

	[SerializeField]
	private GameObject catcherImageObject;

	/// <summary>
	/// This is the duration in seconds of the stage-2 walk to the left. It starts at the slow
	/// constant and nothing here changes it.
	/// </summary>
	private float nowMoveTime = STAGE_3_MOVE_SLOW_TIME;

	/// <summary>
	/// Used only as temporaries inside TurnImage.
	/// </summary>
	private static float scaleX;
	private static float scaleY;

	void Start () {

		Move ();
	}


	void Update () {

		// Only rank 1 does per-frame work.
		switch (UserData.NowRank) {
		case 0:
			break;
		case 1:
			Vector3 moveLocalPos = gameObject.transform.localPosition;
			// Past ±250 the catcher flips, stops and is placed at ±249 inside the bound. This
			// keeps the next frame from triggering the same branch again.
			if (moveLocalPos.x > 250f) {
				TurnImage ();
				iTween.Stop (gameObject);
				gameObject.transform.localPosition = new Vector3 (249, gameObject.transform.localPosition.y);
				Stage1Stop ();
			} else if (moveLocalPos.x < -250f) {
				TurnImage ();
				iTween.Stop (gameObject);
				gameObject.transform.localPosition = new Vector3 (-249, gameObject.transform.localPosition.y);
				Stage1Stop ();
			}
			break;
		case 3:
			break;
		}
	}


	private void Move(){
		switch (UserData.NowRank) {
		case 0:
		// Any rank without its own case, such as 7, gets rank 0's endless ping-pong to x 250.
		// Ranks 1 and 6 start nothing.
		default:
			iTween.MoveTo (gameObject, iTween.Hash ("x", 250, "easeType", iTween.EaseType.easeInOutQuad, "time", 3, "loopType", iTween.LoopType.pingPong, "islocal", true, "oncomplete", "OnCompleteHandler", "oncompletetarget", gameObject));
			break;
		case 1:
			break;
		case 3:
			// Rank 3 walks to x 257 in 3 s, then Stage3Move2 starts the climb.
			iTween.MoveTo (gameObject, iTween.Hash ("x", 257, "easeType", iTween.EaseType.linear, "time", 3, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "Stage3Move2", "oncompletetarget", gameObject));
			break;
		case 2:
			// The stage-2 background parent is switched on before the left and right loop begins.
			TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Parent].SetActive (true);

			Stage2MoveLeft ();
			break;
		case 4:
			// Rank 4 starts with the waterfall and the splash-with-human showing and the plain
			// splash hidden. OutFromWaterfall and Stage4Turn swap the two splashes later.
			TrainingManager.Instance.stage4BackgroundObjects [(int)TrainingManager.Stage4ObjectType.Waterfall].SetActive (true);
			TrainingManager.Instance.stage4BackgroundObjects [(int)TrainingManager.Stage4ObjectType.SplashWithHuman].SetActive (true);
			TrainingManager.Instance.stage4BackgroundObjects [(int)TrainingManager.Stage4ObjectType.SplashOnly].SetActive (false);
			StayInWaterfall ();
			break;
		case 5:
			Stage5MoveToCenter ();
			break;
		case 6:
			break;
		}
	}


	/// <summary>
	/// Reached when a rank-0 ping-pong tween completes and at the end of Stage3Move4. For rank 3 it
	/// calls Move again, so the climb repeats.
	/// </summary>
	private void OnCompleteHandler(){
		switch (UserData.NowRank) {

		case 0:

			TurnImage ();
			break;

		case 3:
			Move ();
			break;
		case 1:
		case 2:
		case 4:
		case 5:
			break;
		default:
			TurnImage ();
			break;
		}
	}

	public void Stage1Stop(){
		// Adds zero x over 1 s, which holds the catcher in place for that second.
		iTween.MoveAdd (gameObject, iTween.Hash ("x", 0, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none, "islocal", true));

	}


	public void Stage1Move(){
		// The step is -3 times the image's x scale. A scale of 1 gives x -3 and a flipped scale of
		// -1 gives x +3, so the direction follows TurnImage.
		iTween.MoveAdd (gameObject, iTween.Hash ("x", 3f * catcherImageObject.transform.localScale.x * -1f, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none, "islocal", true));

	}



	private void Stage3Move2(){
		// Plays the step-up animation, then a zero-distance 0.3 s tween serves as a pause before
		// Stage3Move3.
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation3_2");
		//一段目、三段昇りきって降りてくる
		iTween.MoveAdd (gameObject, iTween.Hash ( "x", 0, "easeType", iTween.EaseType.linear, "time", 0.3f, "loopType", iTween.LoopType.none, "islocal", true,"oncomplete","Stage3Move3","oncompletetarget",gameObject));
	}


	private void Stage3Move3(){
		// Snaps in 0.1 s to the fixed point (327, -115).
		iTween.MoveTo (gameObject, iTween.Hash ( "position",  new Vector3(327f,-115,0),"easeType", iTween.EaseType.linear, "time",0.1f, "loopType", iTween.LoopType.none, "islocal", true,"oncomplete","Stage3Move4","oncompletetarget",gameObject));
	}

	private void Stage3Move4(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation3_1");
		//二段目、すぐ歩き出す
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(-250f,-190,0),"easeType", iTween.EaseType.easeInOutQuad, "time", 1, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "OnCompleteHandler", "oncompletetarget", gameObject));
		// The background scroll uses its default 1 s, the same length as the 1 s walk to (-250,
		// -190) above.
		BackgroundBehaviour.Instance.MoveBackGround ();
	}

	/// <summary>
	/// Mirrors the image horizontally by negating x scale. The two-argument Vector3 sets z scale to
	/// 0.
	/// </summary>
	public void TurnImage(){
		scaleX = catcherImageObject.transform.localScale.x;
		scaleY = catcherImageObject.transform.localScale.y;

		catcherImageObject.transform.localScale = new Vector3 (scaleX * -1f, scaleY);
	}


	public void ShowGetVirtueEffect(){
		// Switching the effect off first makes it go through a fresh enable even while it is still
		// showing.
		if (getEffect.activeSelf) {
			getEffect.SetActive (false);
		}
		getEffect.SetActive (true);
	}



	private void Stage2MoveLeft(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation2_1");
		//左端へ向かう
		iTween.MoveTo (gameObject, iTween.Hash ("x", -210, "easeType", iTween.EaseType.linear, "time", nowMoveTime, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "Stage2MoveRight", "oncompletetarget", gameObject));
		// The sutra animator is resumed at speed 1 and restarted while the catcher walks left.
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Sutra].GetComponent<Animator> ().speed = 1f;
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Sutra].GetComponent<Animator> ().Play ("SutraAnimation");
	}


	private void Stage2MoveRight(){
		// Freezes the sutra at its first frame. The parent then scrolls to x 710 in 1 s and hides
		// the paper. After a 1.1 s delay it returns to x 0 in 0.5 s and shows the paper.
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Sutra].GetComponent<Animator> ().playbackTime = 0;
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Sutra].GetComponent<Animator> ().speed = 0f;
		//左から強制スクロールしてくる
		iTween.MoveTo (TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Parent], iTween.Hash ("x", 710, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "PaperInvisible", "oncompletetarget", gameObject));
		iTween.MoveTo (TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Parent], iTween.Hash ("x", 0, "easeType", iTween.EaseType.linear, "time", 0.5f, "delay", 1.1f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "PaperVisible", "oncompletetarget", gameObject));


		//パーツ巻き始める
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation2_2");
		// This walk to x 200 lasts 2 s, so the parent's return, finished at 1.6 s, is done before
		// Stage2MoveLeft runs again.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 200, "easeType", iTween.EaseType.linear, "time", 2f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "Stage2MoveLeft", "oncompletetarget", gameObject));
	}



	private void PaperInvisible(){
		//巻物を消す
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Paper].SetActive (false);
	}

	private void PaperVisible(){
		//巻物を表示
		TrainingManager.Instance.stage2BackgroundObjects [(int)TrainingManager.Stage2ObjectType.Paper].SetActive (true);
	}



	/// <summary>
	/// Holds the catcher under the waterfall at (0, -182) for a 2 s tween before it jumps out.
	/// </summary>
	private void StayInWaterfall(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation4_1");
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "y", -182, "easeType", iTween.EaseType.linear, "time", 2f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "OutFromWaterfall", "oncompletetarget", gameObject));
	


	}


	private void OutFromWaterfall(){
		//派手に吹っ飛ぶ

		TrainingManager.Instance.stage4BackgroundObjects [(int)TrainingManager.Stage4ObjectType.SplashWithHuman].SetActive (false);
		TrainingManager.Instance.stage4BackgroundObjects [(int)TrainingManager.Stage4ObjectType.SplashOnly].SetActive (true);

		int x = 0;
		// An unflipped scale of exactly 1 jumps right to 221. Any other value jumps left to -221.
		if (catcherImageObject.transform.localScale.x == 1f) {
			x = 221;
		} else {
			x = -221;
		}

		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation4_2");
		iTween.MoveTo (gameObject, iTween.Hash ("x", x, "y", -204, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "ShakeWithCold", "oncompletetarget", gameObject));
	}


	private void ShakeWithCold(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation4_3");
		int x = 0;
		if (catcherImageObject.transform.localScale.x == 1) {
			x = 221;
		} else {
			x = -221;
		}
		// The target equals the point OutFromWaterfall already reached, so this 1 s tween only
		// holds position while the shiver animation plays.
		iTween.MoveTo (gameObject, iTween.Hash ("x", x, "y", -204, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "IntoWaterfall", "oncompletetarget", gameObject));
	}

	private void IntoWaterfall(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation4_4");
		// Returns to the waterfall in 1 s, then Stage4Turn.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "y", -182, "easeType", iTween.EaseType.linear, "time", 1, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "Stage4Turn", "oncompletetarget", gameObject));

	}


	private void Stage4Turn(){
		TrainingManager.Instance.stage4BackgroundObjects [(int)TrainingManager.Stage4ObjectType.SplashWithHuman].SetActive (true);
		TrainingManager.Instance.stage4BackgroundObjects [(int)TrainingManager.Stage4ObjectType.SplashOnly].SetActive (false);
		// Flips x scale and resets y scale to 1, so the next jump goes to the other side. For
		// example, scale 1 becomes -1, and the next OutFromWaterfall goes to -221.
		catcherImageObject.transform.localScale = new Vector3(catcherImageObject.transform.localScale.x *-1,1); 
		StayInWaterfall ();
	}


	private void Stage5MoveToCenter(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation5_1");
		// Walks to the center in 3 s. SalutationForBuddha then plays its animation and starts no
		// further tween.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "easeType", iTween.EaseType.linear, "time", 3, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "SalutationForBuddha", "oncompletetarget", gameObject));

	}

	private void SalutationForBuddha(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation5_2");
	}

	/// <summary>
	/// Walks to x 313 in 3 s, then Stage5BackToLeft.
	/// </summary>
	public void Stage5MoveToRight(){
		gameObject.GetComponentInChildren<Animator> ().Play ("CatcherAnimation5_1");
		iTween.MoveTo (gameObject, iTween.Hash ("x", 313, "easeType", iTween.EaseType.linear, "time", 3, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "Stage5BackToLeft", "oncompletetarget", gameObject));
	}


	private void Stage5BackToLeft(){
		// Jumps to x -313 in 0.5 s while the background scrolls for the same 0.5 s, then walks
		// back to the center.
		iTween.MoveTo (gameObject, iTween.Hash ("x", -313, "easeType", iTween.EaseType.linear, "time", 0.5f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "Stage5MoveToCenter", "oncompletetarget", gameObject));
		BackgroundBehaviour.Instance.MoveBackGround (0.5f);
	}



}
