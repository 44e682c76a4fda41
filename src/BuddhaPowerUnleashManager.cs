/*
 * Handles what follows an ad video. DetectOracleAndBuddhaPowerUnleash restores the screen, records
 * the ad time, then shows either the oracle popup or the power-unleash effect.
 * ShowBuddhaPowerUnleash sets the popup flag and the fever effect, and OnClickStartFeverButton
 * turns the effect off and calls DestroyMe. DestroyMe grants the reward for the current phase:
 * during training it starts a fever and the statue leaves; otherwise it restores full stamina.
 */
using UnityEngine;
using Casual;
using Casual.Advertisements;

public class BuddhaPowerUnleashManager : SingletonBehaviour<BuddhaPowerUnleashManager>
{
	[HideInInspector]
	public int bonusVirtueItemQuantity = 50;

	void Awake()
	{
	}

	void Start()
	{
	}


	void Update()
	{
	}

	/// <summary>
	/// HP全回復
	/// </summary>
	public void HealStamina()
	{
		// Refills stamina to MaxStamina and saves it, then updates the text and plays the heal
		// effect and sound.
		UserData.NowStamina = UserData.MaxStamina;
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowStamina(UserData.NowStamina);
		SingletonBehaviour<StatusInfoController>.Instance.UpdateStaminaText();
		SingletonBehaviour<SculptureManager>.Instance.ShowHealEffect();
		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeCure();
	}
		
	/// <summary>
	/// 消える
	/// </summary>
	public void DestroyMe(bool isMovieReward)
	{
		PopupManager.isPopupCreated = false;
		if (UserData.IsTrainingFase)
		{
			//フィーバータイム
			Button_Fever.isFeverNow = true;
			// The statue leaves without a tap, so its touch time is not saved.
			SingletonBehaviour<BuddhaCollaborationManager>.Instance.ExitBuddha(false);
			SingletonBehaviour<TrainingManager>.Instance.isFeverAnimalAllOut = false;
			// Resets the fever's virtue creation count so the new fever starts from zero.
			Button_Fever.nowVirtueCreateCount = 0;
			SingletonBehaviour<TrainingManager>.Instance.inputGuardObject.SetActive(false);
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeLotToku();
		}
		else
		{
			//HP全回復
			HealStamina();
			SingletonBehaviour<SculptureInputManager>.Instance.isBuddhaPowerUnleashObjectAlive = false;
		}

		if (isMovieReward) {
			// Saves UserData.isMovieRewardGot as it stands; this method does not change the flag.
			SingletonBehaviour<SaveDataManager> .Instance.SaveIsMovieRewardGot(UserData.isMovieRewardGot);
		}
	}

	/// <summary>
	/// 仏様パワー開放初期化
	/// </summary>
	public void ShowBuddhaPowerUnleash()
	{
		PopupManager.isPopupCreated = true;
		if (UserData.IsTrainingFase)
		{
			SingletonBehaviour<TrainingManager>.Instance.SetFeverEffectObjectActive(true);
		}
		else
		{
			SingletonBehaviour<SculptureManager>.Instance.SetFeverEffectObjectActive(true);
		}
		// Each showing resets the bonus to 50, replacing any absence bonus set earlier.
		SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.bonusVirtueItemQuantity = 50;
		if (UserData.IsTrainingFase)
		{
		}
		else
		{
			SingletonBehaviour<SculptureInputManager>.Instance.isBuddhaPowerUnleashObjectAlive = true;
		}
	}

	/// <summary>
	/// 御告げか仏様パワー開放か判定して、出現させる
	/// </summary>
	public void DetectOracleAndBuddhaPowerUnleash()
	{
		// Restores the orientation stored in CommonUtil once the video is over.
		Screen.orientation = CommonUtil.nowScreenOrientation;
		if (!UserData.IsTrainingFase) 
		{
			StartCoroutine (SingletonBehaviour<SoundPlayManager> .Instance.PlayMainthemeHoriBGM(0.3f));
		}

		//広告視聴後処理
		SingletonBehaviour<TimeManager>.Instance.SavePlayAdMovieTime();

		//デバッグ用ダミーのポップアップは消す。
		if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode()) {
			GameObject dummyPopupObj = GameObject.Find ("DummyAdMoviePopup");
			if (dummyPopupObj != null) {
				Destroy (dummyPopupObj);
			}
		}


		// The oracle popup takes precedence whenever it is available; the power unleash runs only
		// otherwise.
		if (SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable())
		{
			SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
			PopupManager.CreatePopup("OraclePopup", true);
		}
		else
		{
			ShowBuddhaPowerUnleash();
		}
	}

	/// <summary>
	/// パワー開放から開始ボタン
	/// </summary>
	public void OnClickStartFeverButton()
	{
		if (UserData.IsTrainingFase)
		{
			SingletonBehaviour<TrainingManager>.Instance.SetFeverEffectObjectActive(false);
		}
		else
		{
			SingletonBehaviour<SculptureManager>.Instance.SetFeverEffectObjectActive(false);
		}
		DestroyMe(true);
	}
}
