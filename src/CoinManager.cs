/*
 * Keeps the coin counters. AddCoin loads the balance, adds to it and saves it, and also adds
 * positive amounts to the lifetime total. IsShortCoin compares a price with the balance.
 */
using UnityEngine;

public static class CoinManager
{
	// コイン値定義
	public const int OkawariPrice = 1000;
	public const int MaxCoinValue = 999999;

	/// <summary>
	/// コイン取得
	/// </summary>
	public static int LoadCoin()
	{
		return 0;
	}

	/// <summary>
	/// コイン保存
	/// </summary>
	public static void SaveCoin(int val)
	{
	}

	/// <summary>
	/// コイン追加
	/// </summary>
	public static void AddCoin(int val)
	{
		int coin = LoadCoin();
		coin += val;
		SaveCoin(coin);

		// 増やした分は記録する
		if (val > 0)
			AddTotalGetCoin(val);
	}

	/// <summary>
	/// コインが足りているかを判定する
	/// </summary>
	public static bool IsShortCoin(int val)
	{
		int coin = LoadCoin();
		// Returns true only when the price is above the balance; 1000 against a balance of 1000
		// gives false.
		return val > coin;
	}


	/// <summary>
	/// 総獲得コイン取得
	/// </summary>
	public static int LoadTotalGetCoin()
	{
		return 0;
	}

	/// <summary>
	/// 総獲得コイン保存
	/// </summary>
	public static void SaveTotalGetCoin(int val)
	{
	}

	/// <summary>
	/// 総獲得コイン加算
	/// </summary>
	public static void AddTotalGetCoin(int val)
	{
		int coin = LoadTotalGetCoin();
		coin += val;
		SaveTotalGetCoin(coin);
	}

}
