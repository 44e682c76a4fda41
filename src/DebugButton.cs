/*
 * Handlers for a debug menu: each public method is a UI callback that edits the static UserData
 * state, flips flags on the DebugManager singleton or sets Time.timeScale. Most edits are saved at
 * once through SaveDataManager, either field by field or with UserData.SaveAllUserData. The reset
 * handlers then reload scene 0 or quit, so the game starts again from the saved data. Start fills
 * an optional label with the current virtueCreateMax.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

public class DebugButton : SingletonBehaviour<DebugButton>
{
	/// <summary>
	/// Object shown or hidden by DebugPopupSetActive; it must be assigned in the Inspector before
	/// that call.
	/// </summary>
	[SerializeField]
	private GameObject debugPopupObject = null;
	[SerializeField]
	private Text nowVirtueMaxText = null;

	// Use this for initialization
	void Start ()
	{
		if(nowVirtueMaxText != null)
		{
			nowVirtueMaxText.text = "徳生成量最大値：" + UserData.virtueCreateMax;
		}
	}

	public void CreateDebugPopup()
	{
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		PopupManager.CreatePopup("DebugPopup", false);
	}

	public void SaveClear()
	{
		// Save data is reset first, then scene 0 reloads so the game starts over from the reset
		// save.
		SingletonBehaviour<SaveDataManager>.Instance.InitSave();
		Application.LoadLevel(0);
	}

	public void ReleaseAchievement()
	{
		SingletonBehaviour<DebugManager>.Instance.achieveReleaseMode = true;
	}
	
	public void GameReset()
	{
		Application.LoadLevel(0);
	}

	public void PauseResume()
	{
		SoundManager.Instance.StopBGM();
		Time.timeScale = 1;
	}

	public void ResetAchievement()
	{
		AchievementManager.Instance.ResetAchievements();
	}

	public void ChangePhase()
	{
		// Acts only in the non-training phase: virtue is zeroed and saved, then the flag, which is
		// false at this point, becomes true.
		if(UserData.IsTrainingFase == true)
		{
			return;
		}
		UserData.NowVirtueQuantity = 0;
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);
		UserData.IsTrainingFase = (UserData.IsTrainingFase == true) ? false : true;
	}

	public void ResetUserData()
	{
		// Order matters: the in-memory data, muscle data and achievements are reset, all of it is
		// saved, and only then does the app quit.
		Debug.Log("ResetUserData");
		UserData.Init();
		SingletonBehaviour<MuscleDataManager>.Instance.FirstInit();
		SingletonBehaviour<MyGameCenterManager>.Instance.OnAchieveReset();
		UserData.SaveAllUserData();
		Application.Quit();
	}

	public void ShowDebugConsole()
	{
		SingletonBehaviour<DebugManager>.Instance.ShowDebugConsole();
	}

	public void DebugVisible()
	{
		Debug.Log("[DebugVisible]");
		SingletonBehaviour<DebugManager>.Instance.ChangeDebugVisibleMode();
	}

	public void DebugInfoVisibleChange()
	{
		Debug.Log("[DebugInfoVisible]");
		if(SingletonBehaviour<DebugManager>.Instance.isDebugInfoVisible == true)
		{
			SingletonBehaviour<DebugManager>.Instance.isDebugInfoVisible = false;
		}
		else
		{
			SingletonBehaviour<DebugManager>.Instance.isDebugInfoVisible = true;
		}
	}

	public void TraningFinish()
	{
		// Virtue is set to exactly the current stage's quota before the quota check; the virtue
		// label is refreshed whether or not the stage clears.
		UserData.NowVirtueQuantity = StageManager.virtueQuota[UserData.NowStage];
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);
		if(StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity) == true)
		{
			StageManager.ShowStageClear();
			SingletonBehaviour<MuscleDataManager>.Instance.DecideBattleEnemyType();
			UserData.SaveAllUserData();
		}
		SingletonBehaviour<StatusInfoController>.Instance.UpdateVirtueText();
	}

	public void SculptureFinish()
	{
		UserData.nowEnemyHP -= 100;
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowEnemyHP(UserData.nowEnemyHP);
		SingletonBehaviour<SculptureManager>.Instance.ApplySculptureProgressForVisual();
	}

	public void DebugRankUp()
	{
        // Rank wraps to 0 once it passes RANK_MAX, and the stage is forced to match the rank.
        UserData.NowRank++;
		if(UserData.NowRank > RankManager.RANK_MAX)
		{
			UserData.NowRank = 0;
		}
		UserData.NowStage = UserData.NowRank;
		// An enemy is chosen when none is set (ID 0), and chosen again after the new muscle is
		// added when not in the training phase.
		if(UserData.nowBattlingEnemyMuscleID == 0)
		{
			SingletonBehaviour<MuscleDataManager>.Instance.DecideBattleEnemyType();
		}
		SingletonBehaviour<MuscleDataManager>.Instance.AddNewMuscleToPlayer();
		if(!UserData.IsTrainingFase)
		{
			SingletonBehaviour<MuscleDataManager>.Instance.DecideBattleEnemyType();
		}
		UserData.SaveAllUserData();
		SingletonBehaviour<StatusPopup>.Instance.ApplyStatusData();
	}

	public void DebugPopupSetActive(bool srcValue)
	{
		debugPopupObject.SetActive(srcValue);
	}

	public void AddAllBuddhaQuantity()
	{
		// With the 20-entry arrays from UserData.Init, wood slots 0 to 18 and gold slots 0 to 17
		// gain one, and wood slot 19 gains two below; gold slots 18 and 19 are left as they are.
		for(int i = 0 ; i < UserData.WoodBuddhaQuantity.Length - 1 ; i ++)
		{
			UserData.WoodBuddhaQuantity[i] ++;
		}
		for(int i = 0 ; i < UserData.GoldBuddhaQuantity.Length - 2 ; i ++)
		{
			UserData.GoldBuddhaQuantity[i] ++;
		}
		UserData.WoodBuddhaQuantity[19] += 2;
	}

	public void ShareRewardButton()
	{
		Debug.Log("[ShareRewardButton]");
		SingletonBehaviour<CommonUtil>.Instance.GetShareReward();
		// The label is rewritten after the reward call so it shows virtueCreateMax as it stands
		// then.
		if(nowVirtueMaxText != null)
			nowVirtueMaxText.text = "敵生成量最大値：" + UserData.virtueCreateMax;
	}

	public void SaveIgnoreButton()
	{
		Debug.Log("[SaveIgnoreButton]");
		if(SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode() == true)
		{
			SingletonBehaviour<DebugManager>.Instance.SetIsNotSaveMode(false);
		}
		else
		{
			SingletonBehaviour<DebugManager>.Instance.SetIsNotSaveMode(true);
		}
	}

	public void CureHP()
	{
		UserData.NowStamina = UserData.MaxStamina;
	}

	public void DebugAttack()
	{
		UserData.nowEnemyHP -= 1000;
		// Floors HP at zero: 600 becomes -400 and is saved as 0.
		UserData.nowEnemyHP = Mathf.Max(0, UserData.nowEnemyHP);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowEnemyHP(UserData.nowEnemyHP);
		SingletonBehaviour<SculptureManager>.Instance.ApplySculptureProgressForVisual();
	}

	public void GoToThirdEndingSelect()
	{
		SingletonBehaviour<DebugManager>.Instance.ChangeUserDataToThirdEndingSelect();
	}

	public void GoToSixthEndingSelect()
	{
		SingletonBehaviour<DebugManager>.Instance.ChangeUserDataToSixthOverEndingSelect(false);
	}

	public void GoToNinethEndingSelect()
	{
		SingletonBehaviour<DebugManager>.Instance.ChangeUserDataToSixthOverEndingSelect(true);
	}

	public void GoToNowEndingSelect()
	{
		SingletonBehaviour<DebugManager>.Instance.GoToEndingSelect();
	}

	public void ResetGameSpeed()
	{
		Time.timeScale = 1;
	}

	/// <summary>
	/// Sets the global time scale directly; 0 freezes scaled time and 2 runs it at double speed.
	/// </summary>
	public void ApplyChangeGameSpeed(float value)
	{
		Time.timeScale = value;
	}

	public void ResetBuddhaTouchTime()
	{
		// Moves the last touch time one day back and saves it as the DateTime's default string
		// form.
		UserData.LastBuddhaTouchTime = UserData.LastBuddhaTouchTime.AddDays(-1);
		SingletonBehaviour<SaveDataManager>.Instance.SaveLastBuddhaTouchTime(UserData.LastBuddhaTouchTime.ToString());
	}

	public void ResetMPAndEnemyHP()
	{
		UserData.NowVirtueQuantity = 0;
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowVirtue(UserData.NowVirtueQuantity);
		UserData.nowEnemyHP = LevelDesignConst.ENEMY_MAX_HP;
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowEnemyHP(UserData.nowEnemyHP);
	}
}
