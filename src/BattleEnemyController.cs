/*
 * Sets up the enemy image on Start and runs the defeat sequence. In normal battles it shows the
 * sprite for the current muscle. In the final battle the image is made transparent, so the boss
 * object from BattleAnimationManager is what is seen. FadeOutStart freezes the animator and starts
 * a full-screen fade. Update then polls FadeManager.IsFade in two stages: first it swaps to the
 * hero sprite (or the black boss) and starts the second fade, then it shows confetti. The boss
 * colour methods forward to BattleAnimationManager.SetBossColor and do nothing outside the boss
 * battle.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleEnemyController : SingletonBehaviour<BattleEnemyController>
{

	private Color tempColor = new Color();

	[SerializeField] public Animator animator;
	[SerializeField] private Image image;

	/// <summary>
	/// Stage flags for Update: nothing runs until isFadeStarted, then each stage runs once after
	/// its fade has ended.
	/// </summary>
	bool isFadeStarted = false;
	bool isFadeOutComplete = false;
	bool isFadeInComplete = false;
	bool isBoss = false;

	Color SetColor(float r, float g, float b, float a)
	{
		tempColor.r = r;
		tempColor.g = g;
		tempColor.b = b;
		tempColor.a = a;

		return tempColor;
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		if (UserData.isEndingShowed[0] && UserData.isEndingShowed[1] && UserData.isEndingShowed[2]) {
			this.isBoss = true;
			this.LastBattleInit ();
		} else {
			this.DefaultInit ();
		}
	}

	void Update()
	{
		if (isFadeStarted == false)
		{
			return;
		}

		// Stage one: the fade started by FadeOutStart has ended.
		if (isFadeOutComplete == false && Dortefen.Fade.FadeManager.Instance.IsFade() == false)
		{
			Debug.Log("fade out Complete!");
			isFadeOutComplete = true;
			if (this.isBoss) {
				this.ShowBossBlack ();
			} else {
				// The sprite name is looked up by nowBattlingEnemyMuscleID, and the hero skin
				// follows isSuntannedProgress.
				string resourceMuscleNameString = ResourceManager.resourceMuscleNameString[UserData.nowBattlingEnemyMuscleID];
				if (UserData.isSuntannedProgress)
				{
					image.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName(resourceMuscleNameString, CommonConst.CharacterID.MainHeroBlack);
				}
				else
				{
					image.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName(resourceMuscleNameString, CommonConst.CharacterID.MainHeroWhite);
				}
				image.SetNativeSize();
			}
				
			// Clears the second-stage flag and starts the FADEOUT fade, which the next block waits
			// on before showing confetti.
			isFadeInComplete = false;
			Dortefen.Fade.FadeManager.Instance.PlayAll(Dortefen.Fade.FadeManager.FadeType.FADEOUT, 1.5f);
		}

		if (isFadeOutComplete && isFadeInComplete == false && Dortefen.Fade.FadeManager.Instance.IsFade() == false)
		{
			Debug.Log("fade in Complete!");
			isFadeInComplete = true;
			SingletonBehaviour<SculptureManager>.Instance.ShowConfettiEffect();
		}
	}

	private void DefaultInit(){
		string resourceMuscleNameString = ResourceManager.resourceMuscleNameString[UserData.nowBattlingEnemyMuscleID];
		image.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName (resourceMuscleNameString, CommonConst.CharacterID.MainHeroDoped);
		image.SetNativeSize ();

		// Hand muscles are turned 180 degrees around z.
		if (UserData.nowBattlingEnemyMuscleID == (int)MuscleData.muscleType.RightHand || UserData.nowBattlingEnemyMuscleID == (int)MuscleData.muscleType.LeftHand) {
			this.transform.eulerAngles = new Vector3 (this.transform.eulerAngles.x, this.transform.eulerAngles.y, 180);
		}
	}

	private void LastBattleInit(){
		// Alpha 0 hides this image, so only the boss object is visible.
		image.color = this.SetColor (1,1,1,0);
	}

	/// <summary>
	/// Resets both completion flags so the Update stages start again; animator speed 0 freezes the
	/// current frame.
	/// </summary>
	public void FadeOutStart()
	{
		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeBomb();
		isFadeStarted = true;
		animator.speed = 0;
		Dortefen.Fade.FadeManager.Instance.PlayAll(Dortefen.Fade.FadeManager.FadeType.FADEIN, 1.5f);
		isFadeOutComplete = false;
		isFadeInComplete = false;
	}

	/// <summary>
	/// The flash sound also turns the boss white when isBoss is set.
	/// </summary>
	public void PlaySeFlash()
	{
		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeFlash();
		if (this.isBoss)
		{
			this.ShowBossWhite();
		}
	}
	public void ShowBossDefault()
	{
		if (this.isBoss == false)
		{
			return;
		}
		SingletonBehaviour<BattleAnimationManager>.Instance.SetBossColor(CommonConst.CharacterID.Boss);
	}

	public void ShowBossWhite()
	{
		if (this.isBoss == false)
		{
			return;
		}
		SingletonBehaviour<BattleAnimationManager>.Instance.SetBossColor(CommonConst.CharacterID.BossWhite);
	}

	public void ShowBossBlack()
	{
		if (this.isBoss == false)
		{
			return;
		}
		SingletonBehaviour<BattleAnimationManager>.Instance.SetBossColor(CommonConst.CharacterID.BossBlack);
	}
}
