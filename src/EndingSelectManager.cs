/*
 * Sets up the ending selection screen. Start runs Init, which re-enables every ending button and
 * labels them. ApplyFinishButtonState then disables the buttons of endings already seen and
 * decides whether the true-ending button shows, after which Init saves the exit flag and toggles
 * the debug objects. SetEndingReadStatus, also reached from the two context menu items, overwrites
 * every seen flag, saves them along with both tutorial flags and re-applies the button state.
 * ShowEndingSelectEffect locks all buttons while one effect plays.
 */
using UnityEngine;
using UnityEngine.UI;

/// エンディング選択UIのスクリプト
public class EndingSelectManager : SingletonBehaviour<EndingSelectManager>
{
    /// 終了済みの場合に表示するオブジェクト配列
    [SerializeField]
    private GameObject[] finishButtonObjects;

    /// デバッグ時に表示するオブジェクト
    [SerializeField]
    public GameObject[] debugButtonObjectArray;

    [SerializeField]    private GameObject[] selectEndingEffectObjects;

    [SerializeField]    private Button[] endingSelectButtons;

    [SerializeField]    private Text[] selectButtonText;

    [SerializeField]    private GameObject trueEndingButtonObject;

    public static int nowSelectingEndingID;

    /// need this for inspector
    #region ContextMenu

    [ContextMenu("isEndingShowed all true")]
    void EndingAllShowed()
    {
        Debug.Log ("isEndingShowed all true");
        SetEndingReadStatus (true);
    }

    [ContextMenu("isEndingShowed all false")]
    void EndingAllNotShowed()
    {
        Debug.Log ("isEndingShowed all false");
        SetEndingReadStatus (false);
    }

    #endregion ContextMenu

    /// エンディング選択時の初期化
    #region MonoBehaviour Events

	void Awake()
	{
	}

	void Start ()
	{
        Init();
	}
	// Update is called once per frame
	void Update ()
	{
	}
	#endregion

	void Init()
	{
	    foreach (Button endingSelectButton in endingSelectButtons) {
    		endingSelectButton.enabled = true;
    	}
		// The fixed range 0 to 3 inclusive means selectButtonText and CommonConst.EndingTitleTexts
		// each need at least four entries.
		for ( int i = 0; i <= 3; i++ )
		{
			selectButtonText[i].text = CommonConst.EndingTitleTexts[i];
		}

		// Must follow the loop above that enabled every button, because this call disables the
		// buttons of endings already seen.
		ApplyFinishButtonState();

		// セーブ処理
		UserData.isExitFromEndingSelect = true;
		SaveDataManager.Instance.SaveIsExitFromEndingSelect(UserData.isExitFromEndingSelect);
		UserData.SaveAllUserData();

		// デバッグ用ボタンを表示するかどうか
		if(DebugManager.Instance.IsDebugVisibleMode())
		{
			foreach(GameObject obj in debugButtonObjectArray)
			{
				obj.SetActive(true);
			}
		}
		else
		{
			foreach(GameObject obj in debugButtonObjectArray)
			{
				obj.SetActive(false);
			}
		}

        // 画面遷移タグ送信
		CommonUtil.Instance.CallAnalyticsMethod (CommonUtil.UINameType.EndingSelect);
	}

	/// 終了ボタンの状態反映
	void ApplyFinishButtonState()
	{
		// finishButtonObjects and endingSelectButtons are indexed by ending number, so each needs
		// at least ENDING_KIND_NUM entries.
		for(int i = 0; i < UserData.ENDING_KIND_NUM; i++)
		{
			if(UserData.isEndingShowed[i])
			{
				finishButtonObjects[i].SetActive(true);
				// ボタン押せなくする
				endingSelectButtons[i].enabled = false;
			}
			else
			{
				finishButtonObjects[i].SetActive(false);

				// ボタン押せるように
				endingSelectButtons[i].enabled = true;
			}
		}

		// Only endings 0, 1 and 2 unlock the true ending; for example, seen flags of true, true
		// and false hide the button.
		if(UserData.isEndingShowed[0] && UserData.isEndingShowed[1] && UserData.isEndingShowed[2])
		{
			trueEndingButtonObject.SetActive(true);
		}
		else
		{
			trueEndingButtonObject.SetActive(false);
		}
	}

	// 末端呼び出し
	public void SetEndingReadStatus( bool srcValue )
	{
		for(int i = 0; i < UserData.ENDING_KIND_NUM; i++)
		{
			UserData.isEndingShowed[i] = srcValue;
		}
		// The flags are saved before ApplyFinishButtonState runs, so the screen reflects what was
		// stored.
		SaveDataManager.Instance.SaveIsEndingShowed( UserData.isEndingShowed );

		// チュートリアル再生しない
		UserData.IsTrainingTutorialAlreadyShowed = true;
		UserData.IsSculptureTutorialAlreadyShowed = true;
		SaveDataManager.Instance.SaveIsTrainingTutorialAlreadyShowed (true);
		SaveDataManager.Instance.SaveIsSculptureTutorialAlreadyShowed (true);

		ApplyFinishButtonState();
	}

	public void ShowEndingSelectEffect( int srcValue )
	{
		// エンディング演出中はボタン押せないように
		foreach (Button endingSelectButton in endingSelectButtons) {
    		endingSelectButton.enabled = false;
    	}

		// srcValue indexes selectEndingEffectObjects. The buttons stay disabled until Init or
		// ApplyFinishButtonState re-enables them.
		selectEndingEffectObjects[srcValue].SetActive(true);
	}
}
