/*
 * Holds the player's whole game state as static properties on a MonoBehaviour whose Unity
 * callbacks do nothing. Init sets the properties to new-game defaults. InitForAfterEnding resets
 * only run progress for a new cycle and keeps collections and shown flags. SaveAllUserData writes
 * the values one call at a time through the SaveDataManager singleton. Other code reads and writes
 * the properties directly, so the arrays must be allocated (Init does so) before use. Init depends
 * on the DebugManager and ResourceManager singletons, and saving depends on MuscleDataManager.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

/// <summary>
/// All state is static, so it is shared across scenes and outlives scene reloads within one
/// process; the instance itself holds nothing.
/// </summary>
public class UserData : MonoBehaviour
{
    /// <summary>
    /// Sets the length of isEndingShowed in Init.
    /// </summary>
    public const int ENDING_KIND_NUM = 3;	//エンディング数
	/// <summary>
	/// Init allocates isTutorialShowed with one more slot than this, six in all.
	/// </summary>
	public const int TUTORIAL_KIND_NUM = 5; //チュートリアル数

	public static float NowVirtueQuantity {
		get;
		set;
	}

	public static int NowStage {
		get;
		set;
	}

	public static int NowVirtueQuantityOnField {
		get;
		set;
	}

	/// <summary>
	/// Init and InitForAfterEnding give this 30 empty slots.
	/// </summary>
	public static Vector2[] NowVirtuePositionsOnField {
		get;
		set;
	}

	public static float TotalVirtueQuantity {
		get;
		set;
	}

	/// <summary>
	/// True while in the training phase; DebugButton.ChangePhase only switches it from false to
	/// true.
	/// </summary>
	public static bool IsTrainingFase {
		get;
		set;
	}

	public static int NowStamina {
		get;
		set;
	}

	public static int MaxStamina {
		get;
		set;
	}

	public static int NowRank {
		get;
		set;
	}

	public static int NowStoryMajorID {
		get;
		set;
	}

	public static int NowStoryMinorID {
		get;
		set;
	}

	public static int NowStoryPageID {
		get;
		set;
	}

	/// <summary>
	/// Init stamps this with UTC; SaveAllUserData stores it as a string.
	/// </summary>
	public static System.DateTime LastActiveTime {
		get;
		set;
	}

	public static bool IsOpeningAlreadyShowed {
		get;
		set;
	}
	public static bool IsTrainingTutorialAlreadyShowed {
		get;
		set;
	}

	public static bool IsSculptureTutorialAlreadyShowed {
		get;
		set;
	}

	/// <summary>
	/// Init sizes both Buddha count arrays to 20, indexed 0 to 19.
	/// </summary>
	public static int[] WoodBuddhaQuantity {
		get;
		set;
	}

	public static int[] GoldBuddhaQuantity {
		get;
		set;
	}

	public static int	LastTarotId {
		get;
		set;
	}

	public static System.DateTime	LastOracleTime {
		get;
		set;
	}

	public static int TransmigrationCount {
		get;
		set;
	}

	public static bool[] isEndingShowed {
		get;
		set;
	}

	public static bool isSpecialBuddhaGetRouteShowed {
		get;
		set;
	}

	public static int nowEndingID {
		get;
		set;
	}

	public static int lastGetStatueID {
		get;
		set;
	}

	public static int lastGetStatueMaterialID {
		get;
		set;
	}

	public static bool isIllegalExitFromGetBuddha {
		get;
		set;
	}

	public static bool isExitFromEndingSelect {
		get;
		set;
	}

	public static int lastExitFromNormalEnding {
		get;
		set;
	}

	public static bool neverShowReviewDialog {
		get;
		set;
	}

	public static bool neverShowStaffRollReviewDialog {
		get;
		set;
	}

	public static System.DateTime lastPlayAdMovieTime {
		get;
		set;
	}

	public static int[] lastBuddhaMaterial {
		get;
		set;
	}

	public static int lastCorrectionBackgroundImageID {
		get;
		set;
	}

	public static int virtueCreateMax {
		get;
		set;
	}

	public static bool[] isTutorialShowed {
		get;
		set;
	}

	public static bool[] isMuscleInformationShowed {
		get;
		set;
	}

	public static bool[] isBlackMuscleInformationShowed {
		get;
		set;
	}

	public static System.DateTime lastShareRewardGetTime {
		get;
		set;
	}


	public static bool[] isMovieRewardGot {
		get;
		set;
	}

	public static bool isBuddhaNameVisible {
		get;
		set;
	}

	public static System.DateTime virtueCureStartTime {
		get;
		set;
	}

	public static System.DateTime virtueDelayTime {
		get;
		set;
	}

	public static bool[] isStoryShowed {
		get;
		set;
	}

	public static bool[] isBuddhaStoryShowed {
		get;
		set;
	}

	public static bool[] isEndingStoryShowed {
		get;
		set;
	}

	public static bool[] isOtherStoryShowed {
		get;
		set;
	}

	public static bool isBuyProtein {
		get;
		set;
	}
	/// <summary>
	/// Starts at LevelDesignConst.ENEMY_MAX_HP and is lowered by the debug attack handlers.
	/// </summary>
	public static int nowEnemyHP {
		get;
		set;
	}

	public static int nowBattlingEnemyMuscleID {
		get;
		set;
	}

	public static int nowBattlingMusclePositionID {
		get;
		set;
	}

	public static bool isSuntannedProgress {
		get;
		set;
	}
	public static bool isGetHeadRoute {
		get;
		set;
	}

	public static FaceData faceData {
		get;
		set;
	}

	public static FaceData.FacePattern nowFace {
		get;
		set;
	}

	/// <summary>
	/// Init and InitForAfterEnding both reset this to 5.
	/// </summary>
	public static int resetableCount {
		get;
		set;
	}

	public static System.DateTime LastBuddhaTouchTime {
		get;
		set;
	}

	public static int inactiveTimeBonus {
		get;
		set;
	}

	// Use this for initialization
	void Awake ()
	{
	}

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Builds the new-game state: fresh arrays sized for each collection, counters at zero, several
	/// IDs at -1 and time stamps near now. It reads DebugManager.IsOfficialMode and ResourceManager
	/// face sprites, so those singletons must exist before the call. Nothing is saved here;
	/// DebugButton.ResetUserData calls SaveAllUserData afterwards.
	/// </summary>
	public static void Init()
	{
		NowVirtuePositionsOnField = new Vector2[30];
		NowVirtueQuantity = 0.0f;
		NowVirtueQuantityOnField = 0;
		TotalVirtueQuantity = 0.0f;
		NowStage = 0;
		IsTrainingFase = true;
		MaxStamina = LevelDesignConst.DEFAULT_MAX_STAMINA;
		NowStamina = MaxStamina;
		NowRank = 0;
		NowStoryMajorID = 1;
		NowStoryMinorID = 1;
		NowStoryPageID = 0;
		// Time stamps mix clocks: this and a few others use UTC, while the oracle and touch times,
		// and the share time in official mode, use local time.
		LastActiveTime = DateTime.UtcNow;
		IsOpeningAlreadyShowed = false;
		IsTrainingTutorialAlreadyShowed = false;
		IsSculptureTutorialAlreadyShowed = false;
		WoodBuddhaQuantity = new int[20];
		for(int i = 0 ; i < 20 ; i++)
		{
			WoodBuddhaQuantity[i] = 0;
		}
		GoldBuddhaQuantity = new int[20];
		for(int i = 0 ; i < 20 ; i++)
		{
			GoldBuddhaQuantity[i] = 0;
		}
		LastTarotId	= 0;
		// The oracle time starts one day before the local now; LastBuddhaTouchTime below is set
		// the same way.
		LastOracleTime = DateTime.Now;
		LastOracleTime = LastOracleTime.AddDays(-1);
		TransmigrationCount = 0;
		isEndingShowed = new bool[ENDING_KIND_NUM];
		for(int i = 0 ; i < ENDING_KIND_NUM ; i++)
		{
			isEndingShowed[i] = false;
		}

		MainGameManager.NowGameState = MainGameManager.GameState.Init;
		isSpecialBuddhaGetRouteShowed = false;
		nowEndingID = -1;
		lastGetStatueID = -1;
		lastGetStatueMaterialID = 0;
		isIllegalExitFromGetBuddha = false;
		isExitFromEndingSelect = false;
		lastExitFromNormalEnding = -1;
		// In official mode both review dialogs start disabled; otherwise both are enabled.
		if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() == true)
		{
			neverShowReviewDialog = true;
			neverShowStaffRollReviewDialog = true;
		}
		else
		{
			neverShowReviewDialog = false;
			neverShowStaffRollReviewDialog = false;
		}

		lastPlayAdMovieTime = DateTime.UtcNow;
		lastBuddhaMaterial = new int[20];
		for(int i = 0 ; i < 20 ; i++)
		{
			lastBuddhaMaterial[i] = 0;
		}
		lastCorrectionBackgroundImageID = 0;
		virtueCreateMax = LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT;
		isTutorialShowed = new bool[TUTORIAL_KIND_NUM + 1];
		for(int i = 0 ; i < TUTORIAL_KIND_NUM + 1 ; i++)
		{
			isTutorialShowed[i] = false;
		}
		isMuscleInformationShowed = new bool[18];
		for(int i = 0 ; i < 18 ; i++)
		{
			isMuscleInformationShowed[i] = false;
		}
		isBlackMuscleInformationShowed = new bool[18];
		for(int i = 0 ; i < 18 ; i++)
		{
			isBlackMuscleInformationShowed[i] = false;
		}
		if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() == true)
		{
			lastShareRewardGetTime = DateTime.Now;
		}
		else
		{
			lastShareRewardGetTime = DateTime.UtcNow;
		}
		isMovieRewardGot = new bool[7];
		for(int i = 0 ; i < 7 ; i++)
		{
			isMovieRewardGot[i] = false;
		}

		isBuddhaNameVisible = true;
		virtueCureStartTime = DateTime.UtcNow;
		// new DateTime() is DateTime.MinValue, the earliest representable time.
		virtueDelayTime = new DateTime();
		isStoryShowed = new bool[14];
		for(int i = 0 ; i < 14 ; i++)
		{
			isStoryShowed[i] = false;
		}
		isBuddhaStoryShowed = new bool[20];
		for(int i = 0 ; i < 20 ; i++)
		{
			isBuddhaStoryShowed[i] = false;
		}
		isEndingStoryShowed = new bool[5];
		for(int i = 0 ; i < 5 ; i++)
		{
			isEndingStoryShowed[i] = false;
		}
		isOtherStoryShowed = new bool[5];
		for(int i = 0 ; i < 5 ; i++)
		{
			isOtherStoryShowed[i] = false;
		}

		isBuyProtein = false;
		nowEnemyHP = LevelDesignConst.ENEMY_MAX_HP;
		nowBattlingEnemyMuscleID = 0;
		nowBattlingMusclePositionID = 0;
		isSuntannedProgress = false;
		isGetHeadRoute = false;
		// Eight face slots, each with a white and a black colour entry whose id equals its index
		// and whose sprite comes from ResourceManager (true for white, false for black); none is
		// marked added.
		faceData = new FaceData();
		faceData.whiteFaceColor = new FaceData.FaceColor[8];
		faceData.blackFaceColor = new FaceData.FaceColor[8];
		faceData.isAdded = new bool[8];
		for(int i = 0 ; i < 8 ; i++)
		{
			faceData.whiteFaceColor[i] = new FaceData.FaceColor();
			faceData.blackFaceColor[i] = new FaceData.FaceColor();
			faceData.whiteFaceColor[i].id = i;
			faceData.whiteFaceColor[i].sprite = SingletonBehaviour<ResourceManager>.Instance.GetFaceSprite(i, true);
			faceData.blackFaceColor[i].id = i;
			faceData.blackFaceColor[i].sprite = SingletonBehaviour<ResourceManager>.Instance.GetFaceSprite(i, false);
			faceData.isAdded[i] = false;
		}
		nowFace = FaceData.FacePattern.TypeA;
		resetableCount = 5;
		LastBuddhaTouchTime = DateTime.Now;
		LastBuddhaTouchTime = LastBuddhaTouchTime.AddDays(-1);
		inactiveTimeBonus = 0;
	}

	/// <summary>
	/// Starts a new cycle after an ending. Run progress such as virtue, stage, rank, stamina, story
	/// position, enemy and face is reset, while Buddha counts, ending, tutorial and story flags,
	/// face data and most time stamps are kept. It assumes the arrays it touches were already
	/// allocated.
	/// </summary>
	public static void InitForAfterEnding()
	{
		Debug.Log("[InitForAfterEnding]");
		NowVirtuePositionsOnField = new Vector2[30];
		NowVirtueQuantity = 0.0f;
		// Set to -1 here, unlike the 0 used by Init.
		NowVirtueQuantityOnField = -1;
		NowStage = 0;
		IsTrainingFase = true;
		MaxStamina = LevelDesignConst.DEFAULT_MAX_STAMINA;
		NowStamina = MaxStamina;
		NowRank = 0;
		NowStoryMajorID = 1;
		NowStoryMinorID = 1;
		NowStoryPageID = 0;
		IsOpeningAlreadyShowed = false;
		// The count grows by one per call and nothing here clears it; once it reaches 3 the
		// suntanned flag turns on. After Init, the third call takes the count from 2 to 3 and sets
		// the flag.
		TransmigrationCount ++;
		SingletonBehaviour<StageManager>.Instance.Init();
		if(TransmigrationCount >= 3)
		{
			isSuntannedProgress = true;
		}
		// A TrueEnding state is left in place; any other state returns to Init.
		if(MainGameManager.NowGameState != MainGameManager.GameState.TrueEnding)
		{
			MainGameManager.NowGameState = MainGameManager.GameState.Init;
		}
		nowEndingID = -1;
		lastGetStatueID = -1;
		lastGetStatueMaterialID = 0;
		isIllegalExitFromGetBuddha = false;
		isExitFromEndingSelect = false;
		lastExitFromNormalEnding = -1;
		// Clears movie reward flags 0 to 5 only; slot 6 of the seven from Init keeps its value.
		for(int i = 0 ; i < 6 ; i++)
		{
			isMovieRewardGot[i] = false;
		}
		nowEnemyHP = LevelDesignConst.ENEMY_MAX_HP;
		nowBattlingEnemyMuscleID = 0;
		nowBattlingMusclePositionID = 0;
		isGetHeadRoute = false;
		nowFace = FaceData.FacePattern.TypeA;
		resetableCount = 5;
	}

	/// <summary>
	/// Resets the delay time to DateTime.MinValue, the same value Init uses.
	/// </summary>
	public static void InitVirtueDelayData()
	{
		virtueDelayTime = new DateTime();
	}

	/// <summary>
	/// Writes each field through its own SaveDataManager call, so one call persists the state.
	/// DateTime values are passed as DateTime.ToString() in the current culture's format, and
	/// faceData must be non-null. MaxStamina, the story IDs, the on-field virtue data and
	/// lastGetStatueMaterialID are not written by this method.
	/// </summary>
	public static void SaveAllUserData()
	{
		Debug.Log("[SaveAllUserData]");
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(NowVirtueQuantity);
		SingletonBehaviour<SaveDataManager>.Instance.SaveTotalVirtue(TotalVirtueQuantity);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(NowStamina);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowRank(NowRank);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStage(NowStage);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastActiveTime(LastActiveTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingFase(IsTrainingFase);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsOpeningAlreadyShowed(IsOpeningAlreadyShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingTutorialAlreadyShowed(IsTrainingTutorialAlreadyShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsSculptureTutorialAlreadyShowed(IsSculptureTutorialAlreadyShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveWoodBuddhaQuantity(WoodBuddhaQuantity);
		SingletonBehaviour<SaveDataManager>.Instance.SaveGoldBuddhaQuantity(GoldBuddhaQuantity);
		// LastTarotId is passed to the save method for the last oracle Buddha ID.
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastOracleBuddhaId(LastTarotId);
		SingletonBehaviour<SaveDataManager>.Instance.SavelastOracleTime(LastOracleTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveTransmigrationCount(TransmigrationCount);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsEndingShowed(isEndingShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsSpecialBuddhaGetRouteShowed(isSpecialBuddhaGetRouteShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastGetStatueID(lastGetStatueID);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsIllegalExitFromGetBuddha(isIllegalExitFromGetBuddha);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsExitFromEndingSelect(isExitFromEndingSelect);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowEndingID(nowEndingID);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastExitFromNormalEnding(lastExitFromNormalEnding);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowReviewDialog(neverShowReviewDialog);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNeverShowStaffRollReviewDialog(neverShowStaffRollReviewDialog);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastPlayAdMovieTime(lastPlayAdMovieTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastBuddhaMaterial(lastBuddhaMaterial);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastCorrectionBackgroundImageID(lastCorrectionBackgroundImageID);
		SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCreateMax(virtueCreateMax);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsTutorialShowed(isTutorialShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsMuscleInformationShowed(isMuscleInformationShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsBlackMuscleInformationShowed(isBlackMuscleInformationShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastShareRewardGetTime(lastShareRewardGetTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsMovieRewardGot(isMovieRewardGot);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaNameVisible(isBuddhaNameVisible);
		SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCureStartTime(virtueCureStartTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueDelayTime(virtueDelayTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsStoryShowed(isStoryShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuddhaStoryShowed(isBuddhaStoryShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsEndingStoryShowed(isEndingStoryShowed);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsOtherStoryShowed(isOtherStoryShowed);

		SingletonBehaviour<SaveDataManager>.Instance.SaveIsBuyProtein(isBuyProtein);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowEnemyHP(nowEnemyHP);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowBattlingEnemyMuscleID(nowBattlingEnemyMuscleID);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowBattlingMusclePositionID(nowBattlingMusclePositionID);
		// Part IDs are taken from MuscleDataManager, not from UserData, so that singleton must be
		// ready.
		SingletonBehaviour<SaveDataManager>.Instance.SaveMusclePartsID(SingletonBehaviour<MuscleDataManager>.Instance.GetPartsIDArray());
		SingletonBehaviour<SaveDataManager>.Instance.SaveBlackMusclePartsID(SingletonBehaviour<MuscleDataManager>.Instance.GetBlackPartsIDArray());
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsSuntannedProgress(isSuntannedProgress);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsGetHeadRoute(isGetHeadRoute);
		SingletonBehaviour<SaveDataManager>.Instance.SaveIsFaceAdded(faceData.isAdded);
		// The face pattern is stored as its integer enum value.
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowFace((int)nowFace);
		SingletonBehaviour<SaveDataManager>.Instance.SaveResetableCount(resetableCount);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastBuddhaTouchTime(LastBuddhaTouchTime.ToString());
		SingletonBehaviour<SaveDataManager>.Instance.SaveInactiveTimeBonus(inactiveTimeBonus);
	}
}
