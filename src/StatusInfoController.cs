/*
 * Fills the shared status texts: rank names, stamina, and an MP counter. During training the
 * counter tracks the current virtue amount against the stage quota; otherwise it shows the quota
 * as a full pair.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

public class StatusInfoController : SingletonBehaviour<StatusInfoController>{
	[SerializeField]
	private Text[] rankText;

	[SerializeField]
	private Text staminaText;

	[SerializeField]
	private Text mpText;

	void Awake()
	{

	}

	// Use this for initialization
	void Start () {
		// Outside training the MP text is set once here to quota over quota; a quota of 500 shows
		// 500 / 500.
		if (!UserData.IsTrainingFase) {//ゲームフェーズは常に最大値を表示（MP自然増加なしのため）
			int mpQuota = StageManager.virtueQuota[UserData.NowStage];
			mpText.text = mpQuota.ToString() + " / " + mpQuota.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdateVirtueText() {
		if (!UserData.IsTrainingFase) {//バトルフェーズは徳Upしないため
			return;
		}
		// A stage past the end of the quota table shows the raw amount with an unknown target
		// instead of indexing out of range.
		if (UserData.NowStage >= StageManager.virtueQuota.Length) {//全クリ後の修行はMPは増えない処理がわり（念のためここに）
			Debug.LogError("NowStage Over:" + UserData.NowStage);
			TrainingManager.Instance.nowVirtueText.text = UserData.NowVirtueQuantity.ToString() + " / ???";
			return;
		}

		// Floors the fractional virtue for display, so 12.9 shows as 12.
		int virtueInt = Mathf.FloorToInt(UserData.NowVirtueQuantity);
		if (UserData.IsTrainingFase) {
			TrainingManager.Instance.nowVirtueText.text = virtueInt.ToString() + " / " + StageManager.virtueQuota[UserData.NowStage].ToString();
		} else {
			TrainingManager.Instance.nowVirtueText.text = StageManager.virtueQuota[UserData.NowStage].ToString() + " / " + StageManager.virtueQuota[UserData.NowStage].ToString();
		}
	}

	public void UpdateRankNameText() {
		// Rank IDs come in blocks of ten that cycle every three transmigrations; rank 3 after 4
		// transmigrations reads ID 3 + 1*10 = 13.
		int transCount = UserData.TransmigrationCount % 3;

		foreach (Text r in rankText) {
			r.text = RankManager.Instance.GetData(UserData.NowRank + transCount * 10).rankName;
		}
	}

	public void UpdateStaminaText() {
		// When no stamina label is assigned, nothing is updated.
		if (staminaText == null) {
			return;
		}

		staminaText.text = UserData.NowStamina.ToString() + " / " + UserData.MaxStamina.ToString();
	}
}
