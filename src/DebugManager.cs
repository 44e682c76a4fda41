/*
 * A scene singleton that exposes inspector-set flags through getters, draws a debug overlay with
 * OnGUI, and offers routines that rewrite the static UserData to move save progress toward the
 * ending selection. Awake must run before OnGUI, because it builds the GUIStyle that both overlay
 * sections change every frame. ChangeDebugVisibleMode ties the debug-button flag to the
 * StatusPopup singleton's button array. The progression routines add muscles through
 * ForcedAddNewMuscle, save with UserData.SaveAllUserData, and end by reloading scene index 0 when
 * in play mode.
 */
using UnityEngine;
using Dortefen.DebugConsole;

public class DebugManager : SingletonBehaviour<DebugManager>
{
    [SerializeField]
    private bool debugMode;

    [SerializeField]
    private bool adVisibleMode;

    [SerializeField]
    private bool carrierOfficialMode;

    [SerializeField]
    private bool skipOpening;

    [SerializeField]
    private bool reviewMode;

	[SerializeField]
	private bool skipAvailable;

    [SerializeField]
    public bool useGamecenter = true;

    public bool achieveReleaseMode;

    /// <summary>
    /// Can be changed at runtime through SetIsNotSaveMode; while true, OnGUI draws a red notice at
    /// the top right.
    /// </summary>
    [SerializeField]
    private bool isNotSaveMode;

    [SerializeField]
    public bool useZucksMeasurePlugin = true;


    public ConsoleWindow debugConsole;

    /// <summary>
    /// Flipped by ChangeDebugVisibleMode; while true, OnGUI adds its own message to the red notice.
    /// </summary>
    [SerializeField]
    private bool isDebugVisibleMode;

    public bool IsDebugMode() {

        return debugMode;
    }

    public bool IsOfficialMode()
    {
        return carrierOfficialMode;
    }

    public bool IsSkipOpening()
    {
        return skipOpening;
    }

    public bool IsAdVisibleMode()
    {
        return adVisibleMode;
    }

    public bool IsReviewMode()
    {
        return reviewMode;
    }

	public bool IsSkipAvailable()
	{
		return skipAvailable;
	}

    public bool IsNotSaveMode()
    {
        return isNotSaveMode;
    }

    public void SetIsNotSaveMode(bool value)
    {
        isNotSaveMode = value;
    }

    public bool IsDebugVisibleMode()
    {
        return isDebugVisibleMode;
    }

    /// <summary>
    /// Flips the flag, then sets every object in the StatusPopup singleton's debugButtonObjectArray
    /// active or inactive to match the new value; the flag is logged before and after the flip.
    /// </summary>
    public void ChangeDebugVisibleMode()
    {
        Debug.Log("isDebugVisibleMode:" + isDebugVisibleMode);

        isDebugVisibleMode = !isDebugVisibleMode;

        Debug.Log("isDebugVisibleMode:" + isDebugVisibleMode);

        if (isDebugVisibleMode)
        {
            foreach (GameObject eachObj in SingletonBehaviour<StatusPopup>.Instance.debugButtonObjectArray)
            {
                eachObj.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject eachObj in SingletonBehaviour<StatusPopup>.Instance.debugButtonObjectArray)
            {
                eachObj.SetActive(false);
            }
        }
    }

