/*
 * Shared helpers reached through the CommonUtil singleton. Static methods rewrite text, shuffle
 * arrays and handle the Android back key. Instance methods open dialogs, send analytics screen
 * views, hand out the share reward, and drive the notice icons and the collection counter. Each
 * dialog method creates the dialog popup before reading DialogPopup.Instance, because the
 * singleton getter only finds objects that already exist. The logo show and destroy methods work
 * as a pair: the first hides the footer ad and the buttons and records in isBannerAdShowing
 * whether the banner was up, and the second restores from that record.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;
using Casual.Advertisements;

public class CommonUtil : SingletonBehaviour<CommonUtil> {

	// 描画したmuscleのUI名格納用
	public static string nowUIName;

	// ロゴ
	private GameObject logoObject;

	public static ScreenOrientation nowScreenOrientation;

	/// <summary>
	/// CallAnalyticsMethod indexes this by (int)UINameType, so the nine entries must stay in the
	/// same order as the enum members.
	/// </summary>
	public static string[] UINames = new string[]{
		"Collection",
		"DetailView",
		"EndingSelect",
		"RankUp",
		"Battle",
		"Status",
		"Story",
		"Training",
		"OraclePopup",
	};

	/// <summary>
	/// A static snapshot shared by the logo show and destroy methods; only the show method writes
	/// it.
	/// </summary>
	private static bool isBannerAdShowing = false;

	void Awake ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		nowUIName = string.Empty;

		// シェア用の画像を作成する
		// ユーザーが見えるとこに書きだすと収集がつかなくなるのでゲーム用フォルダの直下に生成する。
		Sprite sp = Resources.Load<Sprite>("Sprite/Social/share_image");
		// sp.texture is the whole texture behind the sprite, so a packed sprite exports its full
		// sheet. If the resource is missing, sp is null and this line throws.
		Texture2D tx = sp.texture;
		var bytes = tx.EncodeToPNG();
		// The file is overwritten on every Start, so the PNG reflects the current resource.
		System.IO.File.WriteAllBytes(Application.persistentDataPath + "/share_image.png", bytes);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	// <br> or <BR> を \n に置き換える（文字列）
	public static string ParseLinebreak(string srcString)
	{
		string returnString = string.Empty;

		// Only the exact forms <br> and <BR> count, so mixed case such as <Br> stays as text.
		// Example: a<br>b<BR>c becomes a, b and c on three lines. A null string throws here.
		if (!srcString.Contains("<br>") && !srcString.Contains("<BR>")) return srcString;

		returnString = srcString.Replace("<br>", "\n");
		returnString = returnString.Replace("<BR>", "\n");

		return returnString;
	}

	// Text用流し込みフォーマット
	// 文字列、Textコンポーネント、ハイフネーション使用フラグ
	public static string TextForming(string srcString, Text srcText, bool useHyphenation = true)
	{
		string srcOutput = string.Empty;

		// <br>を\nに置き換え（注意点として改行を保持していると改行できないことがあっためこの処理入れてます）
		srcOutput = CommonUtil.ParseLinebreak(srcString);

		// Line breaks are converted first so hyphenation works on real \n characters; with
		// useHyphenation false the result is just ParseLinebreak's output.
		if (useHyphenation) {
			// 自動ハイフネーション開始
			srcOutput = HyphenationJpn.SetText(srcText, srcOutput);
		}

		return srcOutput;
	}

	// <enemyName> or <EnemyName> を筋肉の名前へ置き換える
	public static string ParseEnemyName(string srcString, bool isBoss = false)
	{
		string returnString = string.Empty;

		if (!srcString.Contains("<enemyName>") && !srcString.Contains("<EnemyName>")) return srcString;
		// The current enemy's name is looked up even for bosses; the next line then overrides it
		// with the fixed boss name.
		string name = SingletonBehaviour<MuscleDataManager>.Instance.GetData(UserData.nowBattlingEnemyMuscleID).originalMuscleName;
		if (isBoss) name = "ドーピング卿";
		returnString = srcString.Replace("<enemyName>", name);
		returnString = returnString.Replace("<EnemyName>", name);

		return returnString;
	}

	/// <summary>
	/// 左右の情報を消す
	/// </summary>
	public static string EraseLeftAndRightWords(string srcSTring)
	{
		string tempString = string.Empty;

		// Every occurrence is removed, wherever it sits: 右上腕 becomes 上腕 and RightForearm becomes
		// Forearm. The English match is case-sensitive, so right or LEFT stay.
		srcSTring = srcSTring.Replace("左", string.Empty);
		srcSTring = srcSTring.Replace("右", string.Empty);
		srcSTring = srcSTring.Replace("Left", string.Empty);
		tempString = srcSTring.Replace("Right", string.Empty);

		return tempString;
	}

	/// <summary>
	/// Androidの戻るボタンにポップアップを実装しておく
	/// </summary>
	/// <param name="closeButton">die()に記載しているメソッドのあるゲームオブジェクト</param>
	public static void CheckEscapeKey(GameObject closeButton)
	{
		// This must be called every frame, because GetKeyUp is true only in the frame the key is
		// released; on Android the back button reports as KeyCode.Escape. closeButton must carry
		// Button_PopupCloseAnimation.
		if (Application.platform == RuntimePlatform.Android && PopupManager.isPopupCreated)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				closeButton.GetComponent<Button_PopupCloseAnimation>().Close();
			}
		}
	}

	/// <summary>
	/// フローロジック機能を用いてシーンを戻る処理
	/// </summary>
	/// <param name="flowLogic">ロジックのファイル</param>
	/// <param name="obj">ボタン</param>
	public static void BackWithFlowLogic(TextAsset flowLogic, GameObject obj)
	{
		// l stays null when no flow logic asset is given, and Flow is still called with it.
		AbstractFlowLogic l = null;

		// まだボタンも押せる前提の状態にしないとプログレスバーが出てしまう
		if (flowLogic != null)
		{
			// The asset's name selects the logic type; the new instance always targets the
			// Collection screen with the header and menu visible.
			l = (AbstractFlowLogic)System.Activator.CreateInstance(PageFlowManager.GetFlowLogicType(flowLogic.name));
			if (l != null)
			{
				l.NextScreenId = "Collection";
				l.IsVisibleCommonHeader = true;
				l.IsVisibleCommonMenu = true;
				l.ButtonObject = obj;
			}
		}
		// 戻る
		PageFlowManager.Instance.Flow(l, PageFlowConst.PageFlowFadePattern.AllFade, PageFlowConst.PageFlowPattern.BackScreenDontDestroy);
	}

	// Analytics経由で計測した画面表示回数
	public void CallAnalyticsMethod(UINameType uiName)
	{
		nowUIName = UINames[(int)uiName];

		// 逆処理のやり方、暫定的な処理です。
		string analyticsName = UserData.TransmigrationCount.ToString() + "_";
		analyticsName = analyticsName + UINames[(int)uiName];

		// AddStageでバトル・トレーニングから計測される
		if (uiName == UINameType.Battle || uiName == UINameType.Training) analyticsName = analyticsName + "_" + (UserData.NowStage + 1).ToString(); // 初期値は0なのでしょうがない。
		// AddStoryメソッド、計測仕様が違うのでここで調整
		else if (uiName == UINameType.Story) analyticsName = analyticsName + "_" + UserData.NowStoryMajorID.ToString() + "_" + UserData.NowStoryMinorID.ToString();

		// Analytics（GA）へリクエスト
		Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackScreenview(analyticsName);
	}

	/// <summary>
	/// マーケットレビューダイアログ表示
	/// </summary>
	public void ShowReviewDialog()
	{
		// The popup must exist before DialogPopup.Instance is read, because the singleton getter
		// only finds objects already in the scene and otherwise returns null.
		PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Dialog, true);

		string dialogText = "なあなあ、そろそろ俺の魅力を\n他の筋肉達にも伝えてくれねぇか？\n「リッさんカッコイイ！」ってな。";
		SingletonBehaviour<DialogPopup>.Instance.ShowDialog(
			DialogPopup.DialogButtonKind.Review,
			DialogPopup.DialogFunctionKind.Review,
			dialogText,
			string.Empty,
			false,
			false);
	}

	/// <summary>
	/// ストーリー共有ダイアログ表示
	/// </summary>
	public void ShowStoryShare()
	{
		PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Dialog, true);

		string dialogText = "シェアするか？\nここでシェアすると俺様の\n特別な画像をプレゼントフォーユー。";

		SingletonBehaviour<DialogPopup>.Instance.ShowDialog(
			DialogPopup.DialogButtonKind.Share,
			DialogPopup.DialogFunctionKind.Share,
			dialogText,
			string.Empty,
			true,
			false);
	}

	/// <summary>
	/// スペシャルニューゲームを通知するダイアログ表示
	/// </summary>
	public void ShowSpecialNewGameDialog()
	{
		PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Dialog, true);

		string dialogText = "こっから先はちょっと香ばしくなった\n大胸筋の冒険になるぜ。\n筋肉の解説もまだまだ隠れてるから\nこれからも楽しんでくれよな！";
		SingletonBehaviour<DialogPopup>.Instance.ShowDialog(
			DialogPopup.DialogButtonKind.OK,
			DialogPopup.DialogFunctionKind.Default,
			dialogText,
			string.Empty,
			true,
			false);
	}

	/// <summary>
	/// 筋肉くっつけ替え、リセマラの呪文追加のダイアログを作成
	/// なんで「id」使って分岐してるかっていうと、CommonUtilって前に呼ばれることあるからStoryManager介さなきゃダメなんだ
	/// </summary>
	public void ShowGotResetMarathonSpellDialog(int id = 0)
	{
		// The array lookup runs before the switch, so an id other than 0 or 1 throws. Case 1
		// creates no popup and reuses the DialogPopup already open, such as the one case 0 made.
		string dialogText = CommonConst.NewGameWithResetMarathonSpellText[id];

		switch (id) {
		case 0:
			PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Dialog, true);

			SingletonBehaviour<DialogPopup>.Instance.ShowDialog(
				DialogPopup.DialogButtonKind.DetectAndExecuteOK,
				DialogPopup.DialogFunctionKind.GotResetMarathonSpell,
				dialogText,
				string.Empty,
				false,
				false);
			break;
		case 1:
			SingletonBehaviour<DialogPopup>.Instance.ShowDialog(
				DialogPopup.DialogButtonKind.OK,
				DialogPopup.DialogFunctionKind.Default,
				dialogText,
				string.Empty,
				false,
				false);
			break;
		}
	}

	/// <summary>
	/// ボースロゴ表示（ポップアップのバックグランドに表示）
	/// </summary>
	public void ShowBoseLogo()
	{
		// スクリーンショット撮影時に横長広告が残ってしまうのでスクリーンショット処理中だけスキップさせる
		isBannerAdShowing = AdManager.isBannerAdShowing;
		// isBannerAdShowing is read before DisableAd, so the later restore uses the banner state
		// from before hiding.
		AdManager.Instance.DisableAd(AdManager.AdType.Footer);

		// Each screen singleton may be absent from the current scene; Instance then returns null
		// and that step is skipped.
		if (DetailViewManager.Instance != null) DetailViewManager.Instance.HideButtons(false);
		if (Button_GetNewBuddhasInfomation.Instance != null) Button_GetNewBuddhasInfomation.Instance.HideButtons(true);
		if (StoryManager.Instance != null) StoryManager.Instance.SetShareButtonActive(false);
	}

	/// <summary>
	/// ボースロゴを破棄
	/// </summary>
	public void DestroyBoseLogo()
	{
		if(isBannerAdShowing) AdManager.Instance.EnableAd(AdManager.AdType.Footer);

		if (DetailViewManager.Instance != null)
		{
			Debug.Log("DetailViewManager.Instance != null");
			DetailViewManager.Instance.ShowButtons();
		}

		if (Button_GetNewBuddhasInfomation.Instance != null) Button_GetNewBuddhasInfomation.Instance.ShowButtons(true);
		if (StoryManager.Instance != null) StoryManager.Instance.SetShareButtonActive(true);
	}

	/// <summary>
	/// 獲得マッチョの獲得報告メッセージボックスの表示を切り替える
	/// </summary>
	public void ApplyNoticeIconActive(GameObject noticeObject0, GameObject noticeObject1)
	{
		// Both icons are cleared first, so their final state depends only on the checks below and
		// not on an earlier call.
		noticeObject0.SetActive(false);
		noticeObject1.SetActive(false);

		// Index 0 is muscleType.None, so the loop starts at 1 and stops before PARTS_NUM. Each
		// part is checked in its normal (false) and black (true) form against the matching
		// shown-flag array.
		for (int i = 1; i < MuscleDataManager.PARTS_NUM; i++)
		{
			if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, false) && !UserData.isMuscleInformationShowed[i])
			{
				noticeObject0.SetActive(true);
			}

			if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, true) && !UserData.isBlackMuscleInformationShowed[i])
			{
				noticeObject0.SetActive(true);
			}
		}


		// Official mode ties the second icon to the login reward and other modes tie it to the
		// share reward. Example: at max 10 the icon shows regardless; at 25 it shows only while
		// the reward is available; at 30 it stays off.
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
		{
			if (UserData.virtueCreateMax == LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT || (SingletonBehaviour<TimeManager>.Instance.IsLogInRewardAvailable() && UserData.virtueCreateMax < LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT))
			{
				noticeObject1.SetActive(true);
			}
		}
		else
		{
			if (UserData.virtueCreateMax == LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT || (SingletonBehaviour<TimeManager>.Instance.IsShareRewardAvailable() && UserData.virtueCreateMax < LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT))
			{
				noticeObject1.SetActive(true);
			}
		}
	}

	/// <summary>
	/// 配列をシャッフルする
	/// </summary>
	/// <param name = "array">指定の配列</param>
	/// <returns>指定の順番をランダムに入れ替えた配列を返す</returns>
	public static int[] GetShuffledArray(int[] array)
	{
		// This is an in-place Fisher–Yates shuffle. Random.Range with int arguments excludes its
		// upper bound, so slot i swaps with a random slot from i to the end. The input array
		// itself is reordered and returned, and an empty array comes back unchanged.
		for (int i = 0; i < array.Length; i++)
		{
			var tempInt = array[i];
			int randomNumber = UnityEngine.Random.Range(i, array.Length);
			array[i] = array[randomNumber];
			array[randomNumber] = tempInt;
		}

		return array;
	}

	/// <summary>
	/// シェア報酬を受け取る
	/// </summary>
	public void GetShareReward()
	{
		// シェア報酬を受け取れない時は何もしない
		if (!SingletonBehaviour<TimeManager>.Instance.IsShareRewardAvailable())
		{
			System.DateTime lastDateTime = UserData.lastShareRewardGetTime;
			Debug.Log(lastDateTime.AddHours(24) + "までシェア報酬受け取り不可");
			return;
		}

		SingletonBehaviour<TimeManager>.Instance.UpdateVirtueCureStartTime();

		// 徳満タンを加算し、上限で止める
		UserData.virtueCreateMax += LevelDesignConst.VIRTUE_CREATE_ADD_VALUE;
		if (UserData.virtueCreateMax >= LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT)
		{
			UserData.virtueCreateMax = LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT;
		}

		SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCreateMax(UserData.virtueCreateMax);

		// シェア報酬受領時間を保存
		UserData.lastShareRewardGetTime = System.DateTime.UtcNow;
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastShareRewardGetTime(UserData.lastShareRewardGetTime.ToString());

		// GameObject.Find returns only active objects, so the status stamps refresh only while
		// UI_Status is open.
		if (GameObject.Find("UI_Status") != null)
		{
			SingletonBehaviour<StatusPopup>.Instance.ApplyStampActive();
		}
	}

	/// <summary>
	/// ボースストア誘導ダイアログ表示
	/// </summary>
	public void ShowBoseStoreDialog()
	{
		PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Dialog, true);

		string dialogText = "仏様のせかいをゆるーく楽しめる\nご利益モリモリ・仏像あつめゲーム。\n「出家なう。」\nマッチョにつかれたら、坊主になろう。";

		SingletonBehaviour<DialogPopup>.Instance.ShowDialog(
			DialogPopup.DialogButtonKind.Store,
			DialogPopup.DialogFunctionKind.BoseStore,
			dialogText,
			string.Empty,
			true,
			false);
	}

	/// <summary>
	/// コレクション x/yテキストの反映
	/// </summary>
	public void ApplyCollectionText(Text srcText)
	{
		int specialFaceAdded = SingletonBehaviour<MuscleDataManager>.Instance.GetSpecialFaceAddedCount();    // スペシャルフェイスの取得数
		int muscleAddedCount = SingletonBehaviour<MuscleDataManager>.Instance.GetMuscleAddedCount();                 // 筋肉の取得数
		// From the sixth transmigration on, the muscle count is fixed at 34 whatever
		// GetMuscleAddedCount returns. Example: 3 faces and 20 muscles show 23/41; after six
		// transmigrations with 7 faces, the text shows 41/41.
		if (UserData.TransmigrationCount >= 6) muscleAddedCount = 34;
		int haveNumber = specialFaceAdded + muscleAddedCount;                                     // 取得済合計値
		int allNumber = 41;                                                              // 全体数

		// テキスト反映
		srcText.text = haveNumber + "/" + allNumber;
	}

	// Analytics計測用enum
	public enum UINameType
	{
		/// <summary>
		/// Values 0 to 8 index UINames, so members and names must be added or moved together.
		/// </summary>
		Collection = 0,
		DetailView,
		EndingSelect,
		RankUp,
		Battle,
		Status,
		Story,
		Training,
		OraclePopup
	}
}
