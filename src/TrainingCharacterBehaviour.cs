/*
 * Controls the player character as a singleton. It wanders the field in an iTween loop like the
 * animals. When an animal is tapped, MoveToAnimal queues it and the first queued tap starts a
 * lunge 80% of the way toward it. When the lunge ends, the character sits, and 0.85 s later
 * AnimationAttackEnd calls Dead on every queued animal and clears the queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainingCharacterBehaviour : SingletonBehaviour<TrainingCharacterBehaviour>
{
	private const float WALK_SPEED_RATE = 0.01f;
	private const float WAIT_TIME_MIN = 0.5f;
	private const float WAIT_TIME_MAX = 1.0f;
	private const int BODY_HEIGHT = 240;

	[SerializeField]
	GameObject trainingCharacterObject;

	Vector2 tempVec2 = Vector2.zero;
	bool isTweening = false;

	/// <summary>
	/// Animals tapped since the last attack finished. Later taps only join the queue.
	/// </summary>
	List<GameObject> lastAnimalObjList;
	Animator trainingCharacterAnimator;

	public bool isAttackAnimation = false;

	Vector2 SetVector2(float x, float y)
	{
		tempVec2.x = x;
		tempVec2.y = y;
		return tempVec2;
	}

	void Awake()
	{
		lastAnimalObjList = new List<GameObject>();
		trainingCharacterAnimator = this.gameObject.GetComponentInChildren<Animator>();
	}

	/// <summary>
	/// Wandering starts only when a TrainingManager exists, no story is running and the points
	/// quota is not yet full.
	/// </summary>
	new void Start()
	{
		if (SingletonBehaviour<TrainingManager>.Instance == null)
		{
			return;
		}

		if (SingletonBehaviour<StoryManager>.Instance != null)
		{
			return;
		}


		trainingCharacterAnimator.Play("mashita anime");

		//MP最大の場合は呼びだし済みにする
		if (StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity))
		{
			return;
		}

		WalkCharacter();
	}

	void Update()
	{
		if (SingletonBehaviour<TrainingManager>.Instance == null)
		{
			return;
		}
	}

	//トレーニングで歩く
	public void WalkCharacter()
	{
		// If a wait ends while queued animals remain from an attack, the character lunges toward
		// the origin instead of wandering.
		if (isAttackAnimation && lastAnimalObjList.Count > 0)
		{
			MoveToAnimal(null, new Vector2(0, 0));
			isAttackAnimation = false;
			return;

		}
		//目的地を決める
		Vector2 destPos = new Vector2(Random.Range(CommonConst.TRAINING_FIELD_LIMIT_X_MIN, CommonConst.TRAINING_FIELD_LIMIT_X_MAX), Random.Range(-40, CommonConst.TRAINING_FIELD_PLAYER_LIMIT_Y_MAX));
		//目的地までの距離を出す
		float dis = Vector2.Distance(this.gameObject.transform.localPosition, destPos);
		//動かす時間を出す
		float walkTime = dis * WALK_SPEED_RATE;
		//歩行アニメーション
		trainingCharacterAnimator.Play("mashita walk");
		//目的地に移動する
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"x", destPos.x,
			"y", destPos.y,
			"easeType", iTween.EaseType.easeInOutQuad,
			"time", walkTime,
			"loopType", iTween.LoopType.none,
			"islocal", true,
			"oncomplete", "StandAnimation",
			"oncompletetarget", this.gameObject
		));
		isTweening = true;
	}

	//トレーニングで到着時待機
	private void StandAnimation()
	{
		isTweening = false;

		//待機アニメーション
		trainingCharacterAnimator.Play("mashita anime");
		// 待機時間
		float randomTime = Random.Range(WAIT_TIME_MIN, WAIT_TIME_MAX);
		//待機してから移動する
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"delay", randomTime,
			"oncomplete", "WalkCharacter",
			"oncompletetarget", this.gameObject
		));
		// The flag is cleared after each wait, so only the first WalkCharacter after a sit can
		// take the re-lunge branch.
		isAttackAnimation = false;

	}

	//トレーニングで殺す為に飛んでいく
	public void MoveToAnimal(GameObject animalObj, Vector2 destPos)
	{
		// A second tap during a lunge makes the count 2, so it only queues; a null animal always
		// moves.
		if (animalObj != null)
		{
			lastAnimalObjList.Add(animalObj);
		}

		//すでに動いていたらやめる
		if (lastAnimalObjList.Count > 1 && animalObj != null)
		{
			return;
		}

		//動画中だったら停止する
		if (this.gameObject.GetComponent<iTween>() != null)
		{
			iTween.Stop(this.gameObject);
		}

		float walkTime = 0.5f;
		//目標点をバウンドに動かす
		destPos = Vector2.Lerp(this.transform.localPosition, destPos, 0.8f);
		// The target is pulled 80% of the way; for example, from (0,0) to (100,50) it becomes
		// (80,40).
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"x", destPos.x,
			"y", destPos.y,
			"easeType", iTween.EaseType.easeInOutQuad,
			"time", walkTime,
			"loopType", iTween.LoopType.none,
			"islocal", true,
			"oncomplete", "MoveToAnimalEnd",
			"oncompletetarget", this.gameObject
		));
	}

	//トレーニングで殺す為に飛んで行ったがそこで待機
	private void MoveToAnimalEnd()
	{
		//座っているアニメーション
		trainingCharacterAnimator.Play("mashita sit");
		isAttackAnimation = true;
		// The 0.85 s delay lets the sit animation play before queued animals are thrown.
		CoroutineCommon.CallWaitForSeconds(0.85f, () =>
		{
			AnimationAttackEnd();
		});
	}

	public void AnimationAttackEnd()
	{
		//順番に飛んでいく
		if (lastAnimalObjList.Count > 0)
		{

			// Each animal's Dead may defer itself until the fever is over, but the queue is
			// cleared either way.
			foreach (var animalObj in lastAnimalObjList)
			{
				animalObj.GetComponent<TrainingAnimalBehaviour>().Dead();
			}
			lastAnimalObjList.Clear();
		}
		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeRoar();
	}


	//逃げた
	public void ClearMove()
	{
		// Runs the character back to the field origin in 0.5 s.
		iTween.Stop(this.gameObject);
		float walkTime = 0.5f;
		var destPos = SetVector2(0, 0);
		//目的地に移動する
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"x", destPos.x,
			"y", destPos.y,
			"easeType", iTween.EaseType.easeInQuad,
			"time", walkTime,
			"loopType", iTween.LoopType.none,
			"islocal", true

		));
	}
}
