/*
 * Static lookup tables for a fortune draw: fortune names with weights, per-fortune detail rates,
 * and word lists for composing advice.
 */
using UnityEngine;

public class OracleData
{
	public enum Fortune{
		Buddha,	//仏
		Daikichi,		// 大吉
		Chukichi,		// 中吉
		Shokichi,		// 小吉
		Kichi,		// 吉
		Hankichi,		// 半吉
		Suekichi,		// 末吉
		Sueshokichi,		// 末小吉
		Kyo,			// 凶
	}

	//占い結果。key：ランク名、value：出現確率
	public static string[] detailFotuneName =		{"仏", "◎", "○", "△", "×"};
	/// <summary>
	/// Nine rows, one for each Fortune value by count, each with five columns matching
	/// detailFotuneName.
	/// </summary>
	public static int[,] detailFortuneIncidence =	{{50,50, 0, 0,0},
													 {33,34,33, 0,0},
													 { 0,20,40,20,10},
													 { 0,20,40,20,10},
													 { 0,20,40,20,10},
													 { 0,20,40,20,10},
													 { 0,20,40,20,10},
													 { 0,20,40,20,10},
													 { 0, 0,33,34,33}};
	public static string[] fortuneName = { "仏吉", "大吉", "中吉", "小吉", "吉", "半吉", "末吉", "末小吉", "凶" };
	/// <summary>
	/// Relative weights, one per fortuneName entry; they total 32, so the first entry has 1 chance
	/// in 32.
	/// </summary>
	public static int[] fortuneIncidence = { 1, 3, 4, 5, 6, 5, 4, 3, 1 };

	//アドバイス項目。key：要素名、キー番号がそのまま部位番号と一致するように配置！
	public static string[] muscleName =   { "大胸筋","右腕"    ,"左腕"    ,"腹筋"  ,"右脚"    ,"左脚"    ,"首筋"  };
	/// <summary>
	/// Each of adviceA to adviceD holds nine entries.
	/// </summary>
	public static string[] adviceA =      { "早朝に", "夕方に","深夜に", "今すぐに", "今日中に", "ティータイムに", "食後に", "3時間以内に", "筋肉が疼いたら" };
	public static string[] adviceB =      { "自分の家で", "勤め先で", "鏡の前で", "みんなの前で", "電車の中で", "お風呂場で", "更衣室で", "カリフォルニアで", "お釈迦様の前で" };
	public static string[] adviceC =      { "フロントリラックス", "サイドリラックス", "リアリラックス", "ダブルバイセップス", "ラットスプレッド", "サイドチェスト", "トライセップス", "アブドミナル＆サイ", "モストマスキュラー" };
    public static string[] adviceD =      { "金運", "恋愛運" , "仕事運", "勝負運", "筋運", "肉運", "羞恥心", "乳酸値", "好感度" };
}
