/*
 * Runs the battle scene's character visuals. On Start, Init places the player character, with a
 * skin chosen by UserData.isSuntannedProgress. Once all three endings have been shown it also adds
 * a boss under the enemy object, then either plays the entry effects or shows the characters
 * straight away. An attack goes from OnClickAttackButton to PlayAttackTogetherAnimation, whose
 * iTween oncomplete callbacks call ShowAttackEffect and then EndAttackAnimation. The isTweening
 * and isShowAttackEffect flags link these calls, so a click during a running attack first finishes
 * it. Low stamina turns the UI red and shows the sweat effect, and HideSweatEffect undoes this.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleAnimationManager : SingletonBehaviour<BattleAnimationManager>
{
	[SerializeField] private GameObject enemyObject;
	[SerializeField] private GameObject playerParentObject;

	GameObject bossObject;
	GameObject playerObject;

	/// <summary>
	/// Scratch value reused by SetVector2; Vector2 is a struct, so callers get a copy and stored
	/// positions don't change when it is overwritten later.
	/// </summary>
	private Vector2 tempVec = Vector2.zero;
	private Vector2 playerDefaultPosition;
	private Vector2 enemyDefaultPosition;

	private bool isTweening = false;
	private bool isShowAttackEffect = false;

	[SerializeField] private GameObject effectParentObject;
	private GameObject combatEffect;

	[SerializeField] private GameObject sweatEffectObject;
	[SerializeField] private Image[] colorChangeableImages;
	[SerializeField] private Text colorChangeableText;
	[SerializeField] private GameObject inactiveButtonImageObject;
	[SerializeField] private GameObject attackButtonFlashObject;
	[SerializeField] private Animator[] entryEffectAnimators;
	[SerializeField] private CanvasGroup[] charactersCanvasGroups;
	[SerializeField] private uTools.uTweenPosition[] charactersUTweens;
	[SerializeField] private uTools.uTweenPosition enemyIdelUTween;

	/// <summary>
	/// Static flag read once by Init: when true, the entry effects play and the flag goes back to
	/// false, so a later Init shows the characters without them.
	/// </summary>
	public static bool isImmediatelyAfterBattleStart = false;

	Vector2 SetVector2(float x, float y)
	{
		tempVec.x = x;
		tempVec.y = y;

		return tempVec;
	}

	void Awake()
	{
	}

	void Start()
	{
		this.Init();
	}

	void Update()
	{

	}

	void Init()
	{
		//プレイヤーキャラクターの準備
		GameObject obj = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Common/PlayerCharacter", false);
		playerObject = Dortefen.PageFlow.InstantiateManager.Instantiate(playerParentObject, obj);
		CommonConst.CharacterID id = CommonConst.CharacterID.MainHeroWhite;
		if (UserData.isSuntannedProgress)
		{
			id = CommonConst.CharacterID.MainHeroBlack;
		}
		else
		{
			id = CommonConst.CharacterID.MainHeroWhite;
		}
        SingletonBehaviour < ResourceManager >.Instance.ApplyMultiJointCharaImages(playerObject, (int)id);

		playerObject.transform.localPosition = new Vector3(0, 0, 0);
		playerObject.transform.localScale = new Vector3(0.5f, 0.5f, 1);

		// These positions are taken before any tween moves the objects; EndAttackAnimation snaps
		// both objects back to them.
		playerDefaultPosition = SetVector2(playerParentObject.transform.localPosition.x, playerParentObject.transform.localPosition.y);
		enemyDefaultPosition = SetVector2(enemyObject.transform.localPosition.x, enemyObject.transform.localPosition.y);

		//最終バトル時のボスキャラクターの準備
		if (UserData.isEndingShowed[0] && UserData.isEndingShowed[1] && UserData.isEndingShowed[2]) {
			obj = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Common/PlayerCharacter", false);
			bossObject = Dortefen.PageFlow.InstantiateManager.Instantiate(enemyObject, obj);
			id = CommonConst.CharacterID.Boss;
            SingletonBehaviour < ResourceManager >.Instance.ApplyMultiJointCharaImages(bossObject, (int)id);
			bossObject.transform.localPosition = new Vector3 (0, 140, 0);
			bossObject.transform.localScale = new Vector3 (1, 1, 1);
			enemyDefaultPosition = SetVector2(enemyObject.transform.localPosition.x, enemyObject.transform.localPosition.y);
		}

		//初回バトル開始直後の場合
		if (isImmediatelyAfterBattleStart)
		{
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeReady();

			foreach (Animator entryEffectAnimator in entryEffectAnimators)
			{
				entryEffectAnimator.enabled = true;
			}

			foreach (CanvasGroup characterCanvasGroup in charactersCanvasGroups)
			{
				characterCanvasGroup.alpha = 0;
			}

			foreach (uTools.uTweenPosition characterUTween in charactersUTweens)
			{
				characterUTween.enabled = true;
			}

			isImmediatelyAfterBattleStart = false;
		}
		else
		{
			foreach (Animator entryEffectAnimator in entryEffectAnimators)
			{
				entryEffectAnimator.enabled = false;
			}

			foreach (CanvasGroup characterCanvasGroup in charactersCanvasGroups)
			{
				characterCanvasGroup.alpha = 1;
			}

			foreach (uTools.uTweenPosition characterUTween in charactersUTweens)
			{
				characterUTween.enabled = false;
			}

			enemyIdelUTween.enabled = true;
		}
	}

	/// <summary>
	/// If an attack is still tweening, both tweens are stopped and the effect is fired if it has
	/// not fired yet. EndAttackAnimation then clears isTweening, so the recursive call starts a
	/// fresh attack instead of looping.
	/// </summary>
	public void PlayAttackTogetherAnimation()
	{
		if (isTweening)
		{
			iTween.Stop(playerParentObject);
			iTween.Stop(enemyObject);

			if (isShowAttackEffect == false)
			{
				isShowAttackEffect = true;

				ShowAttackEffect();
			}

			EndAttackAnimation();

			PlayAttackTogetherAnimation();

			return;
		}

		isTweening = true;

		// Timing: the eased move lasts 0.2 s after a 0.05 s delay and ends at 0.25 s. The linear
		// move to the same point starts at 0.35 s (0.2 + 0.15) and ends at 0.45 s.
		float time1 = 0.2f;
		float time2 = 0.1f;

		// The Vector2 converts to a Vector3 with z = 0; the enemy lunges to local (-30, 0) and the
		// player to (30, 50).
		Vector3 endPosition = SetVector2(-30, 0);

		iTween.MoveTo(enemyObject, iTween.Hash("position", endPosition, "easeType", iTween.EaseType.easeInBack, "time", time1, "delay", 0.05f, "loopType", iTween.LoopType.none, "islocal", true));
		iTween.MoveTo(enemyObject, iTween.Hash("position", endPosition, "easeType", iTween.EaseType.linear, "time", time2, "delay", time1 + 0.15f, "loopType", iTween.LoopType.none, "islocal", true));

		endPosition = SetVector2(30, 50);

		// Only the player's tweens carry callbacks: the first calls ShowAttackEffect at 0.25 s,
		// and the second calls EndAttackAnimation at 0.45 s.
		iTween.MoveTo(playerParentObject, iTween.Hash("position", endPosition, "easeType", iTween.EaseType.easeInBack, "time", time1, "delay", 0.05f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "ShowAttackEffect", "oncompletetarget", this.gameObject));
		iTween.MoveTo(playerParentObject, iTween.Hash("position", endPosition, "easeType", iTween.EaseType.linear, "time", time2, "delay", time1 + 0.15f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "EndAttackAnimation", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// Clicks do nothing once the enemy HP is 0 or below, and need at least ENEMY_ATTACK_VALUE
	/// stamina; otherwise a tired message is shown. A click during a running attack is handled
	/// inside PlayAttackTogetherAnimation.
	/// </summary>
	public void OnClickAttackButton()
	{
		if (UserData.nowEnemyHP <= 0)
		{
			return;
		}

		if (UserData.NowStamina >= LevelDesignConst.ENEMY_ATTACK_VALUE)
		{
			this.PlayAttackTogetherAnimation();
		}
		else
		{
			SingletonBehaviour<BattleTextManager>.Instance.SetBattleWindowMessageText("ボクは つかれて うごけない！", false);
		}
	}

	void ShowAttackEffect()
	{
		Debug.Log("[ShowAttackEffect]");

		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeAttack();

		// Setting the flag here stops the interruption path in PlayAttackTogetherAnimation from
		// firing the effect a second time.
		isShowAttackEffect = true;

		//Particleの生成
		if (combatEffect == null)
		{
			GameObject obj = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Particle/CombatEffect", false);
			combatEffect = Dortefen.PageFlow.InstantiateManager.Instantiate(effectParentObject, obj);
			combatEffect.transform.position = new Vector3(this.transform.position.x, this.transform.position.y);
		}
		else
		{
			// Reuses the single combat effect: turning it off and on again runs its enable-time
			// behaviour again instead of creating a new copy.
			Debug.Log("CE setActive");
			combatEffect.SetActive(false);
			combatEffect.SetActive(true);
		}

		//ダメージ文字のエフェクトを出す

		GameObject damageTextPrefab = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Common/DamageTextEffectParent", false);
		GameObject damageTextEffect = Dortefen.PageFlow.InstantiateManager.Instantiate(effectParentObject, damageTextPrefab);
		damageTextEffect.transform.position = new Vector3(0, 0, 0);

		//体力を減らす
		SingletonBehaviour<SculptureManager>.Instance.DecreaseStamina();
		// Stamina is checked after DecreaseStamina, so the hit that leaves 1 or less turns the UI
		// red.
		if (UserData.NowStamina <= 1)
		{
			this.SetObjectsColor(Color.red, Color.red);
		}
	}

	/// <summary>
	/// Clears both attack flags so the next click starts a fresh attack, then restores the default
	/// positions.
	/// </summary>
	void EndAttackAnimation()
	{
		Debug.Log("EndAttackAnimation");
		isTweening = false;
		isShowAttackEffect = false;

		playerParentObject.transform.localPosition = SetVector2(playerDefaultPosition.x, playerDefaultPosition.y);
		enemyObject.transform.localPosition = SetVector2(enemyDefaultPosition.x, enemyDefaultPosition.y);

		if (UserData.NowStamina <= 1)
		{
			this.ShowSweatEffect();
		}
	}

	public void ShowSweatEffect()
	{
		sweatEffectObject.SetActive(true);
		// While sweating, the inactive-button image is shown and the attack button flash is turned
		// off.
		inactiveButtonImageObject.SetActive(true);
		attackButtonFlashObject.SetActive(false);
	}

	public void HideSweatEffect()
	{
		sweatEffectObject.SetActive(false);
		inactiveButtonImageObject.SetActive(false);
		// The flash comes back only while the enemy is alive and no fever effect is active.
		if (UserData.nowEnemyHP > 0 && !SingletonBehaviour<SculptureManager>.Instance.isFeverEffectActive)
		{
			attackButtonFlashObject.SetActive(true);
		}

		this.SetObjectsColor(Color.white, Color.white);
	}

	/// <summary>
	/// destColor1 goes to every image in colorChangeableImages and destColor2 to the single text.
	/// </summary>
	void SetObjectsColor(Color destColor1, Color destColor2)
	{
		foreach (Image image in colorChangeableImages)
		{
			image.color = destColor1;
		}

		colorChangeableText.color = destColor2;
	}

	public void OnEnabledEnemyIdelUTween()
	{
		// Enables the idle tween after a 0.1 s delay.
		CoroutineCommon.CallWaitForSeconds(0.1f, () =>
		{
			enemyIdelUTween.enabled = true;
		});
	}

	public void SetBossColor(CommonConst.CharacterID id)
	{
        // bossObject exists only when Init took the final-battle branch; BattleEnemyController
        // calls this only when isBoss is set.
        SingletonBehaviour < ResourceManager >.Instance.ApplyMultiJointCharaImages(bossObject, (int)id);
	}

	/// <summary>
	/// AttackButtonのフラッシュ演出オンオフ
	/// </summary>
	public void SetAttackButtonAnimation(bool value) {
		attackButtonFlashObject.SetActive(value);
	}

}
