/*
 * Holds string names for story data sets, character bodies, text colours, the trainer face and
 * text placeholder tags. Two arrays group characters by speech balloon colour, and these mix
 * constants with CharacterID enum names turned into strings.
 */
using UnityEngine;

/// <summary>
/// Story script const.
/// </summary>
public class StoryConst{

	//バディ連携登場データ読み込み用
	public const string EnemyBodyPartsDataName = "EnemyBodyParts";
	/// <summary>
	/// Both bodyPartsDataNames and DataNames list these two names, with the enemy name first.
	/// </summary>
	public const string PlayerBodyPartsDataName = "PlayerBodyParts";

	//おっさん
	public const string OssanDataName = "Ossan";

	//ボディ名
	public const string BodyNameMainHero = "MainHero";
	/// <summary>
	/// balloonColor1Characters takes the MainHero entry from BodyNameMainHero, but takes the black,
	/// white and doped variants from CharacterID names.
	/// </summary>
	public const string BodyNameMainHeroWhite = "MainHeroWhite";
	public const string BodyNameMainHeroBlack = "MainHeroBlack";
	public const string BodyNameMainHeroDoped = "MainHeroDoped";
	public const string BodyNameTrainer = "Trainer";
	public const string BodyNameBoss = "Boss";
	public const string BodyNameBossBlack = "BossBlack";
	public const string BodyNameBossWhite = "BossWhite";

	//テキストカラー名
	public const string TextColorNameWhite = "White";
	public const string TextColorNameGreen = "Green";
	public const string TextColorNamePurple = "Purple";

	//トレーナー
	public const string TrainerDefaultFaceImageName = "Face_Default";

	//タグ名
	public const string RankNameTagName = "{$rankname}";
	/// <summary>
	/// Both tags are literal strings written in the form {$name}, braces included.
	/// </summary>
	public const string PartsNameTagName = "{$partsname}";

	//バディ連携
	public static string[] bodyPartsDataNames = new string[] {
		EnemyBodyPartsDataName, PlayerBodyPartsDataName 
	};

	//バディ連携データ
	public static string[] DataNames = new string[] {
		EnemyBodyPartsDataName, PlayerBodyPartsDataName
	};

	//白色のボディパーツ名
	public static string[] balloonColor1Characters = new string[]{
		BodyNameMainHero,
		CommonConst.CharacterID.MainHeroBlack.ToString (),
		CommonConst.CharacterID.MainHeroWhite.ToString (),
		CommonConst.CharacterID.MainHeroDoped.ToString ()
	};

	//紫のボディーパーツ名
	public static string[] balloonColor2Characters = new string[]{
		CommonConst.CharacterID.Trainer.ToString (),
		PlayerBodyPartsDataName,
		OssanDataName
	};
}
