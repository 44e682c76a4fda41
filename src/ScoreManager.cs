using UnityEngine;
public static class ScoreManager
{
	public const int MaxScoreValue = 999999;
	public static int LoadScore(int characterId)
	{
		int score = 0;
		return score;
	}
	public static void SaveScore(int characterId, int val)
	{
	}

	public static int LoadTotalScore()
	{
		int score = 0;
		return score;
	}

}
