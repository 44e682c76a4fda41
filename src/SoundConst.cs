/// <summary>
/// 使うSEとBGMたちを出力
/// </summary>
public class SoundConst  {

	// BGM格納用

	//トークBGM
	public const string BGM_TALK_1 = "bgm_talk1";
	/// <summary>
	/// Callers pass these values by constant as sound names; the three talk tracks differ only in
	/// the trailing digit.
	/// </summary>
	public const string BGM_TALK_2 = "bgm_talk2";
	public const string BGM_TALK_3 = "bgm_talk3";

	//戦闘BGM
	public const string BGM_BATTLE = "bgm_battle";

	//トレーニングBGM
	public const string BGM_TRAINING = "bgm_traning";


	// SE格納用
	public const string SeCancel = "se_cancel";      //キャンセル系でつかうSE

	public const string SeClear = "se_clear";        //クリアでつかうSE

	public const string SeDecide = "se_decide";   //項目決定時か解除時につかうSE

	public const string SeMoji = "se_moji";          //文字が浮かぶときに使うSE

	/// <summary>
	/// SeSelect and SE_SELECT hold the same string, as do SeCancel and SE_CANCEL, so either
	/// constant plays the same sound.
	/// </summary>
	public const string SeSelect = "se_select";   // 項目選択時につかうSE

	public const string SeShake = "se_shake";        //天界や必要徳量設定時にゆれ演出時に使うSE

	/// <summary>
	/// Two variants of the catch sound; the caller decides which one plays.
	/// </summary>
	public const string SeTokuCatchJika = "se_toku_catch_jika";    //各筋肉が徳玉を吸収したときに使用するSE自家用
	public const string SeTokuCatchYuka = "se_toku_catch_yuka";    //各筋肉が徳玉を吸収した時に使用するSE友加用
	public const string SeTokuTouch = "se_toku_touch";          //徳玉をタッチしたときに鳴らすSE


	// 筋肉が開放される時　勝利した時に使うジングル
	public const string JgSoukai = "jg_soukai";

	// 閉じる時のSE
	public const string SeClose = "se_close";

	/// <summary>
	/// Counterpart of SeClose above.
	/// </summary>
	public const string SeOpen = "se_open";
	/// <summary>
	/// SeSlash1 and SeSlash2 are alternates, like the numbered attack and roar sets below.
	/// </summary>
	public const string SeSlash1 = "se_slash1";
	public const string SeSlash2 = "se_slash2";

	// 宝箱が出る時のSE
	public const string SeLotToku = "se_lottoku";

	// becameType（説得or排除）情報獲得したときジングル
	public const string JgGet = "jg_get";

	// 目玉が動くとき
	public const string SeEye = "se_eye";

	// 一徳入魂
	public const string SeIttouNyuukon = "se_ittounyuukon";

	// 開放のワード
	// 開放
	public const string SeKaihouWord = "se_kaihou_word_1";
	/// <summary>
	/// SeKaihouWord carries the suffix _1 although no other numbered variant is defined here.
	/// </summary>
	public const string SeKaihou = "se_kaihou";
	public const string SeNyukon = "se_nyukon";
	public const string SeWord = "se_word";
	public const string SeKaifuku = "se_kaifuku";

	// 開放アイテムの設置 仏解放　開放ジングルでも使いきられてるので、もう名前と用途が合致しない。
	public const string SeKaihouHikari = "se_kaihou_hikari";
	public const string SePut = "se_put";

	// FEVERのジングル
	public const string JG_FEVER = "jgl_fever";

	// 攻撃する時のSE
	public const string SE_ATTACK_1 = "se_attack1";
	/// <summary>
	/// Jingle values use two prefixes: jg_ for JgSoukai and JgGet, and jgl_ for the JG_ constants.
	/// The prefix is part of the value and must be kept.
	/// </summary>
	public const string SE_ATTACK_2 = "se_attack2";

	// キャンセル時のSE
	public const string SE_CANCEL = "se_cancel";

	// クリックした時のSE
	public const string SE_CLICK = "se_click";

	// 決定した時のSE
	public const string SE_ENTER = "se_enter";

	// 選択した時のSE
	public const string SE_SELECT = "se_select";

	// MPがマックスに達した時のジングル
	public const string JG_MP_MAX = "jgl_mpmax";

	// 戦闘終了時に勝利したジングル
	public const string JG_WIN = "jgl_win";

	// HP回復時に回復したSE
	public const string SE_CURE = "se_cure";

	// 徳を飲み込んだ時のSE
	public const string SE_MP_UP = "se_mpup";

	// 攻撃する時のための準備をするSE
	public const string SE_READY = "se_ready";

	// 叫び声を出す３種類のSE
	public const string SE_ROAR_1 = "se_roar1";
	public const string SE_ROAR_2 = "se_roar2";
	public const string SE_ROAR_3 = "se_roar3";

	// 正と負を入れ替える時のジングル
	public const string JG_APPEND_1= "jgl_append1";
	/// <summary>
	/// A pair of jingles with matching numbered values.
	/// </summary>
	public const string JG_APPEND_2 = "jgl_append2";

	// 消失と爆発した時のSE
	public const string SE_BOMB = "se_bomb";
	public const string SE_FLASH = "se_flash";
}
