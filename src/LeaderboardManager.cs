/*
 * Posts a score to the platform's leaderboard and opens its leaderboard screen, both only while
 * the player is signed in (GameCenterServiceManager.IsAuthenticated).
 */
using UnityEngine;
using Casual.GameCenter;

public class LeaderboardManager
{
	/// リーダーボードID
	private const string LEADERBOARD_ID = "total_virtue";

	private static LeaderboardManager instance;

	public static LeaderboardManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LeaderboardManager();
			}
			return instance;
		}
	}

	/// スコア送信
	public void SubmitScore(int score)
	{
		if (!GameCenterServiceManager.Instance.IsAuthenticated) return;

		Social.ReportScore(score, LEADERBOARD_ID, success =>
		{
			Debug.Log("SubmitScore:score=[" + score + "], success=[" + success + "]");
		});
	}

	/// リーダーボード表示
	public void ShowLeaderboard()
	{
		if (!GameCenterServiceManager.Instance.IsAuthenticated) return;

		Social.ShowLeaderboardUI();
	}
}
