/*
 * Holds game-wide constants: dialog and battle texts, share texts, store app IDs, training field
 * bounds, a layer index, the CharacterID enum and two static string arrays. Texts containing
 * <enemyName> go through CommonUtil.ParseEnemyName, which swaps the tag for the current enemy's
 * name. Each \n is a literal line break that sets the dialog layout. The arrays are static fields
 * rather than const, so their entries can be reassigned at runtime.
 */
using UnityEngine;

public class CommonConst {

	// 文言統一のため定数として記載しています
	public const string TitleName = "大胸筋RPG";                                 // Title name
	/// <summary>
	/// Three entries separated by \n; ShareAppUrlForLine holds the same three entries with explicit
	/// scheme prefixes.
	/// </summary>
	public const string ShareAppUrl = "[iOS] app.example/ios\n[Android] app.example/android\n[公式] app.example/official";
	public const string ShareAppUrlForLine = "[iOS] https://app.example/ios\n[Android] https://app.example/android\n[公式] http://app.example/official";
	public const string DalbeZoUrl = "http://portal.example/r/";
	public const string SupportUrl = "http://portal.example/r/support";

	/// <summary>
	/// Unity layer index, not a bitmask: assign it to GameObject.layer as is, or shift it as 1
	/// &lt;&lt; 8 when building a LayerMask.
	/// </summary>
	public const int Layer_FallOfScaffolding = 8;                                        // 足場が足場でなくなった時にドーピング卿と判定をなくすレイヤー

	// ストアのアプリID
	public const string pumpupAppleStoreAppId = "YOUR_PUMPUP_APPLE_STORE_APP_ID";
	/// <summary>
	/// Each app keeps one ID per store in adjacent constants.
	/// </summary>
	public const string pumpupGooglePlayAppId = "YOUR_PUMPUP_GOOGLE_PLAY_APP_ID";
	public const string boseAppleStoreAppId = "YOUR_BOSE_APPLE_STORE_APP_ID";
	public const string boseGooglePlayAppId = "YOUR_BOSE_GOOGLE_PLAY_APP_ID";

	// ダイアログ:Show系
	public const string ShowReviewDialogText = "なあなあ、そろそろ俺の魅力を\n他の筋肉達にも伝えてくれねぇか？\n「リッさんカッコイイ！」ってな。";		// リッさんに共有させるマーケットへ誘導するダイアログテキスト
	public const string ShowStoryShareText = "シェアするか？\nここでシェアすると俺様の\n特別な画像をプレゼントフォーユー。";						// リッさんに共有させる共有ボタンへ誘導するダイアログテキスト
	public const string ShowStaffRollShareText = "ああ^～いい話なんじゃああ^～！\nここまで遊んでくれてサンキューな！\nよかったら感想、聞かせてくれ！";            // リッさんに共有させる スタッフロールの共有ボタンへ誘導するダイアログテキスト
	public const string ShareRewardHelpText = "24時間ごとにゲーム中のどっかで\n「Twitter」「Facebook」にシェアしたら\n俺のブロマイドを一枚やるよ。\n鍛錬のオトモにしてくれ。";              // シェア報酬のHelpText
	public const string LogInRewardHelpText = "毎日修行すると朱印が溜まっていくぞ。\n\n朱印の数で徳がたくさん溜まるように\nなるから、攻略が楽になるってわけだ。\n修行を休むと初めからだから注意だな。";              // ログイン報酬のHelpText
	/// <summary>
	/// The training and battle prompts each come in a plain and a WithTarot variant; choosing
	/// between them happens outside this class.
	/// </summary>
	public const string ShowAdMovieConfirmTrainingText = "なあ＾～相棒、動画見てくれたら\n俺様がモンスター集めてきてやんよ。\nどんどんタップで倒してくれよォー？";     // ビデオ広告視聴確認（トレーニング）
	public const string ShowAdMovieConfirmTrainingWithTarotText = "なあ＾～相棒、今動画見てくれたら\n俺様がマッチョかき集めてきてやんよ。\n1日1回は占い付きだ！";     // ビデオ広告視聴確認（トレーニング with タロット）
	public const string ShowAdMovieConfirmBattleText = "おいおいお～い、冗談キツいぜ相棒よぉ！\nこんな芋みたいな色の肉に負けんなよぉ！\nコレを見てHP回復しろ、なっ？";       // ビデオ広告視聴確認（戦闘）
	public const string ShowAdMovieConfirmBattleWithTarotText = "おいおいお～い、冗談キツいぜ相棒よぉ！\nコレ見てHP回復しろ、なっ？\n1日1回は占い付きだからよぉ！";       // ビデオ広告視聴確認（戦闘 with タロット）
	public const string SpecialNewGameText = "こっから先はちょっと香ばしくなった\n大胸筋の冒険になるぜ。\n筋肉の解説もまだまだ隠れてるから\nこれからも楽しんでくれよな！";// スペシャルニューゲームの表示
	public const string ShowBoseStoreDialogText = "仏様のせかいをゆるーく楽しめる\nご利益モリモリ・仏像あつめゲーム。\n「出家なう。」\nマッチョにつかれたら、坊主になろう。";// ボースストア誘導

	// ###### ZUCKS ######
	// ZucksのiosProgramIDを記載
	public const string ZUCKS_IOS_PROGRAM_ID = "";
	// ZucksのiosSecurityKeyを記載
	public const string ZUCKS_IOS_SECURITY_KEY = "";

