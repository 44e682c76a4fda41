/*
 * Runs the battle screen. Start sets up the labels, ads and music, and applies the stamina
 * recovered while the app was away. Update then adds PLAYER_HEAL_VAlUE stamina every
 * STAMINA_HEAL_INTERVAL real-time seconds. Each attack goes through DecreaseStamina, which saves
 * the lowered enemy HP and stamina and then calls ApplySculptureProgressForVisual; when HP reaches
 * zero, that call starts the defeat path that ends in PurifyEnemy. Game state lives in static
 * UserData fields and in static flags here, so it survives scene reloads. The pause hook keeps the
 * offline healing in step with TimeManager's saved time.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

public class SculptureManager : SingletonBehaviour<SculptureManager> 
{
	/// <summary>
	/// Shared by the per-frame timer in Update and the offline calculation in HealStaminaWithTime,
	/// so stamina comes back at the same rate whether the app is open or not.
	/// </summary>
	private const int STAMINA_HEAL_INTERVAL	 			= 10;	// 体力の回復を何秒置きに行うか

	public static UnityEngine.GameObject Effect;

	[SerializeField] private GameObject[] woodObjs;
	[SerializeField] private GameObject breatheLifeEffectObjSource;
	public GameObject breatheLifeEffectObj;
	[SerializeField] private GameObject 	uiParentObj;

	public static bool isBreatheLifeEffectAppear;
	[SerializeField] private GameObject debugButtonObject;	// デバッグボタンの親ゲームオブジェクト
	[SerializeField] public Image getNewBuddhaImage;
	[SerializeField] public Image buddhaNameImage;
	[SerializeField] public GameObject getNewBuddhaObject;
	[SerializeField] private Text progressPercentText;	// 進捗状況のパーセント
	[SerializeField] private GameObject 		progressPercentObject;	// 進捗状況のパーセント表記親オブジェクト
	[SerializeField] private Animator bousanAnimator;
	[SerializeField] private GameObject playerParentObject;
	public static bool isSlashAnimating;
	[SerializeField] private GameObject healEffectObject;
	[SerializeField] public GameObject buddhaPowerUnleashButtonObject;
	[SerializeField] private Sprite[] buddhaPowerUnleashButtonSprites;	// 仏パワーボタンのスプライトたち（いまは0:暖色で動画を使うバージョン 1:寒色で普通に使うバージョン）
	[SerializeField] private GameObject[] noticeObjects;	// お知らせアイコン（0:青 1:赤）
	[SerializeField] private Text virtueText;	// 所持功徳
	[SerializeField] private Image getNewBuddhaTextImage;	// 削りだした仏の名前
	[SerializeField] private Sprite[] getNewBuddhaSprites;	// 削りだした彫刻の名前
	[SerializeField] private GameObject newImageTextObject;	// 「NEW!」
	[SerializeField] private GameObject buddhaImageTextObject;	// 「仏」
	[SerializeField] private GameObject getImageTextObject;	// 「の りぞうが できあがった！」
	[SerializeField] private GameObject[] officialHideObjects;
	[SerializeField] private Text enemyHPText;
	[SerializeField] private GameObject battleWindowMessageObj;
	[SerializeField] private GameObject effectParentObject;
	[SerializeField] private GameObject winEffectObject;
	[SerializeField] private GameObject feverEffectObject;
	public bool isFeverEffectActive;
	public static bool isImmediatelyAfterBuddhaMade;

	[SerializeField] private Text	enemyNameText;

	[SerializeField] private Text collectionText;	// コレクションの進捗

	public static bool isImmediatelyAfterBattleStart;

	private static string lastStaminaHealTimeTxt;
	/// <summary>
	/// Real-time stamp of the last heal tick in Update. It is static, so the timer carries over
	/// when the scene is loaded again.
	/// </summary>
	private static float lastStaminaHealTime;

	private const int WOOD_QUANTITY = 3;	// 木を何ピースで構成するか

	// 初回かどうか
	private static bool isFirst = true;

	// Awake 
	private void Awake()
	{
		// Reset on every Awake, so the first SculptureUpdate call on a new instance runs Init
		// once.
		isFirst = true;
	}

	// Use this for initialization
	void Start()
	{
		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Battle);

		// In official mode, every object in officialHideObjects is hidden for this screen.
		if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){
			foreach(GameObject off in officialHideObjects){
				off.SetActive(false);
			}
		}
		// この一行は、暖色動画の仕様を却下にする場合には百パー無駄だけど、
		// 寒色動画を使う時だけこの一行が必要になる。
		UserData.IsTrainingFase = false;

		// 仏が発見されて、敵関連の文字列に何かが入るところ
		if(UserData.isEndingShowed[0] && UserData.isEndingShowed[1] && UserData.isEndingShowed[2]){
			// When all three isEndingShowed entries are true, this fixed name replaces the one
			// looked up from MuscleDataManager for the current enemy ID.
			enemyNameText.text = "ドーピング卿";
		}else{
			enemyNameText.text = SingletonBehaviour<MuscleDataManager>.Instance.GetData(UserData.nowBattlingEnemyMuscleID).originalMuscleName;
		}
		
		// 各種お知らせアイコンの有無設定
		ApplyNoticeIconActive();

		// コレクション枚数を反映
		SingletonBehaviour<CommonUtil>.Instance.ApplyCollectionText(collectionText);
		
		SingletonBehaviour<StatusInfoController>.Instance.UpdateVirtueText();

		ApplySculptureProgressForVisual();	// 進捗と対応した雰囲気で見せる

		// Heal first, using the span since the last saved time, then save the current time. If the
		// order were reversed, the span would be zero; if the save were skipped, the same span
		// would be counted again on resume.
		HealStaminaWithTime();	// 時間経過でスタミナ回復
		TimeManager.SaveNowTime();	// 時刻を保存

		if(SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode()){
			debugButtonObject.SetActive(true);
		}else{
			debugButtonObject.SetActive(false);
		}

		// Interstitial ads start only once the sculpture tutorial has been shown; the footer ad is
		// always enabled.
		if(UserData.IsSculptureTutorialAlreadyShowed){
			Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Interstitial);
		}
		Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);

		// The BGM is stopped only when the playing track is not the battle track, so a battle
		// track that is already playing continues.
		if(SoundManager.Instance.GetPlayingBGMID() !=SoundManager.Instance.ConvertStringBgmIdToInt("bgm_battle") ){
			SoundManager.Instance.StopBGM();
		}


		// The confetti stays hidden until ShowConfettiEffect turns it on.
		winEffectObject.SetActive(false);


		// Music and the appearance message start only while the enemy is alive. Entering with HP
		// at zero skips both, and ApplySculptureProgressForVisual above has already run the defeat
		// path.
		if(0 < UserData.nowEnemyHP){

			if(isImmediatelyAfterBattleStart){	// バトル画面が始まってすぐなら、雰囲気がある程度あとの状態の音楽にしたい
				StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeHoriBGM(1.7f));
				// The flag is cleared here, so only the first Start after a battle begins passes
				// 1.7f; every later Start passes 0.3f.
				isImmediatelyAfterBattleStart = false;
			}else{
				StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeHoriBGM(0.3f));
			}
			SingletonBehaviour<BattleTextManager>.Instance.SetBattleWindowMessageText("<enemyName>があらわれた！",true);
		}
		
		// In debug-visible mode, the lucky-power button is always shown, and tutorial 3 starts
		// once tutorial 2 is done and 3 is not.
		if(SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode()){
			SetActiveBuddhaPowerUnleashButton(true);
			if(UserData.isTutorialShowed[2] && !UserData.isTutorialShowed[(int)TutorialManager.TUTO.NEXT_BUDDHA_STEP])
			{
				SingletonBehaviour<TutorialManager>.Instance.StartTutorial((int)TutorialManager.TUTO.NEXT_BUDDHA_STEP);
			}
		}else{
			SetActiveBuddhaPowerUnleashButton(false);
		}
		
		MainGameManager.NowGameState = MainGameManager.GameState.Sculpture;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Uses realtimeSinceStartup, so the timer ignores Time.timeScale. The comparison is
		// strict: with a last tick at 0, the heal fires on the first frame past 10.0 seconds, not
		// at exactly 10.
		if(Time.realtimeSinceStartup - lastStaminaHealTime >STAMINA_HEAL_INTERVAL){	// 10秒おきにスタミナ回復
			lastStaminaHealTime = Time.realtimeSinceStartup;

			if(UserData.NowStamina == 1){// EnemyHP!=0はなくてもいい
				Debug.Log ("Stamina == 1");
				SingletonBehaviour<BattleAnimationManager>.Instance.ShowSweatEffect ();
			}

			// This message appears only on the heal tick that lifts stamina off its floor of 1
			// while the enemy is still alive.
			if(UserData.NowStamina == 1 && UserData.nowEnemyHP>0){
				SingletonBehaviour<BattleTextManager>.Instance.SetBattleWindowMessageText ("ボクは ちょっと 元気になった！", false);
			}

			UserData.NowStamina += LevelDesignConst.PLAYER_HEAL_VAlUE;
			SingletonBehaviour<BattleAnimationManager>.Instance.HideSweatEffect();

			//最大値でクリップ
			if(UserData.NowStamina >= UserData.MaxStamina){
				UserData.NowStamina = UserData.MaxStamina;
			}

			// Stamina is saved and its text refreshed on every tick, even when it was already
			// full.
			SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);
			SingletonBehaviour<StatusInfoController>.Instance.UpdateStaminaText();
		}
	}

	// アプリ一時停止・復帰のフックイベント
	private void OnApplicationPause(bool pauseStatus)
	{
		// On pause only the time is saved. On resume the elapsed span is turned into stamina
		// before the new time is saved.
		if(pauseStatus){
			TimeManager.SaveNowTime();	// 削る時間の計算のため保存
		}else{
			HealStaminaWithTime();	// 時間経過でスタミナ回復
			TimeManager.SaveNowTime();	// 時刻を保存
		}
	}
	
	public void Init()
	{
		isFirst = false;
	}
	// Update

	public void SculptureUpdate (GameObject obj = null)
	{
		// During the training phase, which InitSculpProgress sets and Start clears, the call
		// returns before Init can clear isFirst.
		if(UserData.IsTrainingFase){
			return;
		}
		if (isFirst) {
			Init ();
		}
	}

	private void UpdateGravingToolPosition ()
	{

	}


	private void HideGravingTool ()
	{

	}

	private void CollisionCheck (GameObject hitObj)
	{
		
	}

	/// <summary>
	/// プレイヤー攻撃時の敵HPとスタミナの更新
	/// </summary>
	public void DecreaseStamina() {
		Debug.Log ("[DecreaseStamina]");
		// ぶっ殺す処理
		if(UserData.NowStamina >= LevelDesignConst.ENEMY_ATTACK_VALUE){

			// An attack needs at least ENEMY_ATTACK_VALUE stamina; otherwise the whole method does
			// nothing. At full stamina the heal timer has kept running, so it is restarted here
			// and the first heal comes a full interval after this attack.
			if(UserData.NowStamina == UserData.MaxStamina){
				lastStaminaHealTime = Time.realtimeSinceStartup;	// 回復を10秒後にもってくる
			}

			UserData.nowEnemyHP -= LevelDesignConst.PLAYER_ATTACK_VALUE;
			// HP never goes below zero, so the HP text never shows a negative value and the defeat
			// check sees exactly 0.
			UserData.nowEnemyHP = Mathf.Max (0, UserData.nowEnemyHP);
			
			SingletonBehaviour<SaveDataManager>.Instance.SaveNowEnemyHP(UserData.nowEnemyHP);
			
			// Example: with 5 stamina and a cost of 5, the result 0 is raised to 1. Stamina
			// therefore never reaches 0, and later heals start from 1.
			UserData.NowStamina = Mathf.Max(UserData.NowStamina - LevelDesignConst.ENEMY_ATTACK_VALUE,1);	// ビジュアル上、スタミナ0で表示したくないのでMax1
			SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);
			
			SingletonBehaviour<StatusInfoController>.Instance.UpdateStaminaText();
			
			ApplySculptureProgressForVisual();	// 今回どのステップに遷移させる必要があるか判定し、必要ならば切り替える
			
			// 体力1で相手体力0でなく広告再生条件を満たした時、ラッキーボタンを表示
			if(UserData.NowStamina <= 1 && UserData.nowEnemyHP > 0){
				// The button appears only when both ad checks pass. Tutorial 3 starts only the
				// first time, while isTutorialShowed[3] is false.
				if(AdfurikunManager.isAdMovieCanPlay && SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable()){
						SetActiveBuddhaPowerUnleashButton(true);
						if(!UserData.isTutorialShowed[(int)TutorialManager.TUTO.NEXT_BUDDHA_STEP])
						{
						SingletonBehaviour<TutorialManager>.Instance.StartTutorial((int)TutorialManager.TUTO.NEXT_BUDDHA_STEP);
						}
				}
			}
		}
	}
	
	/// <summary>
	/// 削り具合に合わせて見た目を変える
	/// </summary>
	public void ApplySculptureProgressForVisual()
	{
		int nowStep = 0;	// 削りの進捗を、何分割にした段階でビジュアルに更新するか
		
		// The flag is cleared on every call and set back to true only by EnemyDefeatFunction, so
		// after this call it is true only when HP is at or below zero.
		isImmediatelyAfterBuddhaMade = false;	
		// The text is shown as current/max, for example "40/100".
		enemyHPText.text = UserData.nowEnemyHP.ToString() + "/" + LevelDesignConst.ENEMY_MAX_HP.ToString();
		// Start also calls this method, so entering the screen with HP already at zero runs the
		// defeat path again.
		if(UserData.nowEnemyHP <= 0){
			Debug.Log ("enemy defeated");
			SingletonBehaviour<BattleAnimationManager>.Instance.SetAttackButtonAnimation(false);
			EnemyDefeatFunction();
		}
	}

	private void WoodBisualChange (int step)
	{

	}
	
	// 削り完了時のエフェクトなど
	public void ShowEffect() {

	}

	/// <summary>
	/// 息吹が吹き込まれるエフェクト
	/// </summary>
	private void ShowBreatheLifeEffect()
	{

	}

	/// <summary>
	/// 以下、外部から飛んでくる特定のイベントに対する反応系の関数。
	/// </summary>	
	/// <summary>
	/// 削り進捗を0に戻す。
	/// </summary>	
	public void InitSculpProgress()
	{
		// Restores full enemy HP and enters the training phase. SculptureUpdate ignores calls
		// until Start clears the phase, and isFirst makes the next real call run Init.
		UserData.IsTrainingFase = true;
		UserData.nowEnemyHP = LevelDesignConst.ENEMY_MAX_HP;
		isFirst = true;
	}

	/// <summary>
	/// 時間経過でスタミナ回復
	/// </summary>	
	private void HealStaminaWithTime()
	{
		// Example: 35 inactive seconds give 35 / 10 = 3 heals, and the leftover 5 seconds are
		// dropped. A span of zero or less gives no heals, and Mathf.Min caps the result at
		// MaxStamina.
		int inactiveSpan = (int)TimeManager.GetInactiveSpan();	// 経過時間
		int healIterateTimes = 0;
		if(inactiveSpan > 0){
			healIterateTimes = inactiveSpan / STAMINA_HEAL_INTERVAL;	// 経過時間を10秒ごとに切り捨て
		}

		UserData.NowStamina = Mathf.Min(UserData.MaxStamina, UserData.NowStamina + healIterateTimes*LevelDesignConst.PLAYER_HEAL_VAlUE);	// 回数 * 回復量
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);
		SingletonBehaviour<StatusInfoController>.Instance.UpdateStaminaText();
	}

	public void ShowHealEffect()
	{
		// Turning the object off and back on makes its enable-time behaviour run again, even if it
		// was already active.
		healEffectObject.SetActive(false);
		healEffectObject.SetActive(true);
	}

	/// <summary>
	/// 各種お知らせアイコンの有無設定
	/// </summary>	
	public void ApplyNoticeIconActive()
	{
		SingletonBehaviour<CommonUtil>.Instance.ApplyNoticeIconActive(noticeObjects[0],noticeObjects[1]);
	}

	/// <summary>
	/// 仏パワーボタンをActiveにするかどうか
	/// </summary>	
	public void SetActiveBuddhaPowerUnleashButton(bool value)
	{
		// The sprite is swapped even when the button is being hidden. IsOracleAvailable chooses
		// index 0 or 1, and SetNativeSize resizes the image to whichever sprite was picked.
		buddhaPowerUnleashButtonObject.SetActive(value);
		if( SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable()){	// 前回の托鉢後、8時間以上経過しているならば、
			buddhaPowerUnleashButtonObject.GetComponent<Image>().sprite = buddhaPowerUnleashButtonSprites[0];
		}else{	// 前回の托鉢後、8時間以上経過してないならば、
			buddhaPowerUnleashButtonObject.GetComponent<Image>().sprite = buddhaPowerUnleashButtonSprites[1];
		}
		buddhaPowerUnleashButtonObject.GetComponent<Image>().SetNativeSize();
	}

	/// <summary>
	/// 削りだした仏の名前を仏ポップアップ内に張る用
	/// </summary>	
	public void SetNewBuddhaTextImage(int materialID)
	{
		// materialID indexes the sprite array directly; an ID outside the array throws
		// IndexOutOfRangeException.
		getNewBuddhaTextImage.sprite = getNewBuddhaSprites[materialID];
	}

	/// <summary>
	/// アイキャッチを画面上に見せる/見せないの別に応じて、テキスト群の位置を変える
	/// </summary>	
	public void SetNewTextImageObjectActive(bool visible = true)
	{
		// Each visibility state has its own fixed pair of local positions for the two remaining
		// text objects.
		newImageTextObject.SetActive(visible);
		if(visible){
			buddhaImageTextObject.transform.localPosition = new Vector3(-24f,425f,0f);
			getImageTextObject.transform.localPosition = new Vector3 (121f,346f,0f);
		}else{
			buddhaImageTextObject.transform.localPosition = new Vector3(-122f,439f,0f);
			getImageTextObject.transform.localPosition = new Vector3 (79f,362f,0f);	
		}
	}

	/// <summary>
	/// Shows the defeat message, removes the footer ad, marks the sculpture as just made, then
	/// starts the purify step.
	/// </summary>
	private void EnemyDefeatFunction()
	{
		SingletonBehaviour<BattleTextManager>.Instance.SetBattleWindowMessageText("おや？\n<enemyName>の ようすが…？", true);
		Casual.Advertisements.AdManager.Instance.DisableAd(Casual.Advertisements.AdManager.AdType.Footer);
		isImmediatelyAfterBuddhaMade = true;
		
		//仏が出現するエフェクト開始
		PurifyEnemy();
	}

	/// <summary>
	/// The reset data is saved before scene 0 is loaded, so the reload starts from the cleared
	/// state.
	/// </summary>
	public void ResetAndRestart(){
		UserData.Init();
		SingletonBehaviour<MuscleDataManager>.Instance.FirstInit();
		SingletonBehaviour<MyGameCenterManager>.Instance.OnAchieveReset();
		UserData.SaveAllUserData();
		Application.LoadLevel(0);
	}

	private void PurifyEnemy()
	{
		// Enabling the enemy's animator is the whole purify step here.
		Debug.Log ("PurifyEnemy");

		SingletonBehaviour<BattleEnemyController>.Instance.animator.enabled = true;
	}

	/// <summary>
	/// Hides nothing; it shows the confetti and message, and stops the battle BGM before the win
	/// jingle plays.
	/// </summary>
	public void ShowConfettiEffect(){
		winEffectObject.SetActive(true);
		SingletonBehaviour<BattleTextManager>.Instance.SetBattleWindowMessageText("<enemyName>を しょうきに もどした！", true);
		SoundManager.Instance.StopBGM ();
		SingletonBehaviour<SoundPlayManager>.Instance.PlayJgWin();
	}

	public void SetFeverEffectObjectActive(bool value)
	{
		// The attack button's animation always runs opposite to the fever effect: off during
		// fever, on otherwise.
		feverEffectObject.SetActive(value);
		isFeverEffectActive = value;

		SingletonBehaviour<BattleAnimationManager>.Instance.SetAttackButtonAnimation(!value);
	}
}
