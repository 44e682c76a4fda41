/*
 * Runs the status popup. Start's Init spawns a half-scale player figure, applies debug and
 * official-mode visibility, fills in the stats and enables the footer and interstitial ads. The
 * stamp row shows one stamp per step the virtue-creation max has risen above its default. It is
 * refreshed in Init and then every 60 s from Update, with a caption chosen by completion, mode and
 * share availability. The refresh methods are public, so StampController can switch a stamp on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Casual.Advertisements;
using Dortefen.PageFlow;

public class StatusPopup : SingletonBehaviour<StatusPopup> {
	#region SerializeFields
	[SerializeField]
	private Text totalVirtueText;

	[SerializeField]
	private Text nowRankText;

	[SerializeField]
	private GameObject[] transmigrationCountTextObjectArray;

	[SerializeField]
	private Text transmigrationCountText;

	[SerializeField]
	public GameObject[] debugButtonObjectArray;

	[SerializeField]
	private Image bonzeImage;

	[SerializeField]
	private GameObject[] noticeObjects;

	[SerializeField]
	private GameObject[] stampObjects;
	[SerializeField]
	private GameObject[] stampTextImageObjects;
	[SerializeField]
	private Text stampTextObject;

	[SerializeField]
	public GameObject bigHideButtonObj;
	#endregion

	/// <summary>
	/// Seconds since the stamp row was last refreshed; ApplyStampActive zeroes it, so any call
	/// restarts the 60 s wait.
	/// </summary>
	private float timer;

	[SerializeField]
	private GameObject showDebugPopupButtonObject;//デバッグの際のポップアップを出すブロマイドオブジェクト

	[SerializeField]
	private GameObject[] officialHideObjects;
	[SerializeField]
	private Text vermilionSealNameText;
	[SerializeField]
	private Image textLetUsShareImage;

	[SerializeField]
	private Sprite logInTextSprite;

	private GameObject playerObject;
	[SerializeField]
	private GameObject playerParentObject;

	[SerializeField]
	private Text collectionText;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		Init ();
	}

	// Update is called once per frame
	void Update () {
		// Keeps the share countdown caption roughly current, refreshing it about once a minute.
		timer += Time.deltaTime;
		if (timer > 60.0f) {
			timer -= 60.0f;
			ApplyStampActive();
		}
	}

	private void Init() {

		GameObject playerResourceObject = ResourcesLoadManager.Instance.getGameObj("Prefabs/Common/PlayerCharacter", false);
		// Must exist before ApplyStatusData runs below, since that method applies the tanned or
		// untanned images to it.
		playerObject = InstantiateManager.Instantiate(playerParentObject, playerResourceObject);
		playerObject.transform.localPosition = new Vector3(0, 0, 0);
		playerObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);

		//ステータスポップアップ関数
		CommonUtil.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Status);

		//デバッグ時のみ、ビジュアルオープンブロマイド表示
		if (DebugManager.Instance.IsDebugMode()) {
			showDebugPopupButtonObject.SetActive(true);
		}

		timer = 0;

		ApplyNoticeIconActive();
		ApplyStampActive();
		ApplyStatusData ();

		CommonUtil.Instance.ApplyCollectionText(collectionText);

		// Official mode hides the share elements, relabels the seal book for logins and grants the
		// login reward when it is available.
		if (DebugManager.Instance.IsOfficialMode()) {
			foreach (GameObject officialHideObject in officialHideObjects) {
				officialHideObject.SetActive(false);
			}
			vermilionSealNameText.text = "ログイン御朱印帳";
			textLetUsShareImage.sprite = logInTextSprite;
			if (TimeManager.Instance.IsLogInRewardAvailable()) {
				LogInManager.Instance.GetLogInReward();
			}
		}

		// Debug buttons are set both ways, so their state in the scene doesn't matter.
		if (DebugManager.Instance.IsDebugVisibleMode()) {
			foreach (GameObject debugButtonObject in debugButtonObjectArray) {
				debugButtonObject.SetActive(true);
			}
		} else {
			foreach (GameObject debugButtonObject in debugButtonObjectArray) {
				debugButtonObject.SetActive(false);
			}
		}

		AdManager.Instance.EnableAd(AdManager.AdType.Footer);
		AdManager.Instance.EnableAd(AdManager.AdType.Interstitial);
	}

	public void ApplyStatusData() {

		Debug.Log("[ApplyStatusData]" + UserData.NowRank);

		int totalVirtueInt = Mathf.FloorToInt(UserData.TotalVirtueQuantity);
		// Thousands separators with at least one digit: 1234567.8 floors to 1,234,567 MP, and 0
		// shows 0 MP.
		totalVirtueText.text = String.Format("{0:#,0} MP", totalVirtueInt);

		//ランク表記
		int transCount = UserData.TransmigrationCount % 3;
		// Same block-of-ten rank rule as the other rank labels, without the +1 used on rank-up.
		nowRankText.text = RankManager.Instance.GetData(UserData.NowRank + transCount * 10).rankName;

		// The transmigration count labels appear only after the first transmigration.
		if(UserData.TransmigrationCount > 0)
		{
			foreach (GameObject transmigrationCountTextObject in transmigrationCountTextObjectArray)
			{
				transmigrationCountTextObject.SetActive(true);
			}
			transmigrationCountText.text = String.Format("{0:#,0} 回", UserData.TransmigrationCount);
		}
		else
		{
			foreach (GameObject transmigrationCountTextObject in transmigrationCountTextObjectArray)
			{
				transmigrationCountTextObject.SetActive(false);
			}
			transmigrationCountText.text = string.Empty;
		}

		CommonConst.CharacterID charaId = CommonConst.CharacterID.MainHeroWhite;
		if (UserData.isSuntannedProgress) {
			charaId = CommonConst.CharacterID.MainHeroBlack;
		} else {
			charaId = CommonConst.CharacterID.MainHeroWhite;
		}
		ResourceManager.Instance.ApplyMultiJointCharaImages (playerObject, (int)charaId);
	}

	public void ShowRanking() {
		Debug.Log("ShowRanking");
		MyGameCenterManager.Instance.SubmitTotalVirtue();
		MyGameCenterManager.Instance.ShowLeaderboard();
	}

	public void ApplyNoticeIconActive() {
		// Needs at least two notice objects; the first two are handed to the shared notice helper.
		CommonUtil.Instance.ApplyNoticeIconActive(noticeObjects[0], noticeObjects[1]);
	}

	public void ShowVermilionSealInfoDialog() {
		SoundPlayManager.Instance.PlayCommonButton();
		// The popup is created before DialogPopup.Instance is used; the message differs between
		// official and share modes.
		PopupManager.CreatePopup("DialogPopup", true);
		if (DebugManager.Instance.IsOfficialMode()) {
			DialogPopup.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK, DialogPopup.DialogFunctionKind.Default, "毎日修行すると朱印が溜まっていくぞ。\n\n朱印の数で徳がたくさん溜まるように\nなるから、攻略が楽になるってわけだ。\n修行を休むと初めからだから注意だな。", string.Empty, false, false);
		} else {
			DialogPopup.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK, DialogPopup.DialogFunctionKind.Default, "24時間ごとにゲーム中のどっかで\n「Twitter」「Facebook」にシェアしたら\n俺のブロマイドを一枚やるよ。\n鍛錬のオトモにしてくれ。", string.Empty, false, false);
		}
	}

	public void ApplyStampActive() {
		timer = 0;

		int stampNum = 0;
		// Integer division: with a default of 10, a step of 2 and a current max of 15, (15 - 10) /
		// 2 = 2 stamps show. stampObjects must hold that many entries, and a negative result shows
		// none.
		stampNum = (UserData.virtueCreateMax - LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT) / LevelDesignConst.VIRTUE_CREATE_ADD_VALUE;

		foreach (GameObject stampObject in stampObjects) {
			stampObject.SetActive(false);
		}
		for (int i = 0; i < stampNum; i++) {
			stampObjects[i].SetActive(true);
		}
		// Caption priority: complete at the limit, then official mode, then a share available now,
		// otherwise the countdown.
		if (UserData.virtueCreateMax == LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT) {
			//マックスになったら
			stampTextObject.text = "ブロマイドコンプリート";
		} else if (DebugManager.Instance.IsOfficialMode()) {
			stampTextObject.text = "毎日ログインで敵最大数アップ(仮)";
		} else if (TimeManager.Instance.IsShareRewardAvailable()) {
			stampTextObject.text = "１日１シェアで敵の最大数ＵＰ！";
		} else {
			//毎日更新する文章
			UpdateStampTextObject();
		}
	}

	private void UpdateStampTextObject() {
		// Counts down a 24-hour share cycle from the last reward time in UTC; after 5 h 20 min it
		// shows 23 - 5 = 18 hours and 60 - 20 - 1 = 39 minutes.
		TimeSpan timeSpan = System.DateTime.UtcNow - UserData.lastShareRewardGetTime;
		Debug.Log("lastShareRewardGetTime:" + UserData.lastShareRewardGetTime.ToString() + ", UtcNow:" + System.DateTime.UtcNow.ToString() + 
			"\n, timeSpan.Sec:" + (int)timeSpan.TotalSeconds + ", timeSpan.Min:" + (int)timeSpan.TotalMinutes + ", timeSpan.Hour:" + timeSpan.TotalHours + 
			"\n, 1日は" + 86400 + "秒");
		Debug.Log("次のシェア報酬獲得可能時間まで：" + (23 - (int)timeSpan.TotalHours) + "時間" + (60 - timeSpan.Minutes - 1) + "分");
		stampTextObject.text = "次のシェアまで" + (23 - (int)timeSpan.TotalHours) + "時間" + (60 - timeSpan.Minutes - 1) + "分";
	}

	/// <summary>
	/// Called by StampController when a stamp finishes shrinking; id must be within stampObjects.
	/// </summary>
	public void SetStampActive(int id, bool value) {
		stampObjects[id].SetActive(value);
	}
}
