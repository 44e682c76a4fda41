/*
 * Drives one animal on the training field. A normal animal wanders between random points with
 * iTween and waits between walks. A fever animal slides sideways every frame until it passes a
 * dead line. Tapped marks it dead, sends the character to it and plays a knock-back hop. The
 * character later calls Dead, which waits until TrainingManager reports every fever animal out,
 * then throws the animal at the screen, swaps in a cracked-glass sprite, drops it, and finally
 * Vanish awards points, updates field counters and destroys it. FeverMove has to run before Start,
 * otherwise Start has already begun the wander loop.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TrainingAnimalBehaviour : MonoBehaviour
{
	/// <summary>
	/// Seconds of walk per unit of distance; for example, a 300-unit trip takes 3 seconds.
	/// </summary>
	private const float WALK_SPEED_RATE = 0.01f;
	private const float FEVER_SPEED_RATE = 0.003f;
	private const float WAIT_TIME_MIN = 0.5f;
	private const float WAIT_TIME_MAX = 1.0f;
	private const int START_POS_X_OUTSIDE = 500;
	private const float DEATH_ANIMATION_TIME = 0.5f;
	/// <summary>
	/// Ceiling applied to TotalVirtueQuantity in OnlyAddVirtue.
	/// </summary>
	private const float TOTAL_MP_MAX_LIMIT = 1000000000f;
	[SerializeField]
	float FEVER_MOVE_SPEED = 10;
	[SerializeField]
	GameObject trainingAnimalObject;
	/// <summary>
	/// Half-width of the random jitter added to the fever speed each frame, so the per-frame speed
	/// ranges from 5 to 15 by default.
	/// </summary>
	float FEVER_MOVE_SPEED_ADD_RANDOM_RANGE = 5;
	bool isTweening = false;
	/// <summary>
	/// Scratch vectors reused by SetVector3 and SetVector2. Vector3 and Vector2 are structs, so
	/// callers get copies and the reuse does not leak between calls.
	/// </summary>
	Vector3 tempVec3 = Vector3.zero;
	Vector2 tempVec2 = Vector2.zero;
	BoxCollider2D collider;
	/// <summary>
	/// Points awarded in OnlyAddVirtue. It is set from TransmigrationCount in Start for normal
	/// animals and in FeverMove for fever animals.
	/// </summary>
	float addMpValue = 1;
	/// <summary>
	/// Set on the first tap. It blocks further taps, ClearMove and fever motion, and makes
	/// LateUpdate keep the animal on top.
	/// </summary>
	bool isDead = false;

	/// <summary>
	/// Fever animals are destroyed once their local x passes +550 or -550.
	/// </summary>
	float ANIMAL_DEAD_LINE_X = 550;

	int nowSpriteID = 0;

	/// <summary>
	/// Set only by FeverMove. Start skips the wander setup when it is true, and Update moves the
	/// animal only when it is true.
	/// </summary>
	bool isFeverAnimal = false;

	//アニメーション関連
	[SerializeField]
	GameObject[] aliveImageObjects;
	[SerializeField]
	GameObject deadImageObject;

	[SerializeField]
	string collisionObjectName;

	[SerializeField]
	Animator aliveAnimation;
	[SerializeField]
	Image deadImage;

	[SerializeField]
	Sprite CrashGlassSprite;

	/// <summary>
	/// Set when Dead is called while fever animals are still out. Update retries Dead once
	/// TrainingManager's flag turns true.
	/// </summary>
	bool isDeadWaitingForFinishFever = false;

	Vector3 SetVector3(float x,float y,float z)
	{
		tempVec3.x = x;
		tempVec3.y = y;
		tempVec3.z = z;
		return tempVec3;
	}

	Vector2 SetVector2(float x, float y)
	{
		tempVec2.x = x;
		tempVec2.y = y;
		return tempVec2;
	}

	// Use this for initialization
	void Awake()
	{
		//Start()よりも前に処理したい時はこっち

	}

	/// <summary>
	/// The collider is sized to the named child's rect times its scale; for example, a sizeDelta of
	/// 100x80 at scale 0.5 gives a 50x40 box.
	/// </summary>
	void Start()
	{
		//Initialize
		isDead = false;
		collider = this.GetComponent<BoxCollider2D>();
		GameObject collisionObject = this.transform.FindChild(collisionObjectName).gameObject;
		collider.size = new Vector2(collisionObject.GetComponent<RectTransform>().sizeDelta.x * collisionObject.transform.localScale.x,
			collisionObject.GetComponent<RectTransform>().sizeDelta.y * collisionObject.transform.localScale.y);

		// Normal animals award 1, 2 or 3 points for 0, 1 or 2 transmigrations, and 4 points for
		// any higher count.
		if (!isFeverAnimal)
		{
			switch (UserData.TransmigrationCount)
			{
				case 0:
					addMpValue = 1;
					break;
				case 1:
					addMpValue = 2;
					break;
				case 2:
					addMpValue = 3;
					break;
				default:
					addMpValue = 4;
					break;
			}

			WalkCharacter();

			// Starts the idle animation at a random normalized time between 0 and 0.5, so animals
			// spawned together do not move in step.
			float randomTime = Random.Range(0.0f, 0.5f);
			aliveAnimation.Play(Animator.StringToHash(aliveAnimation.name), 0, randomTime);
		}

	}

	void Update()
	{
		if (SingletonBehaviour<TrainingManager>.Instance == null)
		{
			return;
		}

		// This is where a deferred death from Dead finally runs. The flag is cleared first so Dead
		// is not retried on later frames.
		if (SingletonBehaviour<TrainingManager>.Instance.isFeverAnimalAllOut && isDeadWaitingForFinishFever)
		{
			isDeadWaitingForFinishFever = false;
			Dead();
			return;
		}
		if (isFeverAnimal)
		{
			if (isDead)
			{
				return;
			}
			//熱狂時に左右方向に動く

			float randomRange = Random.Range(-FEVER_MOVE_SPEED_ADD_RANDOM_RANGE, FEVER_MOVE_SPEED_ADD_RANDOM_RANGE);


			Vector3 scale = trainingAnimalObject.transform.localScale;
			// A negative x scale means WalkCharacter or FeverMove faced the animal right, so it
			// moves right.
			if (scale.x < 0)
			{
				// For example, a speed of 10 and jitter of +2 at a deltaTime of 1/60 move it 12
				// units this frame.
				transform.localPosition = SetVector3(
					transform.localPosition.x + (FEVER_MOVE_SPEED + randomRange) * Time.deltaTime * 60,
					transform.localPosition.y,
					0);

				Vector3 pos = transform.localPosition;

				if (pos.x > ANIMAL_DEAD_LINE_X)
				{
					DestroyMe();
				}
			}
			else
			{
				transform.localPosition = SetVector3(
					transform.localPosition.x - (FEVER_MOVE_SPEED + randomRange) * Time.deltaTime * 60,
					transform.localPosition.y,
					0);

				if (transform.localPosition.x < -ANIMAL_DEAD_LINE_X)
				{
					DestroyMe();
				}
			}



		}
	}

	void LateUpdate()
	{
		//親Objectより上に表示させる
		if (isDead)
		{
			// Moving the object to last sibling draws the dying animal above the others under the
			// same parent.
			gameObject.transform.SetAsLastSibling();
		}
	}

	//トレーニングで歩く
	private void WalkCharacter()
	{
		//目的地を決める
		Vector2 destPos = new Vector2(Random.Range(CommonConst.TRAINING_FIELD_LIMIT_X_MIN, CommonConst.TRAINING_FIELD_LIMIT_X_MAX), Random.Range(CommonConst.TRAINING_FIELD_LIMIT_Y_MIN, CommonConst.TRAINING_FIELD_LIMIT_Y_MAX));
		//目的地までの距離を出す
		float dis = Vector2.Distance(this.gameObject.transform.localPosition, destPos);
		//動かす時間を出す
		float walkTime = dis * WALK_SPEED_RATE;
		// Flips the sprite to face the destination: negative x scale when walking right, positive
		// when walking left.
		if (destPos.x > this.transform.localPosition.x)
		{
			trainingAnimalObject.transform.localScale = SetVector3(Mathf.Abs(trainingAnimalObject.transform.localScale.x) * -1, trainingAnimalObject.transform.localScale.y, trainingAnimalObject.transform.localScale.z);
		}
		else
		{
			trainingAnimalObject.transform.localScale = SetVector3(Mathf.Abs(trainingAnimalObject.transform.localScale.x), trainingAnimalObject.transform.localScale.y, trainingAnimalObject.transform.localScale.z);
		}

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
		// The oncomplete callback chains into StandAnimation, which chains back here, giving an
		// endless wander loop until iTween.Stop is called.
		isTweening = true;
	}

	//トレーニングで到着時待機
	private void StandAnimation()
	{
		// The MoveTo is given only a delay and a completion callback, so it schedules
		// WalkCharacter after a random 0.5 to 1.0 second wait.
		isTweening = false;
		// 待機時間
		float randomTime = Random.Range(WAIT_TIME_MIN, WAIT_TIME_MAX);
		//待機してから移動する
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"delay", randomTime,
			"oncomplete", "WalkCharacter",
			"oncompletetarget", this.gameObject
		));
	}

	//トレーニングで倒された
	private void OnlyAddVirtue()
	{
		//調子が良ければMPをアップ

		float buyProteinMagnification = 1;
		// Protein triples the award; for example, addMpValue 4 gives 12. The int cast only
		// truncates fractions, and the inputs here are whole numbers.
		if (UserData.isBuyProtein)
		{
			buyProteinMagnification = 3;//プロテインブースト
		}
		int addMpValueCalcByProtein = (int)(addMpValue * buyProteinMagnification);
		UserData.NowVirtueQuantity += addMpValueCalcByProtein;

		// Current points are capped at the quota of the current stage.
		if (UserData.NowVirtueQuantity > StageManager.virtueQuota[UserData.NowStage])
		{
			UserData.NowVirtueQuantity = StageManager.virtueQuota[UserData.NowStage];
		}

		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);

		//トータルの獲得MPも加算する
		UserData.TotalVirtueQuantity += addMpValueCalcByProtein;
		if (UserData.TotalVirtueQuantity >= TOTAL_MP_MAX_LIMIT)
		{
			UserData.TotalVirtueQuantity = TOTAL_MP_MAX_LIMIT;
		}

		SingletonBehaviour<SaveDataManager>.Instance.SaveTotalVirtue(UserData.TotalVirtueQuantity);


		//Game Centerのアチーブメントをチェック
		SingletonBehaviour<MyGameCenterManager>.Instance.OnAchieveReleaseToGameCenter();

	}

	//タップでDEAD
	public void Tapped()
	{
		// Taps repeat every frame while held, so this guard makes only the first one count.
		if (isDead)
		{
			return;
		}
		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeAttack();
		isDead = true;
		// The wander tween is stopped first so it does not fight the knock-back tweens below.
		iTween.Stop(this.gameObject);
		// The character lunges to this spot, and the animal is queued in its list.
		Vector2 destPos = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y);
		// 瞬速で座り攻撃する
		TrainingCharacterBehaviour.Instance.MoveToAnimal(this.gameObject, destPos);

		//ByouHit
		GameObject byouHitObj = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Particle/CombatEffect");
		GameObject byouHit = Dortefen.PageFlow.InstantiateManager.Instantiate(this.gameObject, byouHitObj);
		byouHit.transform.position = new Vector3(transform.position.x, transform.position.y);

		//吹っ飛ぶ
		var plusFlip = Mathf.Sign(this.gameObject.transform.localPosition.x) * 2;
		// plusFlip pushes the animal further from the center: x = -120 gives -2. Together with the
		// two vertical adds it forms a 0.45 s hop, rising 1 over 0.2 s and falling back after 0.25
		// s. The sprite becomes the corpse when the rise ends.
		iTween.MoveAdd(this.gameObject, iTween.Hash("islocal", true, "x", plusFlip, "time", 0.45f, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none));
		iTween.MoveAdd(this.gameObject, iTween.Hash("islocal", true, "y", 1, "time", 0.2f, "easeType", iTween.EaseType.easeOutQuad, "loopType", iTween.LoopType.none, "oncomplete", "ChangeSpriteToDead", "oncompletetarget", this.gameObject));
		iTween.MoveAdd(this.gameObject, iTween.Hash("islocal", true, "y", -1, "time", 0.2f, "delay", 0.25f, "easeType", iTween.EaseType.easeOutBounce, "loopType", iTween.LoopType.none));


	}

	//ちゃんと死体へ
	private void ChangeSpriteToDead()
	{
		// Freezing the animator before hiding the alive images leaves only the dead image visible.
		aliveAnimation.speed = 0.0f;

		deadImageObject.SetActive(true);

		foreach (GameObject ani in aliveImageObjects)
		{
			ani.SetActive(false);
		}
	}

	//デフォルト
	public void Dead()
	{
		// Death is postponed while fever animals are still out; Update calls this again later.
		if (!SingletonBehaviour<TrainingManager>.Instance.isFeverAnimalAllOut)
		{
			isDeadWaitingForFinishFever = true;
			return;
		}
		float time = 0.2f;
		iTween.Stop(this.gameObject);
		deadImageObject.SetActive(true);
		foreach (GameObject ani in aliveImageObjects)
		{
			ani.SetActive(false);
		}


		//投げ飛ばし
		iTween.MoveAdd(this.gameObject, iTween.Hash(
			"islocal", true,
			"time", time,
			"easeType", iTween.EaseType.easeInCubic,
			"y", 8
		));
		// The second add starts 0.25 s in, after the first rise of 8 ends, and drops 10, for a net
		// fall of 2.
		iTween.MoveAdd(this.gameObject, iTween.Hash(

			"islocal", true,
			"time", time,
			"delay", time + 0.05f,
			"easeType", iTween.EaseType.easeInCubic,
			"y", -10
		));

		//デフォルト
		float scaleX = 2;

		// Scales up to 2 while keeping the sign of x, so facing is preserved. When done,
		// CrashToScreen runs.
		iTween.ScaleTo(
			trainingAnimalObject.gameObject,
			iTween.Hash(

				"islocal", true,
				"time", 0.5f,
				"x", (scaleX * Mathf.Sign(trainingAnimalObject.transform.localScale.x)),
				"y", (scaleX),

				"easeType", iTween.EaseType.easeInCubic,
				"oncomplete", "CrashToScreen",
				"oncompletetarget", this.gameObject
				)
				);

		// The int overload gives 90 to 269 degrees, and an even roll from 0 to 99 negates it, so
		// the spin direction is random.
		float amount = UnityEngine.Random.Range(90, 270);
		if (UnityEngine.Random.Range(0, 100) % 2 == 0)
		{
			amount *= -1;
		}

		iTween.RotateAdd(
			deadImageObject.gameObject,
			iTween.Hash(
				"islocal", true,
				"amount", new Vector3(0, 0, amount),
				"time", 0.5f,
				"easeType", iTween.EaseType.easeInCubic,
				"looptype", iTween.LoopType.loop
				)
				);
	}

	/// <summary>
	/// Shows the cracked-glass sprite at native size. Only the spin tween is stopped. After 0.25 s
	/// the animal falls 8 to 12 units, then Vanish runs.
	/// </summary>
	private void CrashToScreen()
	{
		deadImage.sprite = CrashGlassSprite;
		deadImage.SetNativeSize();
		iTween.Stop(deadImageObject.gameObject, "rotate");

		SingletonBehaviour<TrainingManager>.Instance.SetIntensiveLineEffect(true);

		float delayTime = 0.25f;
		float minDropDistance = 8;
		float maxDropDistance = 12;
		float dropDistance = Random.Range(minDropDistance, maxDropDistance);


		iTween.MoveAdd(
			this.gameObject,
			iTween.Hash(

				"islocal", true,
				"delay", delayTime,
				"easeType", iTween.EaseType.easeInCubic,
				"y", -dropDistance,
				"oncomplete", "Vanish",
				"oncompletetarget", this.gameObject
			)
		);
	}

	//消滅
	private void Vanish()
	{
		// Vanish is the end of every death chain. It awards points, resets the line effect and
		// timers, updates counts, spawns a particle and destroys the object.
		iTween.Stop(this.gameObject);
		OnlyAddVirtue();
		SingletonBehaviour<TrainingManager>.Instance.SetIntensiveLineEffect(false);
		SingletonBehaviour<TrainingManager>.Instance.SetLastVirtueCureCountStart();
		SingletonBehaviour<TimeManager>.Instance.UpdateVirtueDelayTime();

		// Only normal animals count toward NowVirtueQuantityOnField, and the count is clamped so
		// it never goes below 0.
		if (!isFeverAnimal)
		{
			UserData.NowVirtueQuantityOnField -= 1;
		}
		UserData.NowVirtueQuantityOnField = Mathf.Max(0, UserData.NowVirtueQuantityOnField);
		SingletonBehaviour<DebugManager>.Instance.debugOnGUIText3 = "フィールド上の敵の数:" + UserData.NowVirtueQuantityOnField + "/" + UserData.virtueCreateMax;
		if (UserData.NowVirtueQuantityOnField <= 0)
		{
			// When the field empties, the Buddha check and ad-charge button run for everyone
			// except players on transmigration 0 and rank 0.
			if (!(UserData.TransmigrationCount == 0 && UserData.NowRank == 0))
			{
				//健康祈願絵馬チェック
				SingletonBehaviour<BuddhaCollaborationManager>.Instance.JudgeAndInstantiateBuddha();
				if (AdfurikunManager.isAdMovieCanPlay
						&& SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable())
				{
					SingletonBehaviour<TrainingManager>.Instance.SetActiveChargeButton(true);
					if (!UserData.isTutorialShowed[(int)TutorialManager.TUTO.MEMORY_CHARGE])
					{
						SingletonBehaviour<TutorialManager>.Instance.StartTutorial((int)TutorialManager.TUTO.MEMORY_CHARGE);
					}
				}
			}
		}


		SingletonBehaviour<ParticleManager>.Instance.CreateParticle(
					"Prefabs/Particle/MuscleParticle",
					new Vector3(this.transform.position.x, this.transform.position.y, 0));

		// The animal is removed from TrainingManager's list before Destroy, so the list holds no
		// destroyed object.
		TrainingManager.trainingAnimalObjList.Remove(this.gameObject);
		Destroy(this.gameObject);

	}

	//逃げた
	public void ClearMove()
	{
		// The animal runs to the nearer side edge, x = ±550, in 0.5 s. Dead animals are left
		// alone.
		if (isDead)
		{
			return;
		}

		var destPos = SetVector2(550 * Mathf.Sign(this.transform.localPosition.x), this.transform.localPosition.y);
		float walkTime = 0.5f;
		iTween.Stop(this.gameObject);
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

	//熱狂時の動き
	public void FeverMove(bool isToLeft)
	{
		isFeverAnimal = true;

		// Fever animals award 1 point for up to 2 transmigrations and 3 points after that.
		switch (UserData.TransmigrationCount)
		{
			case 0:
				addMpValue = 1;
				break;
			case 1:
				addMpValue = 1;
				break;
			case 2:
				addMpValue = 1;
				break;
			default:
				addMpValue = 3;
				break;
		}

		// destPos here only decides which way the sprite faces. The motion itself comes from
		// Update, and the ±30 y offset has no other effect.
		float randomOffsetY = 30;
		float randomDropY = Random.Range(-randomOffsetY, randomOffsetY);
		Vector2 destPos;
		if (isToLeft)
		{
			destPos = new Vector2(-700, transform.localPosition.y + randomDropY);
		}
		else
		{
			destPos = new Vector2(700, transform.localPosition.y + randomDropY);
		}


		if (destPos.x > trainingAnimalObject.transform.localPosition.x)
		{
			trainingAnimalObject.transform.localScale = SetVector3(Mathf.Abs(trainingAnimalObject.transform.localScale.x) * -1, trainingAnimalObject.transform.localScale.y, trainingAnimalObject.transform.localScale.z);
		}
		else
		{
			trainingAnimalObject.transform.localScale = SetVector3(Mathf.Abs(trainingAnimalObject.transform.localScale.x), trainingAnimalObject.transform.localScale.y, trainingAnimalObject.transform.localScale.z);
		}

		isTweening = true;

		float randomTime = Random.Range(0.0f, 0.5f);
		aliveAnimation.Play(Animator.StringToHash(aliveAnimation.name), 0, randomTime);
	}

	/// <summary>
	/// This exit is used only by fever animals that leave the field. No points are awarded and no
	/// list entry is removed.
	/// </summary>
	void DestroyMe()
	{
		isTweening = false;
		Destroy(gameObject);
	}
}
