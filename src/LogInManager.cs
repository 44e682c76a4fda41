/*
 * Applies the daily login reward. In official mode, Start resets the reward when TimeManager
 * reports that a reset is due, lowering virtueCreateMax to its default; otherwise it clears the
 * inactive-time reward flag. GetLogInReward raises the maximum by one step up to the limit, saves
 * it with the current time and plays a stamp effect on the status screen.
 */
using UnityEngine;
using System;
using Dortefen.PageFlow;


/// 起こされた際の処理クラス
public class LogInManager : SingletonBehaviour<LogInManager>
{

	void Awake ()
	{
	}

	void Start ()
	{
        Init();
	}
	
	// Update is called once per frame
	void Update () {}

	/// 初期化
	void Init()
	{
        if ( DebugManager.Instance.IsOfficialMode() ) {
            // 日跨りの場合にログインボーナスを回復
            if ( TimeManager.Instance.IsLogInRewardReset() ) {
                // ログインボーナス受け取り回復処理
                ResetLogInReward();
            } else {
                // 流用処理
                TrainingManager.isGetRewardByInactiveTime = false;
            }
        }
	}

	// 末端呼び出し
	/// 日跨ぎでログインボーナスの回復処理
	public void GetLogInReward()
	{
	    // Returns early while the reward is unavailable; the log shows the last reward time plus
	    // one day.
	    if ( !TimeManager.Instance.IsLogInRewardAvailable () )
	    {
	        System.DateTime lastRewardTime = UserData.lastShareRewardGetTime;
	        Debug.Log(lastRewardTime.AddDays(1) + "までログイン報酬受け取り不可");
			return;
		}
		
		// プロテインを購入済みで、かつvirtueが30の場合は修行力回復処理を行わない
		bool isBuyProteinAndMaxVirtue_b = false;
		// Taken before the increase and based only on virtueCreateMax. It is true when the maximum
		// was already at the limit, which skips the cure-timer restart and the stamp effect.
		if ( UserData.virtueCreateMax >= LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT ) {
			isBuyProteinAndMaxVirtue_b = true;
		}

		// 修行最大値増加
		UserData.virtueCreateMax += LevelDesignConst.VIRTUE_CREATE_ADD_VALUE;
		if ( UserData.virtueCreateMax >= LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT ) {
			UserData.virtueCreateMax = LevelDesignConst.VIRTUE_CREATE_MAX_LIMIT;
		}

		// プロテインを購入済みで、かつvirtueが30の場合は修行力回復処理を行わない
		if ( !isBuyProteinAndMaxVirtue_b ) {
			TimeManager.Instance.UpdateVirtueCureStartTime ();
		}
		SaveDataManager.Instance.SaveVirtueCreateMax (UserData.virtueCreateMax);

		// 前回受け取ったのは現在の時刻
        UserData.lastShareRewardGetTime = DateTime.Now;
        SaveDataManager.Instance.SaveLastShareRewardGetTime(UserData.lastShareRewardGetTime.ToString());

		// スタンプを回復
		int addVirtueQuantity = 0;
		// Counts the steps above the default. With the maximum at the default plus two steps this
		// gives 2, and PushStamp receives 1.
		addVirtueQuantity = (UserData.virtueCreateMax - LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT) / LevelDesignConst.VIRTUE_CREATE_ADD_VALUE;

		// マイページにいる場合にスタンプを押す演出
		if ( !isBuyProteinAndMaxVirtue_b && GameObject.Find ("UI_Status") != null ) {
			StampController.Instance.PushStamp (addVirtueQuantity - 1);
		}
	}

    /// ログインボーナスリセット
    private void ResetLogInReward() {
        // 精進最大量をリセット
        UserData.virtueCreateMax = LevelDesignConst.VIRTUE_CREATE_MAX_DEFAULT;
        SaveDataManager.Instance.SaveVirtueCreateMax(UserData.virtueCreateMax);

	    // 画面上にいた場合に
	    if ( UserData.NowVirtueQuantityOnField > UserData.virtueCreateMax )
	    {
	        // Clamps the field quantity so it never exceeds the lowered maximum.
	        UserData.NowVirtueQuantityOnField = UserData.virtueCreateMax;
	        SaveDataManager.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
	    }
	    
	    // 前回受け取ったのは現在の時刻
	    UserData.lastShareRewardGetTime = DateTime.Now;
	    SaveDataManager.Instance.SaveLastShareRewardGetTime(UserData.lastShareRewardGetTime.ToString());

		// マイページにいる場合にスタンプ回復
		if (GameObject.Find("UI_Status") != null) {
			StatusPopup.Instance.ApplyStampActive ();
		}

	    // 修行時間リセット
		if ( UserData.IsTrainingFase ) {
			TrainingManager.isGetRewardByInactiveTime = true;
		}
	}
}
