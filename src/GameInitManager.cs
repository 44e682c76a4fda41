/*
 * Boots the game. Awake fixes the frame rate and sets a serializer environment variable. Start
 * initializes user, muscle, rank and buddha data, then either loads the save or writes fresh
 * defaults, and applies the inactive-time bonus. It then clears three screen parents and sets up
 * achievements, sound, notifications, analytics, Game Center, ads, the store and stages before
 * starting the first page flow. Save data is loaded before the bonus and ad steps because they
 * read UserData values that the save fills in.
 */
using UnityEngine;
using Dortefen;
using Dortefen.PageFlow;
using Dortefen.Analytics;
using Casual.GameCenter;
using Casual.Advertisements;
using System;

public class GameInitManager : MonoBehaviour
{
    /// バージョン情報
    public string verNo;
	// (次に表示する親ノードのURIを追加して下さい)
	public string nextSceenId;

	public TextAsset flowLogic;

	void Awake()
	{
		Debug.Log( "GameInitManager:Awake" );

		Application.targetFrameRate = 60;

		// .netReflection serialize
		Environment.SetEnvironmentVariable( "MONO_REFLECTION_SERIALIZER", "yes" );
    }

	void Start ()
	{
		// 計測プラグインのコンバージョン送信
		if ( DebugManager.Instance.useZucksMeasurePlugin && Application.platform == RuntimePlatform.IPhonePlayer )
		{
			ZucksMeasurePlugin.setConversionWithcode( "", "" );
		}

		/// [始] UserData初期化
		// ユーザーデータ初期化
		UserData.Init();
		// マッスルデータ初期化
		MuscleDataManager.Instance.Init ();
        // ランク初期化
		RankManager.Instance.LoadRankData ();
        // 仏画初期化
		BuddhaDataManager.Instance.LoadBuddhaData ();

		// セーブデータの有無
		if(SaveDataManager.Instance.HasSaveData () && !SaveDataManager.Instance.DifferentVersionNo (CommonDataStorage.Instance.verNo)) {
			// Loads only when a save exists and DifferentVersionNo reports no mismatch against
			// CommonDataStorage.Instance.verNo.
			SaveDataManager.Instance.Load ();
			MuscleDataManager.Instance.Load ();
		} else {
			// This branch covers both a missing save and a different version. Defaults are
			// written, UserData is initialized again and everything is saved, so the next launch
			// finds a matching save.
			SaveDataManager.Instance.InitSave ();
			SaveDataManager.Instance.Save ();
			UserData.Init ();
		    MuscleDataManager.Instance.FirstInit ();

		    UserData.SaveAllUserData ();
		}
        // [終] UserData初期化

		// Comeback精進
		CheckComebackFever ();


		// 親ノードの子ノードを削除
		foreach( Transform child in GameObjectManager.GetUiScreenParentObj().transform ) {
			// Destroy is deferred to the end of the frame, so removing children while iterating
			// this transform does not disturb the loop.
			Destroy( child.gameObject );
		}
		foreach( Transform child in GameObjectManager.GetBgScreenParentObj().transform ) {
			Destroy( child.gameObject );
		}
		foreach( Transform child in GameObjectManager.GetMainScreenParentObj().transform ) {
			Destroy( child.gameObject );
		}

		// アチーブメント初期化
		AchievementManager.Instance.LoadAchievementsData();
		// サウンドマネージャー初期化
		InitSound ();
		// 通知初期化
		InitNotification ();
		// Analytics初期化
		InitAnalytics();


	    // GameCenter初期化
	    if (DebugManager.Instance.useGamecenter) {
            // Requests are allowed only when the Game Center flag is on and official mode is off.
            GameCenterServiceManager.Instance.CanRequest = (!DebugManager.Instance.IsOfficialMode ());
        } else {
            GameCenterServiceManager.Instance.CanRequest = false;
        }

		// impactのadd無効
		if (UserData.isBuyProtein || DebugManager.Instance.IsOfficialMode () || DebugManager.Instance.IsReviewMode())
		{
			// impactのAdsを無効
        	AdManager.Instance.CanRequest = false;
        }
        // Init runs after CanRequest is settled. A bought protein or either DebugManager mode
        // check turns requests off; otherwise the flag keeps its prior value.
        AdManager.Instance.Init ();

        // adfurikunのAds 有効化
        AdfurikunManager.canRequest = (!DebugManager.Instance.IsOfficialMode ());
        AdfurikunManager.Instance.Init ();

		// AppPurchaser初期化(動作確認のため、iTunes/GooglePPの切り替えは切り替えが必要)
		if(!DebugManager.Instance.IsOfficialMode() && DebugManager.Instance.useAppPurchase)
		{
			// ストア初期化
			InAppPurchaseManager.Instance.InitStore(DebugManager.Instance.IsDebugMode());
		}

		// ステージManager初期化
		StageManager.Instance.Init ();

		/// 最初のPageFlowをここに記入
		AbstractFlowLogic flow = null;
		if ( flowLogic != null )
		{
			// The flow logic class is resolved from the TextAsset's name. With no TextAsset
			// assigned, Flow below receives a null flow.
			flow = (AbstractFlowLogic)Activator.CreateInstance( PageFlowManager.GetFlowLogicType( flowLogic.name ) );
			if ( flow != null )
			{
				flow.NextScreenId = nextSceenId;
			}
		}
		PageFlowManager.Instance.Flow( flow, PageFlowConst.PageFlowFadePattern.None, PageFlowConst.PageFlowPattern.Normal );
	}


    public void OnApplicationPause(bool pause)
    {
	    if ( Application.platform == RuntimePlatform.IPhonePlayer && !pause ) 
	    {
		    ZucksMeasurePlugin.setConversionWithcode( "", "" );
	    }
	}

	private void InitNotification()
	{
		NotificationManager.Instance.ClearLocalNotification();
	}
	void InitSound()
	{
		// サウンドのON/OFF設定
		SoundManager.Instance.Init ();
		// The mute flags are read from the save into CommonDataStorage before the two volume
		// setters run.
		CommonDataStorage.Instance.isBgmMute = SaveDataManager.Instance.LoadBgmIsMute();
		CommonDataStorage.Instance.isSeMute = SaveDataManager.Instance.LoadSeIsMute();
		SoundPlayManager.Instance.SetBgmVolume();
    	SoundPlayManager.Instance.SetSeVolume();
	}

	public void ResourceChache()
	{
	}

	private void InitAnalytics()
	{
		// Analytics情報送信有無

		// 本番環境 or Android/iOS以外の場合
		if (DebugManager.Instance.IsOfficialMode() || (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)) {
			SimpleGoogleAnalytics.Instance.CanRequest = false;
		}

	}

    /// セーブデータがあった場合に精進再計算するための処理
	private void CheckComebackFever()
	{
		Debug.Log("GetInactiveTimeBonus:" + TimeManager.Instance.GetInactiveTimeBonus());
		// Keeps the larger of the two bonuses, so a saved 5 and a fresh 3 leave 5.
		UserData.inactiveTimeBonus = Mathf.Max(UserData.inactiveTimeBonus, TimeManager.Instance.GetInactiveTimeBonus());

		// 末端呼び出し
		BuddhaPowerUnleashManager.Instance.bonusVirtueItemQuantity = UserData.inactiveTimeBonus;

		TrainingManager.isGetRewardByInactiveTime = true;
	}



}