    void Awake()
    {
        // Only in debug mode: activates the DebugConsole child under the object named Manager if
        // that child exists, and starts log tracking on the serialized console when one is
        // assigned.
        if (IsDebugMode())
        {
			if (GameObject.Find("Manager").transform.Find("DebugConsole") != null)
				GameObject.Find("Manager").transform.Find("DebugConsole").gameObject.SetActive(true);

            if (debugConsole != null)
            {
                debugConsole.EnableLogTracking();
            }	
        }

		// Initial text for the overlay's second row; the field is public and can be overwritten
		// later.
		debugOnGUIText2 = "動画広告読み込み開始待ち";

        // The style is created here rather than in OnGUI, and OnGUI uses it without a null check,
        // so it relies on Unity calling Awake first; it gives 20-point bold white text.
        style = new GUIStyle();
        style.fontStyle= FontStyle.Bold;
        style.fontSize = 20;
        style.normal = new GUIStyleState();
        style.normal.textColor= Color.white;

        // Reads the flag through the singleton Instance rather than this object; in official mode
        // LevelDesignConst.ChangeValueForSugotoku runs on every Awake of this component.
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()) {

            LevelDesignConst.ChangeValueForSugotoku();
        }
    }

    void Update()
    {
    }

    [HideInInspector]
    public string debugOnGUIText = "debugOnGUIText";

	[HideInInspector]
	public string debugOnGUIText2 = "debugOnGUIText2";

	[HideInInspector]
	public string debugOnGUIText3 = "debugOnGUIText3";

	[HideInInspector]
	public string debugOnGUIText4 = "debugOnGUIText4";

	[HideInInspector]
	public string debugOnGUIText5 = "debugOnGUIText5";

	/// <summary>
	/// Gates only the five-row panel in OnGUI; the red notice below is drawn whatever this value
	/// is.
	/// </summary>
	public bool isDebugInfoVisible;
    private GUIStyle style;

    private void OnGUI()
    {
		if (isDebugInfoVisible) {

			// Alignment and colour are reset here because the notice section below leaves the
			// shared style right-aligned and red from the previous frame.
			style.alignment = TextAnchor.UpperLeft;
			style.normal.textColor = Color.white;

			// Rows are 20 px tall and as wide as the screen; row n sits at y = 20 * n, so the five
			// rows cover y 0 to 100.
			int w = Screen.width;
			int h = 20;

			/* 表示部分の座標を作ります */
			var rect = new Rect(0, h * 0, w, h);
			var rect2 = new Rect(0, h * 1, w, h);
			var rect3 = new Rect(0, h * 2, w, h);
			var rect4 = new Rect(0, h * 3, w, h);
			var rect5 = new Rect(0, h * 4, w, h);

			var lineCount = 5;

			// The backing box is h * (lineCount + 1) = 120 px tall, one row more than the five
			// labels.
			var totalRect = new Rect (0, h * 0, w, h * (lineCount + 1));

			GUI.Box(totalRect,string.Empty);

			// When both TimeManager checks are true, the first row shows their values, e.g.
			// "IsAdMovieAvailable:True, IsOracleAvailable:True"; otherwise it shows
			// debugOnGUIText.
			if (SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable()
			    && SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable()) {

				GUI.Label (rect, "IsAdMovieAvailable:" + SingletonBehaviour<TimeManager>.Instance.IsAdMovieAvailable() + ", IsOracleAvailable:" + SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable(), style);
			} else {
				GUI.Label (rect, debugOnGUIText, style);
			}

			GUI.Label (rect2, debugOnGUIText2, style);
			GUI.Label (rect3, debugOnGUIText3, style);
			GUI.Label (rect4, debugOnGUIText4, style);
			GUI.Label (rect5, debugOnGUIText5, style);
		}

        // Builds the notice from whichever flags are on, appending both messages in order when
        // both are set. It draws the text right-aligned in red across the top 100 px, over the
        // panel's rows.
        if (isNotSaveMode
            || isDebugVisibleMode)
        {
            string noSaveText = string.Empty;
            if (isNotSaveMode)
            {
                noSaveText += "セーブ無効。";
            }
            if (isDebugVisibleMode)
            {
                noSaveText += "デバッグボタン有効。";
            }
            style.alignment = TextAnchor.UpperRight;
            style.normal.textColor = Color.red;
            GUI.Label(new Rect(0, 0, Screen.width, 100), noSaveText, style);
        }
    }

    public void ShowDebugConsole()
    {
        debugConsole.Show();
    }

    public void HideDebugConsole()
    {
        debugConsole.Hide();
    }

    /// <summary>
    /// Wraps the message in a Unity rich-text colour tag; with the default opaque red,
    /// DebugLogWithColor("hit") logs "&lt;color=#ff0000ff&gt;hit&lt;/color&gt;".
    /// </summary>
    public static void DebugLogWithColor(string str, string color = "#ff0000ff")
    {
        Debug.Log("<color=" + color + ">" + str + "</color>");
    }

    // セーブデータ初期化
    public void ChangeUserDataToThirdEndingSelect() {
        // Resets the save, then rebuilds it as a player who has seen two endings but not the
        // third. It sets transmigration count 2 and rank and stage 5, makes fifteen forced muscle
        // additions, and marks the opening and tutorials as shown.
        Debug.Log("ChangeUserDataToThirdEndingSelect");

        UserData.Init();

        SingletonBehaviour<MuscleDataManager>.Instance.FirstInit();

        // Persists the freshly initialised state before the progression values below are written;
        // everything is saved again at the end.
        UserData.SaveAllUserData();

        UserData.TransmigrationCount = 2;

        UserData.NowRank = 5;
        UserData.NowStage = 5;

        for (int i = 0; i < 15; i++)
        {
            ForcedAddNewMuscle();
        }

        UserData.isEndingShowed[0] = true;
        UserData.isEndingShowed[1] = true;
        UserData.isEndingShowed[2] = false;

        UserData.isExitFromEndingSelect = true;

        UserData.IsOpeningAlreadyShowed = true;

        UserData.IsTrainingTutorialAlreadyShowed = true;

        UserData.IsSculptureTutorialAlreadyShowed = true;

        // Indices 0 through 4 inclusive, so five tutorial entries.
        for (int i = 0; i <= 4; ++i)
        {
            UserData.isTutorialShowed[i] = true;
        }

        UserData.SaveAllUserData();

        // Outside play mode the reload to scene index 0 is skipped and only the save remains.
        if (Application.isPlaying)
        {
            Application.LoadLevel(0);
        }

    }

	// セーブデータ初期化
	public void ChangeUserDataToSixthOverEndingSelect(bool toNineth = false) {

        // Starts from the same state as ChangeUserDataToThirdEndingSelect. It then adds two
        // muscles directly, for position and enemy IDs 2 and then 3, the second after raising the
        // transmigration count to 5 and setting the suntan progress flag. A second batch of
        // fifteen additions follows.
        UserData.Init ();

        SingletonBehaviour<MuscleDataManager>.Instance.FirstInit();

        UserData.SaveAllUserData ();

        UserData.TransmigrationCount = 2;

        UserData.NowRank = 5;
        UserData.NowStage = 5;

        for (int i = 0; i < 15; i++)
        {
            ForcedAddNewMuscle();
        }

        // The position and enemy IDs are written before each direct AddNewMuscleToPlayer call;
        // unlike ForcedAddNewMuscle, no enemy type is decided here.
        UserData.nowBattlingMusclePositionID = 2;
        UserData.nowBattlingEnemyMuscleID = 2;
        SingletonBehaviour<MuscleDataManager>.Instance.AddNewMuscleToPlayer();

        UserData.TransmigrationCount = 5;
        UserData.isSuntannedProgress = true;
        UserData.nowBattlingMusclePositionID = 3;
        UserData.nowBattlingEnemyMuscleID = 3;
        SingletonBehaviour<MuscleDataManager>.Instance.AddNewMuscleToPlayer();

        // Rank and stage are set to 5 again before the second batch of fifteen additions.
        UserData.NowRank = 5;
        UserData.NowStage = 5;

        for (int i = 0; i < 15; i++)
        {
            ForcedAddNewMuscle();
        }

        UserData.isEndingShowed[0] = true;
        UserData.isEndingShowed[1] = true;
        UserData.isEndingShowed[2] = false;

        UserData.isExitFromEndingSelect = true;

        UserData.IsOpeningAlreadyShowed = true;

        UserData.IsTrainingTutorialAlreadyShowed = true;

        UserData.IsSculptureTutorialAlreadyShowed = true;

        for (int i = 0; i <= 4; ++i)
        {
            UserData.isTutorialShowed[i] = true;
        }

        // With toNineth the count becomes 8 instead of 5 and the first face entry is marked added,
        // just before the final save.
        if (toNineth) {

            UserData.TransmigrationCount = 8;
            UserData.faceData.isAdded[0] = true;

        }

        UserData.SaveAllUserData();

        if (Application.isPlaying)
        {
            Application.LoadLevel(0);
        }

    }

    // エンディング選択に飛ぶ
    public void GoToEndingSelect()
    {

        // Keeps existing progress: unlike the two routines above, it neither calls UserData.Init
        // nor touches the ending flags or the transmigration count.
        int preNowRank = UserData.NowRank;


        UserData.NowRank = 5;
        UserData.NowStage = 5;


        // Adds 5 - preNowRank muscles, using the rank read before it was overwritten: from rank 2
        // that is three additions, and at rank 5 or above the loop does not run.
        for (int i = 0; i < 5 - preNowRank; i++)
        {
			ForcedAddNewMuscle();
        }

        UserData.isExitFromEndingSelect = true;

        UserData.IsOpeningAlreadyShowed = true;

        UserData.IsTrainingTutorialAlreadyShowed = true;

        UserData.IsSculptureTutorialAlreadyShowed = true;

        for (int i = 0; i <= 4; ++i)
        {
            UserData.isTutorialShowed[i] = true;
        }

        UserData.SaveAllUserData();

        if (Application.isPlaying)
        {
            Application.LoadLevel(0);
        }

    }

    /// <summary>
    /// Decides an enemy type first when none is set (ID 0), adds the muscle, and decides again
    /// afterwards unless the training phase is active.
    /// </summary>
    private void ForcedAddNewMuscle()
    {
        if (UserData.nowBattlingEnemyMuscleID == 0)
        {
            SingletonBehaviour<MuscleDataManager>.Instance.DecideBattleEnemyType();
        }
        SingletonBehaviour<MuscleDataManager>.Instance.AddNewMuscleToPlayer();

        if (!UserData.IsTrainingFase)
        {
            SingletonBehaviour<MuscleDataManager>.Instance.DecideBattleEnemyType();
        }
    }

    /// <summary>
    /// Choices for the two ad selection fields below; this class stores them but does not read
    /// them.
    /// </summary>
    public enum AdType
    {
        None,
        Dummy,
        TestID,
        ProductID,
    }

    [SerializeField]
    public AdType selectedAdMobAd;

    [SerializeField]
    public AdType selectedAmoAd;

    [SerializeField]
    public bool isNotificationFastMode;

    [SerializeField]
    public bool isCannotClear;

    [SerializeField]
    public bool useDebugMovieReward;

    [SerializeField]
    public bool useAmoAdAdtech;

	[SerializeField]
	public bool useAppPurchase;
}
