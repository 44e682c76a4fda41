/*
 * Static score helpers with a 999999 cap; both load methods return 0 for any input.
 */
using UnityEngine;
public static class ScoreManager
{
	public const int MaxScoreValue = 999999;
	public static int LoadScore(int characterId)
	{
		return 0;
	}
	public static void SaveScore(int characterId, int val)
	{
	}

	public static int LoadTotalScore()
	{
		return 0;
	}

}