	// トレーニング画面フィールドサイズ（猪吉の位置を基準にしている）
	public const int   TRAINING_FIELD_LIMIT_X_MIN        = -200;
	/// <summary>
	/// The bounds span 400 units across (-200 to 200) and 530 up and down (-280 to 250), measured
	/// from the reference character's position.
	/// </summary>
	public const int   TRAINING_FIELD_LIMIT_X_MAX        = 200;
	public const int   TRAINING_FIELD_LIMIT_Y_MIN        = -280;
	/// <summary>
	/// The player may go 100 units higher than this, up to TRAINING_FIELD_PLAYER_LIMIT_Y_MAX = 350.
	/// </summary>
	public const int   TRAINING_FIELD_LIMIT_Y_MAX        = 250;
	// トレーニング画面フィールドプレイヤーサイズ（猪吉の位置を基準にしている）
	public const int   TRAINING_FIELD_PLAYER_LIMIT_Y_MAX = 350;

	/// <summary>
	/// None is 0 and MainHeroWhite is pinned to 2, so value 1 has no name and the rest follow on:
	/// MainHeroBlack 3, MainHeroDoped 4, Trainer 5, Boss 6, BossBlack 7, BossWhite 8. Inserting a
	/// member shifts every later value.
	/// </summary>
	public enum CharacterID
	{
		None,
		MainHeroWhite = 2,
		MainHeroBlack,
		MainHeroDoped,
		Trainer,
		Boss,
		BossBlack,
		BossWhite
	}

	// フィールド移動限界位置（足場）
	public const int FIELD_MIN_POS_Y     = 600;
	public const int OUT_OF_FIELD_POS_X  = 550;


	// ########
	// Language
	// ########
	public const string EnemyAppearText       = "<enemyName>があらわれた！";         // 敵出現時のテキスト文言
	/// <summary>
	/// ParseEnemyName replaces both &lt;enemyName&gt; and &lt;EnemyName&gt;; with isBoss true it
	/// uses a fixed boss name instead of the current enemy's muscle name.
	/// </summary>
	public const string ReceivedDamageText    = "<enemyName>はダメージをうけた！";      // 戦闘時敵がダメージを受けた時の文言
	public const string ReceivedDamagePlayerText = "ボクもダメージをうけた！";// 戦闘時プレイヤーがダメージを受けた時の文言
	/// <summary>
	/// The 29 written into this fallback matches PLAYER_ATTACK_VALUE and ENEMY_ATTACK_VALUE in
	/// LevelDesignConst, but this text does not follow them if they change.
	/// </summary>
	public const string TempBattleText        = "<enemyName>は29ダメージをうけた！\nボクも29ダメージをうけた！";          // 戦闘ダメージ計算失敗時の文言で使用
	public const string TiredCannotMoveText   = "ボクは つかれて うごけない！";     // プレイヤー疲労時、トレーニングをすると表示される文言
	public const string RecoverText           = "ボクは ちょっと 元気になった！";            // プレイヤー回復時のテキスト文言
	public const string EnemyHP0Text          = "おや？\n<enemyName>の ようすが…？";           // 敵のHPが0になる直前の文言
	public const string WinBattleText         = "<enemyName>を しょうきに もどした！";          // 戦闘に勝利した時の文言
	public const string TrainingComplete      = "きんにくが\u3000より\u3000うつくしくなった！";       // トレーニング完了時の文言

	public const string ENDING_CONFIRM_TEXT = "この選択肢でいいんだな？";        // エンディングを決定していいかの確認テキスト

	public const string STAMP_COMPLETE_TEXT = "ブロマイドコンプリート";           // スタンプ帳コンプリート時の文言
	public const string LOGIN_AVAILABLE_TEXT = "毎日ログインで敵最大数アップ(仮)";			// ログイン報酬増加表示（敵最大数）
	public const string SHARE_AVAILABLE_TEXT = "１日１シェアで敵の最大数ＵＰ！";			// シェア報酬増加表示（敵最大数）

	/// <summary>
	/// CommonUtil.ShowGotResetMarathonSpellDialog indexes this by id: entry 0 opens the dialog and
	/// entry 1 follows in the same dialog, so any id above 1 throws IndexOutOfRangeException.
	/// </summary>
	public static string[] NewGameWithResetMarathonSpellText = {
		"もしかして終わった気で\nいるんじゃねぇだろうなァ…？\nまだ筋コレに「お残り」があるぜ。\nもうちっと、続けてみ？",
		 "それに、全ての筋肉を揃えたお前は\nくっついた筋肉と場所をやりなおす\n「リセマラ」の呪文を覚えたようだ。\nよりよいマッチョを作り出してくれ。"	// リセマラ魔法を覚えた際の案内
	};

	public const string RESET_MUSCLE_CONFIRM_DIALOG_TEXT = "くっついた筋肉と位置をやりなおす\n「リセマラ」の呪文を唱えるチャンスだ。\nどうする？";// くっつけ替え確認テキスト

	// シェア用の画像
	public const string SHARE_FIXED_IMAGE_TEXT = "リスのおっさんと肉塊あつめ #大胸筋RPG\n";	// シェア用の画像で使う文章
	/// <summary>
	/// Four titles; any code that picks one by index depends on this order.
	/// </summary>
	public static string[] EndingTitleTexts = {
		"ドーピング卿に挑む",
		"父さんの救出を優先する",
		"家に帰る",
		"ドーピング卿を説得する",
	};
}
