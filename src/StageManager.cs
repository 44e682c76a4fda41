/*
 * Chooses the per-stage virtue quota table from the transmigration count and checks clear
 * conditions against it. The table is a static field, so every caller shares the one chosen by the
 * last Init, or by Awake before any Init. ShowStageClear runs its clear sequence at most once per
 * TrainingManager flag, stopping sounds and fever before the jingle.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class StageManager : SingletonBehaviour<StageManager>
{
	/// <summary>
	/// 各ステージの徳値ノルマ
	/// </summary>
	public static int[] virtueQuota;
	
	#region Awake
	void Awake ()
	{
		// Default table until Init runs, so Init must be called after the transmigration count is
		// known.
		virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_FIRST;
	}
	#endregion
	
	#region Start
	// Use this for initialization
	void Start ()
	{
		
		
	}
	#endregion
	
	#region Update
	void Update ()
	{
		
	}
	#endregion

	#region Public
	public void Init()
	{
		// Counts 0, 1 and 2 map to their own tables; 3 and above, and any negative count, use the
		// fourth table.
		switch (UserData.TransmigrationCount)
		{
		// 初期化
		case 0:
			virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_FIRST;
			break;
		case 1:
			virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_SECOND;
			break;
		case 2:
			virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_THIRD;
			break;
		default:
			virtueQuota = LevelDesignConst.REQUIRE_VIRTUE_FOURTH_OVER;
			break;
		}
		
	}
		
	
	/// <summary>
	/// クリアのチェック、ステージごとに判定が違うので共通関数にしておく
	/// </summary>
	public static bool CheckVirtueQuota(float nowVirtue)
	{
		if (SingletonBehaviour<DebugManager>.Instance.isCannotClear)
		{
			// SDあるいはデバッグメニューにより徳値を貯めても次ステージに進むことの出来ない状態（クリア不可）
			return false;
		}
		
		// An out-of-range stage logs an error and counts as not cleared instead of throwing.
		if(UserData.NowStage >= virtueQuota.Length)
		{
			Debug.LogError("NowStage Over:"+(UserData.NowStage));
			return false;
		}
		// Inclusive, so a virtue exactly equal to the quota, such as 100 against 100, clears the
		// stage.
		if (nowVirtue >= virtueQuota[UserData.NowStage])
		{
			return true;
		}
		return false;
		
	}
	
	public static void ShowStageClear()
	{
		//ステージクリア演出前の時だけ実行可能
		if(!SingletonBehaviour<TrainingManager>.Instance.isShowStageClearEffect)
		{
			// Set first, so any repeat call skips the whole block.
			SingletonBehaviour<TrainingManager>.Instance.isShowStageClearEffect = true;
			
			//フィーバー状態もここで解除
			Button_Fever.isFeverNow = false;
			
			// 徳値溜めボタン操作無効
			SingletonBehaviour<TrainingManager>.Instance.inputGuardObject.SetActive(false);
			
			// Sound
			SoundManager.Instance.StopBGM();
			// Silences every effect so the jingle that follows plays alone.
			SoundManager.Instance.StopSE();
			
			SoundPlayManager.Instance.PlayJgMpMax();
			
			// 背景色変更
			SingletonBehaviour<TrainingManager>.Instance.ChangeBackgroundColor();
			
			// 徳値遅延データを一旦初期化しておく
			// クリア時に出現したお話をしっかり飲み込んでからじゃないと、遅延データが意味なくなってしまう
			UserData.InitVirtueDelayData();
		}
	}
	#endregion
}
