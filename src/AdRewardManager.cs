/*
 * Picks the coin reward for watching an ad from a fixed table of coin ranges keyed by character
 * count. GiveReward asks GetAdRewardData for a row and draws a random amount within that row's
 * range.
 */
using UnityEngine;

/// <summary>
/// 広告報酬を管理
/// </summary>
public static class AdRewardManager
{
	private static AdRewardData[] defaultRankData = new AdRewardData[] {
		new AdRewardData( 1,   100,   200),
		new AdRewardData( 2,   250,   450),
		new AdRewardData( 3,   500,   950),
		new AdRewardData( 4,  1000,  1450),
		new AdRewardData( 5,  1500,  1950),
		new AdRewardData( 6,  2000,  2250),
		new AdRewardData( 7,  2300,  2550),
		new AdRewardData( 8,  2600,  2850),
		new AdRewardData( 9,  2900,  3150),
		new AdRewardData(10,  3000,  3500)

	};

	/// <summary>
	/// 報酬テーブル
	/// </summary>
	public class AdRewardData
	{
		public int characterCnt = 0;		//! 所持してるキャラの数
		public int minRewardCoin = 0;		//! 最小報酬コイン数
		public int maxRewardCoin = 0;		//! 最大報酬コイン数

		public AdRewardData(){
		}


		public AdRewardData(int characterCnt,int minRewardCoin,int maxRewardCoin)
		{
			this.characterCnt = characterCnt;
			this.minRewardCoin = minRewardCoin;
			this.maxRewardCoin = maxRewardCoin;
		}
	}


	/// <summary>
	/// DefaultData取得	
	/// </summary>
	public static AdRewardData GetAdRewardData(){
		AdRewardData data = new AdRewardData();

		foreach (AdRewardData d in defaultRankData) {
			// The loop overwrites data on every entry, so the result is always the last row: count
			// 10, 3000 to 3500 coins.
			data = d;
		}
		return data;

	}


	/// <summary>
	/// 広告報酬を設定
	/// </summary>
	public static int GiveReward()
	{
		AdRewardData data = GetAdRewardData ();
		// Random.Range with int arguments excludes its upper bound, so the +1 makes maxRewardCoin
		// reachable; the last row yields 3000 to 3500 inclusive.
		int value = Random.Range (data.minRewardCoin, data.maxRewardCoin + 1);
		return value;
	}


}
