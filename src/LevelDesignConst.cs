using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// レベルデザイン上で使う数値を管理
/// </summary>
public class LevelDesignConst : MonoBehaviour
{
	/// <summary>
	/// 必要徳量（Phase1）
	/// </summary>
	public static int[] REQUIRE_VIRTUE_FIRST = new int[]{ 10, 60, 120, 190, 270, 820, 999 };

	/// <summary>
	/// 必要徳量（Phase2）
	/// </summary>
	public static int[] REQUIRE_VIRTUE_SECOND = new int[]{ 120, 190, 270, 360, 470, 820, 999 };


	/// <summary>
	/// 必要徳量（Phase3）
	/// </summary>
	public static int[] REQUIRE_VIRTUE_THIRD = new int[]{ 270, 360, 460, 570, 690, 820, 999 };


	/// <summary>
	/// 必要徳量（Phase4以降）
	/// </summary>
	public static int[] REQUIRE_VIRTUE_FOURTH_OVER = new int[]{ 460, 570, 690, 820, 960, 1110, 999 };

	/// <summary>
	/// 放置報酬の段階となる経過時間(秒)
	/// </summary>
	public static int[] GET_REWARD_INACTIVE_TIMES = new int[]{ 43200, 86400, 172800, 259200, 432000, 604800 };

	/// <summary>
	/// 経過時間ごとに取得できる報酬の数
	/// </summary>
	public static int[] INACTIVE_TIME_REWARD_MONSTER_QUANTITY = new int[]{ 10, 15, 20, 30, 40, 50 };

    /// <summary>
    /// 敵の最大HP
    /// </summary>
    public static int ENEMY_MAX_HP = 1160;

    /// <summary>
    /// プレイヤーの最大HP
    /// </summary>
    public static int PLAYER_MAX_HP = 581;

	/// <summary>
	/// プレイヤーの攻撃力
	/// </summary>
	public static int PLAYER_ATTACK_VALUE = 29;

	/// <summary>
	/// 敵の攻撃力
	/// </summary>
	public static int ENEMY_ATTACK_VALUE = 29;

	/// <summary>
	/// HP回復値
	/// </summary>
	public static int PLAYER_HEAL_VAlUE = 29;

	/// <summary>
	/// 毎タップ時に増加する徳量（Phase1）
	/// </summary>
	public const int ADD_VIRTUE_DEFAULT_VALUE_FIRST = 1;

	/// <summary>
	/// 毎タップ時に増加する徳量（Phase2）
	/// </summary>
	public const int ADD_VIRTUE_DEFAULT_VALUE_SECOND = 2;

	/// <summary>
	/// 毎タップ時に増加する徳量（Phase3）
	/// </summary>
	public const int ADD_VIRTUE_DEFAULT_VALUE_THIRD = 3;

	/// <summary>
	/// 毎タップ時に増加する徳量（Phase4以降）
	/// </summary>
	public const int ADD_VIRTUE_DEFAULT_VALUE_FOURTH_OVER = 4;



	/// <summary>
	/// ボーナス時に毎タップ時に増加する徳量（Phase1）
	/// </summary>
	public const int ADD_VIRTUE_BONUS_VALUE_FIRST = 1;

	/// <summary>
	/// ボーナス時に毎タップ時に増加する徳量（Phase2）
	/// </summary>
	public const int ADD_VIRTUE_BONUS_VALUE_SECOND = 2;

	/// <summary>
	/// ボーナス時に毎タップ時に増加する徳量（Phase3）
	/// </summary>
	public const int ADD_VIRTUE_BONUS_VALUE_THIRD = 3;

	/// <summary>
	/// ボーナス時に毎タップ時に増加する徳量（Phase4以降）
	/// </summary>
	public const int ADD_VIRTUE_BONUS_VALUE_FOURTH_OVER = 4;

	/// <summary>
	/// FEVER時に毎タップ時に増加する徳量（Phase1）
	/// </summary>
	public const float ADD_VIRTUE_FEVER_VALUE_FISRT = 1.0f;

	/// <summary>
	/// FEVER時に毎タップ時に増加する徳量（Phase2）
	/// </summary>
	public const float ADD_VIRTUE_FEVER_VALUE_SECOND = 1.0f;

	/// <summary>
	/// FEVER時に毎タップ時に増加する徳量（Phase3）
	/// </summary>
	public const float ADD_VIRTUE_FEVER_VALUE_THIRD = 1.0f;

	/// <summary>
	/// FEVER時に毎タップ時に増加する徳量（Phase4以降）
	/// </summary>
	public const float ADD_VIRTUE_FEVER_VALUE_FOURTH_OVER = 3.0f;

	/// <summary>
	/// FEVERタップ回数（通常のタップがいくつ溜まったら発生するか）
	/// </summary>
	public const int DEFAULT_FEVER_VIRTUE_QUANTITY = 50;

	// 最大HP
	public const int DEFAULT_MAX_STAMINA = 581;
	// 動画視聴で放映できる「残り時間」
	public const int MOVIE_REWARD_GETABLE_MINUTE = 3;

	//---------------------
	// シェア報酬、ログイン報酬まわり
	//---------------------
	// 徳満タンのデフォルト値 ログイン報酬は仮
	public const int VIRTUE_CREATE_MAX_DEFAULT = 10;

	// 徳満タンの上限値
	public const int VIRTUE_CREATE_MAX_LIMIT = 30;

	// 1回のログイン、シェアで加算される量
	public const int VIRTUE_CREATE_ADD_VALUE = 5;

	// 徳満タンの1メモリ分の時間=10分
	public const int VIRTUE_CREATE_INTERVAL = 10;

	// プロテインを使用した場合に加算される徳（最低限の基本徳量に掛け合わせる）
	public const float USE_PROTEIN_VIRTUE_ADD_WEIGHT = 3.0f;

	public const int GET_VIRTUE_CREATE_ADD_INTERVAL = 60;
	public const int GET_VIRTUE_CREATE_ADD_INTERVAL_PROCESS_INTERVAL = 180;

	// ###### リセマラ魔法 ######
	public const int MUSCLE_RESETABLE_COUNT_MAX = 5;

	void Awake()
	{
	}


	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	// スゴ得用の仕様の数値に変更する
	public static void ChangeValueForSugotoku()
	{
		// 必要徳量（Phase1）
		REQUIRE_VIRTUE_FIRST = new int[]{ 10, 10, 20, 50, 100, 180, 6 };
		// 必要徳量（Phase2）
		REQUIRE_VIRTUE_SECOND = new int[] {  10, 10, 20, 50, 100, 180, 6  };
		REQUIRE_VIRTUE_THIRD = new int[] {  10, 10, 20, 50, 100, 180, 6  };
		REQUIRE_VIRTUE_FOURTH_OVER = new int[] {  10, 10, 20, 50, 100, 180, 6  };
	}
}
