/*
 * Keeps the game's progress in Unity PlayerPrefs as one Save/Load method pair per value, with each
 * key string taken from the nested SaveKeyConst class. Most scalar values go through PlayerPrefsX
 * encrypted setters keyed by a password constant, while arrays are stored through the plain array
 * helpers. Every gameplay setter returns early when the DebugManager reports a no-save mode, and
 * every setter flushes to disk at once. Load copies all stored values into the static UserData
 * fields, but only when the version key that Save writes is present. InitSave wipes every key
 * listed in SaveKeyConst by walking that class with reflection.
 */
using System;
using System.Text;
using UnityEngine;

//******************************************************************************
// セーブ管理クラス
//******************************************************************************
public class SaveDataManager : SingletonBehaviour<SaveDataManager>
{
    /// <summary>
    /// Password for every encrypted scalar except the protein purchase flag; a value written with
    /// it can only be read back with the same password, so changing it makes all existing encrypted
    /// saves unreadable.
    /// </summary>
    private const string EncriptPassword = "ENCRIPT_PASSWORD_PLACEHOLDER";                          // 文字暗号化キー
    /// <summary>
    /// Separate password used only by SaveIsBuyProtein and LoadIsBuyProtein, so the purchase flag
    /// is encrypted apart from the rest of the save and both sides must keep using this constant.
    /// </summary>
    private const string InAppPurchaseEncriptPassword = "IN_APP_PURCHASE_ENCRIPT_PASSWORD_PLACEHOLDER";     // アプリ内課金用文字暗号化キー

    /// <summary>
    /// Holds every PlayerPrefs key as a public string constant, and DeleteAll reads this class
    /// through reflection, so any key declared here is erased by InitSave while a key kept anywhere
    /// else is not. Renaming a key's string leaves the old stored value behind under its former
    /// name and makes the loader see nothing.
    /// </summary>
    public class SaveKeyConst
    {
        public const string SAVE_KEY_VERSION_NO = "versionNo";                          // バージョン取得NO
        public const string SAVE_KEY_BEST_SCORE = "bestScores";                         // ミッション毎のハイスコア
        public const string SAVE_KEY_COIN = "coin";                                     // 所持コイン
        public const string SAVE_KEY_TOTAL_GET_COIN = "totalGetCoin";                   // 限界突破毎のプレイヤー総獲得コイン
        public const string SAVE_KEY_GET_CHARACTER = "getCharacter";                    // 限界突破毎の所持キャラクター
        public const string SAVE_KEY_REVIEWME_DISABLE_FLG = "reviewMeDisableFlg";       // レビュー訴求機能の無効フラグ
        public const string SAVE_KEY_VIEW_OPENING = "viewOpening";                      // OpeningPage表示フラグ
        public const string SAVE_KEY_ADS_TIME = "adsTime";                              // 広告表示実行時間
        public const string SAVE_KEY_AD_MOVIE_REWARD_COUNT = "adMovieRewardCount";      // 動画広告表示回数
        public const string SAVE_KEY_GIFT_GIVE_RANK = "giftGiveRank";                   // プレゼント授与限界突破
        public const string SAVE_KEY_GIFT_GIVE_TIME = "giftGiveTime";                   // プレゼント授与日
        public const string SAVE_KEY_GIFT_ALERT_GIVE_COUNT = "giftAlertGiveCount";      // プレゼント授与案内回数
        public const string SAVE_KEY_LAST_STARTUP_TIME = "lastStartUpTime";             // 最終起動時間
        public const string SAVE_KEY_RELEASE_ACHIEVEMENT = "releaseAchievement";        // 限界突破済みの解放マイルストーン

        public const string SAVE_KEY_BGM_IS_MUTE = "bgmIsMute";                         // BGMミュート設定
        public const string SAVE_KEY_SE_IS_MUTE = "seIsMute";                           // SEミュート設定

        // 他ユーザーデータ
        public const string SAVE_KEY_NOW_VIRTUE = "nowVirtue";                          // 現在所持徳
        public const string SAVE_KEY_FIELD_VIRTUE = "fieldVirtue";                      // フィールド上の徳
        public const string SAVE_KEY_FIELD_VIRTUE_POSITIONS = "fieldVirtuePositions";   // フィールド上の徳の座標
        public const string SAVE_KEY_TOTAL_VIRTUE = "totalVirtue";                      // 総徳
        public const string SAVE_KEY_NOW_STAMINA = "nowStamina";                        // 現在スタミナ
        public const string SAVE_KEY_NOW_RANK = "nowRank";                              // 現在ランク
        public const string SAVE_KEY_NOW_STAGE = "nowStage";                            // 現在ステージ
        public const string SAVE_KEY_LAST_ACTIVE_TIME = "lastActiveTime";               // 最終稼働時間
        public const string SAVE_KEY_IS_OPENING_ALREADY_SHOWED = "isOpeningAlreadyShowed";                                  // オープニング表示済みフラグ
        public const string SAVE_KEY_IS_TRAINING_TUTORIAL_ALREADY_SHOWED = "isTrainingTutorialAlreadyShowed";              // トレーニングチュートリアル表示済みフラグ
        public const string SAVE_KEY_IS_SCULPTURE_TUTORIAL_ALREADY_SHOWED = "isSculptureTutorialAlreadyShowed";            // 彫刻チュートリアル表示済みフラグ
        public const string SAVE_KEY_IS_TRAINING_FASE = "isTrainingFase";               // 初回トレーニング判定フラグ
        public const string SAVE_KEY_WOOD_BUDDHA_QUANTITY = "woodBuddhaQuantity";       // 木製仏像所持数
        public const string SAVE_KEY_GOLD_BUDDHA_QUANTITY = "goldBuddhaQuantity";       // 黄金製仏像所持数
        public const string SAVE_KEY_LAST_ORACLE_BUDDHA_ID = "lastOracleBuddhaId";      // 直近の御告げ仏像ID
        public const string SAVE_KEY_LAST_ORACLE_TIME = "lastOracleTime";               // 直近の御告げ反映時間
        public const string SAVE_KEY_TRANSMIGRATION_COUNT_ID = "transmigrationCount";   // 輪廻群数
        public const string SAVE_KEY_IS_ENDING_SHOWED = "isEndingShowed";               // エンディング表示済みフラグ
        public const string SAVE_KEY_IS_SPECIAL_BUDDHA_GET_ROUTE_SHOWED = "isSpecialBuddhaGetRouteShowed"; // 究極の仏像獲得演出表示済みフラグ
        public const string SAVE_KEY_IS_LAST_GET_STATUE_ID = "lastGetStatueID";                 // 一年の仏像獲得演出中に強制終了した場合のバックアップ保持用
        public const string SAVE_KEY_IS_ILLEGAL_EXIT_FROM_GET_BUDDHA = "isIllegalExitFromGetBuddha";   // 一年の仏像獲得演出中に強制終了した場合の対処フラグ
        public const string SAVE_KEY_IS_EXIT_FROM_ENDING_SELECT = "isExitFromEndingSelect";     // エンディングシーン中に強制終了した場合の対処フラグ
        public const string SAVE_KEY_NOW_ENDING_ID = "nowEndingID";                             // 一年の仏像獲得表示中の仏像ID 02.隠し機能用
        public const string SAVE_KEY_LAST_EXIT_FROM_NORMAL_ENDING = "lastExitFromNormalEnding"; // 一年の仏像獲得演出のみ閲覧した場合のバックアップ保持用

        public const string SAVE_KEY_NEVER_SHOW_REVIEW_DIALOG = "neverShowReviewDialog";  // レビュー訴求ダイアログのみ閲覧したフラグ

        public const string SAVE_KEY_NEVER_SHOW_STAFF_ROLL_REVIEW_DIALOG = "neverShowStaffRollReviewDialog"; // レビュー訴求ダイアログのみ閲覧したフラグ（エンドロール用）

        public const string SAVE_KEY_LAST_PLAY_AD_MOVIE_TIME = "lastPlayAdMovieTime";     // 広告動画を見た日付
        public const string SAVE_KEY_LAST_BUDDHA_MATERIAL = "lastBuddhaMaterial";           // 直近彫刻部位
        public const string SAVE_KEY_LAST_CORRECTION_BACKGROUND_IMAGE_ID = "lastCorrectionBackgroundImageID";   // 直近のBGID

        public const string SAVE_KEY_VIRTUE_CREATE_MAX = "virtueCreateMax";     // 徳プレハブ生成数
        public const string SAVE_KEY_IS_TUTORIAL_SHOWED = "isTutorialShowed";     // チュートリアルダイアログ表示フラグ

        public const string SAVE_KEY_IS_MUSCLE_INFORMATION_SHOWED = "isMuscleInformationShowed";     // 筋肉説明表示フラグ

        public const string SAVE_KEY_IS_BLACK_MUSCLE_INFORMATION_SHOWED = "isBlackMuscleInformationShowed";     // 筋肉説明表示フラグ

        public const string SAVE_KEY_LAST_SHARE_REWARD_GET_TIME = "lastShareRewardGetTime";     // 直近シェア報酬獲得時間
        public const string SAVE_KEY_IS_MOVIE_REWARD_GOT = "isMovieRewardGot";      // 動画広告報酬獲得フラグ

        public const string SAVE_KEY_IS_BUDDHA_NAME_VISIBLE = "isBuddhaNameVisible";        // 「仏像の名前を表示する」チェックボックスのチェック状態

        public const string SAVE_KEY_VIRTUE_CURE_START_TIME = "virtueCureStartTime";        // 聖水回復開始時間
        public const string SAVE_KEY_VIRTUE_DELAY_TIME = "virtueDelayTime";        // 聖水回復遅延時間

        public const string SAVE_KEY_IS_STORY_SHOWED = "isStoryShowed";        // ストーリー閲覧フラグ
        public const string SAVE_KEY_IS_BUDDHA_STORY_SHOWED = "isBuddhaStoryShowed";        // コンプリートストーリー閲覧フラグ
        public const string SAVE_KEY_IS_ENDING_STORY_SHOWED = "isEndingStoryShowed";        // エンディングストーリー閲覧フラグ
        public const string SAVE_KEY_IS_OTHER_STORY_SHOWED = "isOtherStoryShowed";        // その他ストーリー閲覧フラグ

        public const string SAVE_KEY_IS_BUY_PROTEIN = "isBuyProtein";       // プロテイン購入フラグ

        public const string SAVE_KEY_NOW_ENEMY_HP = "nowEnemyHP";       // 現在敵のHP

        public const string SAVE_KEY_NOW_BATTLING_ENEMY_MUSCLE_ID = "nowBattlingEnemyMuscleID";       // 現在戦っている敵の筋肉ID
        public const string SAVE_KEY_NOW_BATTLING_MUSCLE_POSITION_ID = "nowBattlingMusclePositionID";       // 現在戦っている敵の筋肉部位ID

        public const string SAVE_KEY_MUSCLE_PARTS_ID = "musclePartsID";       // 筋肉部位ID確認用プロパティ

        public const string SAVE_KEY_BLACK_MUSCLE_PARTS_ID = "blackMusclePartsID";       // 筋肉部位ID確認用プロパティ

        public const string SAVE_KEY_IS_SUNTANNED_PROGRESS = "isSuntannedProgress";       // 今筋肉を壊しているか確認用プロパティ
        public const string SAVE_KEY_IS_GET_HEAD_ROUTE = "isGetHeadRoute";    // 取得演出表示フラグ

        public const string SAVE_KEY_IS_FACE_ADDED = "isFaceAdded";    // 顔情報が追加されているか

        public const string SAVE_KEY_NOW_FACE = "nowFace";    // 一番新しい顔

        public const string SAVE_KEY_RESETABLE_COUNT = "resetableCount";    // リセットハートの所持数

        public const string SAVE_KEY_LAST_BUDDHA_TOUCH_TIME = "lastBuddhaTouchTime"; // 画面タッチによる起動で最後にこのページを動かした時間

        public const string SAVE_KEY_INACTIVE_TIME_BONUS = "inactiveTimeBonus"; // 放置していた時に獲得する徳の量
    }

    // セーブデータがあるかどうか
    public bool HasSaveData()
    {
        // Save data counts as present only when the version key exists, and only Save writes that
        // key, so values stored by the individual setters alone do not make this return true.
        return PlayerPrefs.HasKey(SaveKeyConst.SAVE_KEY_VERSION_NO);
    }
    
    // バージョンNoが異なるかどうか
    public bool DifferentVersionNo(string clientVersionNo)
    {
        // The stored version is decrypted with a default of string.Empty, so when no version has
        // been saved any non-empty client version compares as different and the method returns
        // true.
        return (clientVersionNo != PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_VERSION_NO, EncriptPassword, string.Empty));
    }
    
    // 初期化
    public void InitSave()
    {
        // The version key is deleted before the wipe, so HasSaveData already reports false before
        // DeleteAll runs.
        Debug.Log("--- init save. ---");
        
        // バージョンNo初期化
        PlayerPrefs.DeleteKey(SaveKeyConst.SAVE_KEY_VERSION_NO);
        
        // セーブデータ消去
        DeleteAll();
    }

    // 現在所持徳の保存
    public void SaveNowVirtue(float val)
    {
        // Every gameplay setter starts with this guard, so in the debug no-save mode the call does
        // nothing and the previously stored value stays in place.
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Only negatives are changed: a value of -3.5 is stored as 0, and any positive float
        // passes through unchanged.
        val = Mathf.Clamp(val, 0, float.MaxValue);
        // Written through the encrypted float setter, so it must be read back with GetEncriptFloat
        // and the same password, as LoadNowVirtue does.
        PlayerPrefsX.SetEncriptFloat(SaveKeyConst.SAVE_KEY_NOW_VIRTUE, val, EncriptPassword);
        // PlayerPrefs.Save writes all changed preferences to disk right away, so the value
        // survives if the app is killed before it quits normally; every setter in the class
        // repeats this flush.
        PlayerPrefs.Save();
    }

    // 現在所持徳の読込
    public float LoadNowVirtue()
    {
        // Returns the decrypted float stored by SaveNowVirtue; no default is passed, so the result
        // for a missing key is whatever PlayerPrefsX gives back in that case.
        return PlayerPrefsX.GetEncriptFloat(SaveKeyConst.SAVE_KEY_NOW_VIRTUE, EncriptPassword);
    }

    // 現在フィールド上の徳の個数の保存
    public void SaveFieldVirtue(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        val = Mathf.Clamp(val, int.MinValue, int.MaxValue);
        // Stored as an encrypted int and read back by LoadFieldVirtue with the same key and
        // password; Load puts it into UserData.NowVirtueQuantityOnField.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_FIELD_VIRTUE, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 現在フィールド上の徳の個数の読込
    public int LoadFieldVirtue()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_FIELD_VIRTUE, EncriptPassword);
    }

    // 獲得総徳の保存
    public void SaveTotalVirtue(float val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        val = Mathf.Clamp(val, int.MinValue, int.MaxValue);
        PlayerPrefsX.SetEncriptFloat(SaveKeyConst.SAVE_KEY_TOTAL_VIRTUE, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 獲得総徳の読込
    public float LoadTotalVirtue()
    {
        return PlayerPrefsX.GetEncriptFloat(SaveKeyConst.SAVE_KEY_TOTAL_VIRTUE, EncriptPassword);
    }

    // フィールド上の徳の座標位置の保存
    public void SaveFieldVirtuePositions(Vector2[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The positions are written with the plain array helper and no password, unlike the scalar
        // values around them.
        PlayerPrefsX.SetVector2Array(SaveKeyConst.SAVE_KEY_FIELD_VIRTUE_POSITIONS, valArray);
        PlayerPrefs.Save();
    }

    // フィールド上の徳の座標位置の読込
    public Vector2[] LoadFieldVirtuePositions()
    {
        // Load walks this array and copies at most the saved virtueCreateMax entries into
        // UserData.NowVirtuePositionsOnField.
        return PlayerPrefsX.GetVector2Array(SaveKeyConst.SAVE_KEY_FIELD_VIRTUE_POSITIONS);
    }

    // 現在ランクの保存
    public void SaveNowRank(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Negative ranks are raised to 0, so a call with -1 stores 0; the same lower bound applies
        // to stage, stamina, enemy HP, face and the other counters clamped at 0.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_RANK, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 現在ランクの読込
    public int LoadNowRank()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_RANK, EncriptPassword);
    }

    // ステージランクの保存
    public void SaveNowStage(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Same clamp as the rank: a stage of -2 is saved as 0.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_STAGE, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // ステージランクの読込
    public int LoadNowStage()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_STAGE, EncriptPassword);
    }

    // 最終稼働時間の保存
    public void SaveLastActiveTime(string val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The time is stored as an encrypted string; Load parses it with DateTime.Parse, so the
        // string must be in a form that parse accepts or loading will throw.
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_ACTIVE_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 最終稼働時間の読込
    public string LoadLastActiveTime()
    {
        return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_ACTIVE_TIME, EncriptPassword);
    }

    // オープニング表示済みフラグの保存
    public void SaveIsOpeningAlreadyShowed(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Flags are stored as ints through BoolToInt, true as 1 and false as 0, and read back
        // through IntToBool.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_OPENING_ALREADY_SHOWED, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // オープニング表示済みフラグの読込
    public bool LoadIsOpeningAlreadyShowed()
    {
        // IntToBool treats only 1 as true, so any other stored int, including one that fails to
        // decrypt to 1, reads as false.
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_OPENING_ALREADY_SHOWED, EncriptPassword));
    }

    // トレーニングチュートリアル表示済みフラグの保存
    public void SaveIsTrainingTutorialAlreadyShowed(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_TRAINING_TUTORIAL_ALREADY_SHOWED, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // トレーニングチュートリアル表示済みフラグの読込
    public bool LoadIsTrainingTutorialAlreadyShowed()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_TRAINING_TUTORIAL_ALREADY_SHOWED, EncriptPassword));
    }

    // 彫刻チュートリアル表示済みフラグの保存
    public void SaveIsSculptureTutorialAlreadyShowed(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_SCULPTURE_TUTORIAL_ALREADY_SHOWED, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 彫刻チュートリアル表示済みフラグの読込
    public bool LoadIsSculptureTutorialAlreadyShowed()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_SCULPTURE_TUTORIAL_ALREADY_SHOWED, EncriptPassword));
    }

    // 初回トレーニング判定フラグの保存
    public void SaveIsTrainingFase(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_TRAINING_FASE, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 初回トレーニング判定フラグの読込
    public bool LoadIsTrainingFase()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_TRAINING_FASE, EncriptPassword));
    }

    // 現在スタミナの保存
    public void SaveNowStamina(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stamina below 0 is saved as 0, so callers cannot persist a negative stamina.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_STAMINA, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 現在スタミナの読込
    public int LoadNowStamina()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_STAMINA, EncriptPassword);
    }

    // 木製仏像所持数の保存
    public void SaveWoodBuddhaQuantity(int[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The per-statue counts are stored with the plain int array helper, without a password,
        // and Load assigns the result straight to UserData.WoodBuddhaQuantity.
        PlayerPrefsX.SetIntArray(SaveKeyConst.SAVE_KEY_WOOD_BUDDHA_QUANTITY, valArray);
        PlayerPrefs.Save();
    }

    // 木製仏像所持数の読込
    public int[] LoadWoodBuddhaQuantity()
    {
        return PlayerPrefsX.GetIntArray(SaveKeyConst.SAVE_KEY_WOOD_BUDDHA_QUANTITY);
    }

    // 黄金製仏像所持数の保存
    public void SaveGoldBuddhaQuantity(int[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored the same way as the wooden counts but under its own key, so the two arrays are
        // independent and may differ in length.
        PlayerPrefsX.SetIntArray(SaveKeyConst.SAVE_KEY_GOLD_BUDDHA_QUANTITY, valArray);
        PlayerPrefs.Save();
    }

    // 黄金製仏像所持数の読込
    public int[] LoadGoldBuddhaQuantity()
    {
        return PlayerPrefsX.GetIntArray(SaveKeyConst.SAVE_KEY_GOLD_BUDDHA_QUANTITY);
    }

    // 御告げによる直近の仏像IDの保存
    public void SaveLastOracleBuddhaId(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        val = Mathf.Clamp(val, int.MinValue, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_LAST_ORACLE_BUDDHA_ID, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 御告げによる直近の仏像IDの読込
    public int LoadLastOracleBuddhaId()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_LAST_ORACLE_BUDDHA_ID, EncriptPassword);
    }

    // 直近の御告げ反映時間の保存の保存
    public void SavelastOracleTime(string val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored as a string for DateTime.Parse in Load; an empty string is skipped there and
        // leaves UserData.LastOracleTime unchanged.
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_ORACLE_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 直近の御告げ反映時間の保存の読込
    public string LoadLastOracleTime()
    {
        return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_ORACLE_TIME, EncriptPassword);
    }

    // 輪廻群数の保存
    public void SaveTransmigrationCount(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The loop counter is clamped at 0, so it cannot be saved as negative.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TRANSMIGRATION_COUNT_ID, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 輪廻群数の読込
    public int LoadTransmigrationCount()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TRANSMIGRATION_COUNT_ID, EncriptPassword);
    }

    // エンディング表示済みフラグの保存
    public void SaveIsEndingShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Bool arrays are stored with the plain SetBoolArray helper, not the encrypted int path
        // used for single flags.
        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_ENDING_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // エンディング表示済みフラグの読込
    public bool[] LoadIsEndingShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_ENDING_SHOWED);
    }

    // 究極の仏像獲得演出表示済みフラグの保存
    public void SaveIsSpecialBuddhaGetRouteShowed(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Single flag stored as encrypted 1 or 0; Load copies it into
        // UserData.isSpecialBuddhaGetRouteShowed.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_SPECIAL_BUDDHA_GET_ROUTE_SHOWED, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 究極の仏像獲得演出表示済みフラグの読込
    public bool LoadIsSpecialBuddhaGetRouteShowed()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_SPECIAL_BUDDHA_GET_ROUTE_SHOWED, EncriptPassword));
    }

    // 一年の仏像獲得演出中に直近の仏像IDの保存
    public void SaveLastGetStatueID(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The lower bound here is -1 rather than 0, so -1 can be stored as a marker value: an
        // input of -7 is saved as -1, and 0 or higher is kept as is.
        val = Mathf.Clamp(val, -1, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_LAST_GET_STATUE_ID, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 一年の仏像獲得演出中に直近の仏像IDの読込
    public int LoadLastGetStatueID()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_LAST_GET_STATUE_ID, EncriptPassword);
    }

    // 一年の仏像獲得演出中に強制遷移していた際のフラグの保存
    public void SaveIsIllegalExitFromGetBuddha(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored and flushed immediately, so the flag is already on disk if the app is terminated
        // during the scene that sets it, and Load restores it on the next start.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_ILLEGAL_EXIT_FROM_GET_BUDDHA, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 一年の仏像獲得演出中に強制遷移していた際のフラグの読込
    public bool LoadIsIllegalExitFromGetBuddha()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_ILLEGAL_EXIT_FROM_GET_BUDDHA, EncriptPassword));
    }

    // エンディングシーン中に強制遷移していた際のフラグの保存
    public void SaveIsExitFromEndingSelect(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_EXIT_FROM_ENDING_SELECT, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // エンディングシーン中に強制遷移していた際のフラグの読込
    public bool LoadIsExitFromEndingSelect()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_EXIT_FROM_ENDING_SELECT, EncriptPassword));
    }


    // 一年の仏像獲得演出中に直近の仏像IDの保存
    public void SaveNowEndingID(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Uses the same -1 lower bound as SaveLastGetStatueID: an input of -3 becomes -1.
        val = Mathf.Clamp(val, -1, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_ENDING_ID, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 一年の仏像獲得演出中に直近の仏像IDの読込
    public int LoadNowEndingID()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_ENDING_ID, EncriptPassword);
    }

    // 一年の仏像獲得演出表示済みのみで強制遷移した際の保持IDの保存
    public void SaveLastExitFromNormalEnding(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Clamped at -1 like the other ID backups, so anything below -1 collapses to -1.
        val = Mathf.Clamp(val, -1, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_LAST_EXIT_FROM_NORMAL_ENDING, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 一年の仏像獲得演出表示済みのみで強制遷移した際の保持IDの読込
    public int LoadLastExitFromNormalEnding()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_LAST_EXIT_FROM_NORMAL_ENDING, EncriptPassword);
    }

    // 一回もレビュー訴求ダイアログを閲覧してないフラグの保存
    public void SaveNeverShowReviewDialog(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NEVER_SHOW_REVIEW_DIALOG, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 一回もレビュー訴求ダイアログを閲覧してないフラグの読込
    public bool LoadNeverShowReviewDialog()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NEVER_SHOW_REVIEW_DIALOG, EncriptPassword));
    }

    // 一回もレビュー訴求ダイアログを閲覧してないフラグの保存
    public void SaveNeverShowStaffRollReviewDialog(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NEVER_SHOW_STAFF_ROLL_REVIEW_DIALOG, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 一回もレビュー訴求ダイアログを閲覧してないフラグの読込
    public bool LoadNeverShowStaffRollReviewDialog()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NEVER_SHOW_STAFF_ROLL_REVIEW_DIALOG, EncriptPassword));
    }

    // 直近の広告動画閲覧日付時間の保存
    public void SaveLastPlayAdMovieTime(string val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored as text for DateTime.Parse in Load, where an empty string leaves
        // UserData.lastPlayAdMovieTime untouched.
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_PLAY_AD_MOVIE_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 直近の広告動画閲覧日付時間の保存の読込
    public string LoadLastPlayAdMovieTime()
    {
        return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_PLAY_AD_MOVIE_TIME, EncriptPassword);
    }

    // 直近彫刻部位情報の保存
    public void SaveLastBuddhaMaterial(int[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored with the plain int array helper; Load assigns the returned array directly to
        // UserData.lastBuddhaMaterial without a null check.
        PlayerPrefsX.SetIntArray(SaveKeyConst.SAVE_KEY_LAST_BUDDHA_MATERIAL, valArray);
        PlayerPrefs.Save();
    }

    // 直近彫刻部位情報IDの読込
    public int[] LoadLastBuddhaMaterial()
    {
        return PlayerPrefsX.GetIntArray(SaveKeyConst.SAVE_KEY_LAST_BUDDHA_MATERIAL);
    }

    // 最終御告げ取得時の背景画像IDの保存
    public void SaveLastCorrectionBackgroundImageID(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The background ID allows -1 as its lowest value; for example -4 is saved as -1.
        val = Mathf.Clamp(val, -1, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_LAST_CORRECTION_BACKGROUND_IMAGE_ID, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 最終御告げ取得時の背景画像IDの読込
    public int LoadLastCorrectionBackgroundImageID()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_LAST_CORRECTION_BACKGROUND_IMAGE_ID, EncriptPassword);
    }

    // 徳プレハブ生成数の保存
    public void SaveVirtueCreateMax(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The count is clamped at -1 and written encrypted; Load restores it into
        // UserData.virtueCreateMax, and it is also the cap on how many field positions Load copies.
        val = Mathf.Clamp(val, -1, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_VIRTUE_CREATE_MAX, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 徳プレハブ生成数の読込
    public int LoadVirtueCreateMax()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_VIRTUE_CREATE_MAX, EncriptPassword);
    }

    // チュートリアル表示フラグの保存
    public void SaveIsTutorialShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Tutorial flags are kept as one bool array under a single key, so the whole array is
        // rewritten on every save.
        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_TUTORIAL_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // チュートリアル表示フラグの読込
    public bool[] LoadIsTutorialShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_TUTORIAL_SHOWED);
    }

    // 筋肉説明表示フラグの保存
    public void SaveIsMuscleInformationShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_MUSCLE_INFORMATION_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // 筋肉説明表示フラグの読込
    public bool[] LoadIsMuscleInformationShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_MUSCLE_INFORMATION_SHOWED);
    }

    // 筋肉説明表示フラグの保存
    public void SaveIsBlackMuscleInformationShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_BLACK_MUSCLE_INFORMATION_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // 筋肉説明表示フラグの読込
    public bool[] LoadIsBlackMuscleInformationShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_BLACK_MUSCLE_INFORMATION_SHOWED);
    }

    // 直近シェア報酬獲得時間の保存
    public void SaveLastShareRewardGetTime(string val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored as a string and parsed with DateTime.Parse in Load when it is not empty.
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_SHARE_REWARD_GET_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 直近シェア報酬獲得時間の読込
    public string LoadLastShareRewardGetTime()
    {
        return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_SHARE_REWARD_GET_TIME, EncriptPassword);
    }

    // 動画広告報酬獲得フラグの保存
    public void SaveIsMovieRewardGot(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The reward flags are saved as a whole bool array; Load copies the returned array without
        // a null check.
        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_MOVIE_REWARD_GOT, valArray);
        PlayerPrefs.Save();
    }

    // 動画広告報酬獲得フラグの読込
    public bool[] LoadIsMovieRewardGot()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_MOVIE_REWARD_GOT);
    }

    // 「仏像の名前を表示する」チェックボックスの表示フラグの保存
    public void SaveIsBuddhaNameVisible(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_BUDDHA_NAME_VISIBLE, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 「仏像の名前を表示する」チェックボックスの表示フラグの読込
    public bool LoadIsBuddhaNameVisible()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_BUDDHA_NAME_VISIBLE, EncriptPassword));
    }

    // 聖水回復開始時間の保存
    public void SaveVirtueCureStartTime(string val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Written as a string; Load only parses it into UserData.virtueCureStartTime when the
        // stored text is non-empty.
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_VIRTUE_CURE_START_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 聖水回復開始時間の読込
    public string LoadVirtueCureStartTime()
    {
        return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_VIRTUE_CURE_START_TIME, EncriptPassword);
    }

    // 聖水回復遅延時間の保存
    public void SaveVirtueDelayTime(string val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Although it is a delay, it is stored as a date-time string and Load turns it into a
        // DateTime with DateTime.Parse.
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_VIRTUE_DELAY_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 聖水回復遅延時間の読込
    public string LoadVirtueDelayTime()
    {
        return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_VIRTUE_DELAY_TIME, EncriptPassword);
    }

    // ストーリー閲覧フラグの保存
    public void SaveIsStoryShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Load only replaces UserData.isStoryShowed when this key gives back a non-null array, so
        // the default story flags survive when nothing was saved.
        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_STORY_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // ストーリー閲覧フラグの読込
    public bool[] LoadIsStoryShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_STORY_SHOWED);
    }

    // コンプリートストーリー閲覧フラグの保存
    public void SaveIsBuddhaStoryShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_BUDDHA_STORY_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // コンプリートストーリー閲覧フラグの読込
    public bool[] LoadIsBuddhaStoryShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_BUDDHA_STORY_SHOWED);
    }

    // エンディングストーリー閲覧フラグの保存
    public void SaveIsEndingStoryShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_ENDING_STORY_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // エンディングストーリー閲覧フラグの読込
    public bool[] LoadIsEndingStoryShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_ENDING_STORY_SHOWED);
    }

    // その他ストーリー閲覧フラグの保存
    public void SaveIsOtherStoryShowed(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_OTHER_STORY_SHOWED, valArray);
        PlayerPrefs.Save();
    }

    // その他ストーリー閲覧フラグの読込
    public bool[] LoadIsOtherStoryShowed()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_OTHER_STORY_SHOWED);
    }

    // プロテイン購入フラグの保存
    public void SaveIsBuyProtein(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Uses InAppPurchaseEncriptPassword rather than EncriptPassword, so this flag must always
        // be read with LoadIsBuyProtein; reading it with the general password would not give back
        // 1.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_BUY_PROTEIN, BoolToInt(val), InAppPurchaseEncriptPassword);
        PlayerPrefs.Save();
    }

    // プロテイン購入フラグの読込
    public bool LoadIsBuyProtein()
    {
        // Decrypted with the purchase password and turned into a bool, where only a stored 1
        // counts as bought.
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_BUY_PROTEIN, InAppPurchaseEncriptPassword));
    }

    // 現在敵のHPの保存
    public void SaveNowEnemyHP(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Enemy HP is clamped at 0, so an overkill value such as -50 is saved as 0.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_ENEMY_HP, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 現在敵のHPの読込
    public int LoadNowEnemyHP()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_ENEMY_HP, EncriptPassword);
    }

    // 現在戦っている敵の筋肉IDの保存
    public void SaveNowBattlingEnemyMuscleID(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The muscle ID is clamped at 0, so negative IDs are never stored.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_BATTLING_ENEMY_MUSCLE_ID, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 現在戦っている敵の筋肉IDの読込
    public int LoadNowBattlingEnemyMuscleID()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_BATTLING_ENEMY_MUSCLE_ID, EncriptPassword);
    }

    // 現在戦っている敵の筋肉部位IDの保存
    public void SaveNowBattlingMusclePositionID(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_BATTLING_MUSCLE_POSITION_ID, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 現在戦っている敵の筋肉部位IDの読込
    public int LoadNowBattlingMusclePositionID()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_BATTLING_MUSCLE_POSITION_ID, EncriptPassword);
    }

    // 筋肉部位IDの保存
    public void SaveMusclePartsID(int[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored as a plain int array; Load never reads this key, so the array is only read
        // through LoadMusclePartsID.
        PlayerPrefsX.SetIntArray(SaveKeyConst.SAVE_KEY_MUSCLE_PARTS_ID, valArray);
        PlayerPrefs.Save();
    }

    // 筋肉部位IDの読込
    public int[] LoadMusclePartsID()
    {
        return PlayerPrefsX.GetIntArray(SaveKeyConst.SAVE_KEY_MUSCLE_PARTS_ID);
    }

    // 黒い筋肉部位IDの保存
    public void SaveBlackMusclePartsID(int[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetIntArray(SaveKeyConst.SAVE_KEY_BLACK_MUSCLE_PARTS_ID, valArray);
        PlayerPrefs.Save();
    }

    // 黒い筋肉部位IDの読込
    public int[] LoadBlackMusclePartsID()
    {
        return PlayerPrefsX.GetIntArray(SaveKeyConst.SAVE_KEY_BLACK_MUSCLE_PARTS_ID);
    }

    // 画面タッチによる起動で最後にこのページを動かした時間の保存
    public void SaveLastBuddhaTouchTime(string val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Stored as a date-time string; Load parses it into UserData.LastBuddhaTouchTime only when
        // the text is non-empty.
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_BUDDHA_TOUCH_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 画面タッチによる起動で最後にこのページを動かした時間の読込
    public string LoadLastBuddhaTouchTime()
    {
        return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_BUDDHA_TOUCH_TIME, EncriptPassword);
    }

    // 今筋肉を破壊しているか確認用フラグの保存
    public void SaveIsSuntannedProgress(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // One encrypted flag; Load copies it into UserData.isSuntannedProgress so the state can be
        // resumed after a restart.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_SUNTANNED_PROGRESS, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 今筋肉を破壊しているか確認用フラグの読込
    public bool LoadIsSuntannedProgress()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_SUNTANNED_PROGRESS, EncriptPassword));
    }

    // 取得演出表示フラグの保存
    public void SaveIsGetHeadRoute(bool val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_GET_HEAD_ROUTE, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // 取得演出表示フラグの読込
    public bool LoadIsGetHeadRoute()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_GET_HEAD_ROUTE, EncriptPassword));
    }

    // 顔情報追加フラグの保存
    public void SaveIsFaceAdded(bool[] valArray)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // Load assigns this array to UserData.faceData.isAdded rather than to a top-level UserData
        // field.
        PlayerPrefsX.SetBoolArray(SaveKeyConst.SAVE_KEY_IS_FACE_ADDED, valArray);
        PlayerPrefs.Save();
    }

    // 顔情報追加フラグの読込
    public bool[] LoadIsFaceAdded()
    {
        return PlayerPrefsX.GetBoolArray(SaveKeyConst.SAVE_KEY_IS_FACE_ADDED);
    }

    // 一番新しい顔の保存
    public void SaveNowFace(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The face index is clamped at 0 and Load casts the stored int back to
        // FaceData.FacePattern, so the int must match that enum's values.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_FACE, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 一番新しい顔の読込
    public int LoadNowFace()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NOW_FACE, EncriptPassword);
    }

    // リセットハート所持数の保存
    public void SaveResetableCount(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The count is clamped at 0, so spending more hearts than owned stores 0 rather than a
        // negative count.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_RESETABLE_COUNT, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // リセットハート所持数の読込
    public int LoadResetableCount()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_RESETABLE_COUNT, EncriptPassword);
    }

    // 放置していた時に獲得する徳の量の保存
    public void SaveInactiveTimeBonus(int val)
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsNotSaveMode()) { return; }

        // The idle bonus is clamped at 0 before it is encrypted and stored.
        val = Mathf.Clamp(val, 0, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_INACTIVE_TIME_BONUS, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 放置していた時に獲得する徳の量の読込
    public int LoadInactiveTimeBonus()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_INACTIVE_TIME_BONUS, EncriptPassword);
    }

    // レビュー訴求機能の無効フラグの保存
    public void SaveReviewMeDisableFlg(bool val)
    {
        // This setter and every one below it have no no-save-mode guard, so review, ad, gift,
        // launch-time and sound settings are written even in the debug no-save mode.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_REVIEWME_DISABLE_FLG, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // レビュー訴求機能の無効フラグの読込
    public bool LoadReviewMeDisableFlg()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_REVIEWME_DISABLE_FLG, EncriptPassword));
    }
    
    // OpeningPage表示フラグ(バージョンアップ後の初回起動時のみ表示されるページ)の保存
    public void SaveViewOpening(bool val)
    {
        // Written encrypted and flushed; LoadViewOpening reads the same key with the same
        // password.
        PlayerPrefsX.SetEncriptInt(
            SaveKeyConst.SAVE_KEY_VIEW_OPENING, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }
    
    // OpeningPage表示フラグ(バージョンアップ後の初回起動時のみ表示されるページ)を読込
    public bool LoadViewOpening()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(
            SaveKeyConst.SAVE_KEY_VIEW_OPENING, EncriptPassword));
    }

    // 広告表示実行時間
   	 public void SaveAdsTime(string val)
	{
	    // Stored as an encrypted string; parsing the time is left to the caller of LoadAdsTime.
	    PlayerPrefsX.SetEncriptString(
		SaveKeyConst.SAVE_KEY_ADS_TIME, val, EncriptPassword);
	    PlayerPrefs.Save();
	}
	
	// 広告表示実行時間
	public string LoadAdsTime()
	{
	    return PlayerPrefsX.GetEncriptString(
		SaveKeyConst.SAVE_KEY_ADS_TIME, EncriptPassword);
	}

    // 動画広告表示回数
    public void SaveAdMovieRewardCount(int val)
    {
        val = Mathf.Clamp(val, int.MinValue, int.MaxValue);
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_AD_MOVIE_REWARD_COUNT, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 動画広告表示回数
    public int LoadAdMovieRewardCount()
    {
        return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_AD_MOVIE_REWARD_COUNT, EncriptPassword);
    }

    // プレゼント授与限界突破
    public void SaveGiftGiveRank(int val)
    {
        // Stored as given, with no clamp, so negative values are kept.
        PlayerPrefsX.SetEncriptInt(
            SaveKeyConst.SAVE_KEY_GIFT_GIVE_RANK, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // プレゼント授与限界突破
    public int LoadGiftGiveRank()
    {
        return PlayerPrefsX.GetEncriptInt(
            SaveKeyConst.SAVE_KEY_GIFT_GIVE_RANK, EncriptPassword);
    }

    // プレゼント授与日
    public void SaveGiftGiveTime(string val)
    {
        // Saved as an encrypted string and handed back unparsed by LoadGiftGiveTime.
        PlayerPrefsX.SetEncriptString(
            SaveKeyConst.SAVE_KEY_GIFT_GIVE_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // プレゼント授与日
    public string LoadGiftGiveTime()
    {
        return PlayerPrefsX.GetEncriptString(
            SaveKeyConst.SAVE_KEY_GIFT_GIVE_TIME, EncriptPassword);
    }

    // プレゼント授与案内回数
    public void SaveGiftAlertGiveCount(int val)
    {
        // No clamp is applied, so the count is stored exactly as passed.
        PlayerPrefsX.SetEncriptInt(
            SaveKeyConst.SAVE_KEY_GIFT_ALERT_GIVE_COUNT, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // プレゼント授与案内回数
    public int LoadGiftAlertGiveCount()
    {
        return PlayerPrefsX.GetEncriptInt(
            SaveKeyConst.SAVE_KEY_GIFT_ALERT_GIVE_COUNT, EncriptPassword);
    }

    // 最終起動時間
    public void SaveLastStartUpTime(string val)
    {
        // Encrypted string, returned as text by LoadLastStartUpTime; Load does not restore it into
        // UserData.
        PlayerPrefsX.SetEncriptString(
            SaveKeyConst.SAVE_KEY_LAST_STARTUP_TIME, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 最終起動時間
    public string LoadLastStartUpTime()
    {
        return PlayerPrefsX.GetEncriptString(
            SaveKeyConst.SAVE_KEY_LAST_STARTUP_TIME, EncriptPassword);
    }

    // 限界突破済みの解放マイルストーン
    public void SaveReleaseAchievement(string val)
    {
        // The milestone data is kept as one encrypted string under a single key and can be removed
        // with DeleteReleaseAchievement.
        PlayerPrefsX.SetEncriptString(
            SaveKeyConst.SAVE_KEY_RELEASE_ACHIEVEMENT, val, EncriptPassword);
        PlayerPrefs.Save();
    }

    // 限界突破済みの解放マイルストーン
    public string LoadReleaseAchievement()
    {
        return PlayerPrefsX.GetEncriptString(
            SaveKeyConst.SAVE_KEY_RELEASE_ACHIEVEMENT, EncriptPassword);
    }

    // 限界突破済みの解放マイルストーン
    public void DeleteReleaseAchievement()
    {
        // Deletes only this one key and flushes, leaving every other save value in place.
        PlayerPrefs.DeleteKey(SaveKeyConst.SAVE_KEY_RELEASE_ACHIEVEMENT);
        PlayerPrefs.Save();
    }

    // BGMミュート設定
    public void SaveBgmIsMute(bool val)
    {
        // Sound settings use the same 1 or 0 encrypted int form as the gameplay flags, but are not
        // restored by Load and must be read through LoadBgmIsMute.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_BGM_IS_MUTE, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // BGMミュート設定
    public bool LoadBgmIsMute()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_BGM_IS_MUTE, EncriptPassword));
    }

    // SEミュート設定
    public void SaveSeIsMute(bool val)
    {
        // Stored like the BGM setting under its own key, so the two mute options are independent.
        PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_SE_IS_MUTE, BoolToInt(val), EncriptPassword);
        PlayerPrefs.Save();
    }

    // SEミュート設定
    public bool LoadSeIsMute()
    {
        return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_SE_IS_MUTE, EncriptPassword));
    }

    // セーブ
    public void Save()
    {
        // Only the version number is written here, and that key is what HasSaveData checks, so
        // calling Save is what makes later Load calls restore data; all other values are saved at
        // once by their own setters.
        Debug.Log("--- save start. ---");
        
        // セーブログ用文字列
        StringBuilder sb = new StringBuilder();

        // バージョンNo
        PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_VERSION_NO, SingletonBehaviour<CommonDataStorage>.Instance.verNo, EncriptPassword);
        // Adds the pair to the log builder, giving "versionNo=[value]" for the console output
        // below.
        AppendSaveLog(sb, SaveKeyConst.SAVE_KEY_VERSION_NO, SingletonBehaviour<CommonDataStorage>.Instance.verNo);
        
		// 保存処理終了
		PlayerPrefs.Save();
        
        // セーブログ
        Debug.Log(sb.ToString());
        Debug.Log("--- save end. ---");
    }

    // ロード
    public void Load()
    {
        // Copies each stored value into the matching static UserData field in turn; it must run
        // after the values were saved and after Save has written the version key.
        Debug.Log("--- load start. ---");

        // セーブデータがない場合抜ける
        if (!HasSaveData())
        {
            // Without the version key nothing is loaded and every UserData field keeps whatever
            // value it already held.
            Debug.LogWarning("no save data.");
            return;
        }

        // 現在所持徳
        UserData.NowVirtueQuantity = SingletonBehaviour<SaveDataManager>.Instance.LoadNowVirtue();

        // 総徳
        UserData.TotalVirtueQuantity = SingletonBehaviour<SaveDataManager>.Instance.LoadTotalVirtue();

        // 現在ランク
        UserData.NowRank = SingletonBehaviour<SaveDataManager>.Instance.LoadNowRank();

        // 現在ステージ
        UserData.NowStage = SingletonBehaviour<SaveDataManager>.Instance.LoadNowStage();

        // フィールド上の徳の個数
        UserData.NowVirtueQuantityOnField = SingletonBehaviour<SaveDataManager>.Instance.LoadFieldVirtue();

        // 直近の占いID
        UserData.LastTarotId = SingletonBehaviour<SaveDataManager>.Instance.LoadLastOracleBuddhaId();

        // 輪廻群数
        UserData.TransmigrationCount = SingletonBehaviour<SaveDataManager>.Instance.LoadTransmigrationCount();

        // フィールド上の徳の座標位置
        int count = 0;
        // The saved virtueCreateMax caps the copy (UserData's is restored later); read it once.
        int savedVirtueCreateMax = SingletonBehaviour<SaveDataManager>.Instance.LoadVirtueCreateMax();
        // The loop copies each stored position as a new Vector2 into the preallocated
        // UserData.NowVirtuePositionsOnField array.
        foreach (var pos in SingletonBehaviour<SaveDataManager>.Instance.LoadFieldVirtuePositions())
        {
            // Stops once count reaches the saved virtueCreateMax, so with a cap of 3 and five saved
            // positions only the first three are copied.
            if (count >= savedVirtueCreateMax) { break; }
            // count is increased after the assignment, so positions fill slots 0, 1, 2 in stored
            // order.
            UserData.NowVirtuePositionsOnField[count++] = new Vector2(pos.x, pos.y);
        }
        
        // 最終稼働時間
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadLastActiveTime().Length > 0)
        {
            // Only a non-empty string reaches DateTime.Parse; the parse follows the current
            // culture's date rules and throws on text it cannot read.
            UserData.LastActiveTime =
                DateTime.Parse(SingletonBehaviour<SaveDataManager>.Instance.LoadLastActiveTime());
        }
        // The log runs even when no time was stored, and then shows the value
        // UserData.LastActiveTime already held.
        Debug.Log("LastActiveTime:" + TimeManager.ConvertJPNTime(UserData.LastActiveTime).ToString());

        // オープニング表示済みフラグ
        UserData.IsOpeningAlreadyShowed =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsOpeningAlreadyShowed();

        // トレーニングチュートリアル表示済みフラグ
        UserData.IsTrainingTutorialAlreadyShowed =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsTrainingTutorialAlreadyShowed();

        // 彫刻チュートリアル表示済みフラグ
        UserData.IsSculptureTutorialAlreadyShowed =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsSculptureTutorialAlreadyShowed();

        // 初回トレーニング判定フラグ
        UserData.IsTrainingFase =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsTrainingFase();

        // 現在スタミナの保存
        UserData.NowStamina =
            SingletonBehaviour<SaveDataManager>.Instance.LoadNowStamina();

        // 木製仏像所持数の保存
        UserData.WoodBuddhaQuantity =
            SingletonBehaviour<SaveDataManager>.Instance.LoadWoodBuddhaQuantity();

        // 黄金製仏像所持数の保存
        UserData.GoldBuddhaQuantity =
            SingletonBehaviour<SaveDataManager>.Instance.LoadGoldBuddhaQuantity();

        // 直近の御告げ反映時間の保存
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadLastOracleTime().Length > 0)
        {
            // Parsed only when the stored text is non-empty; otherwise UserData.LastOracleTime is
            // left as it was.
            UserData.LastOracleTime =
                DateTime.Parse(SingletonBehaviour<SaveDataManager>.Instance.LoadLastOracleTime());
        }

        // エンディング表示済みフラグの保存
        UserData.isEndingShowed =
           SingletonBehaviour<SaveDataManager>.Instance.LoadIsEndingShowed();

        // 究極の仏像演出表示済みのフラグの保存
        UserData.isSpecialBuddhaGetRouteShowed = SingletonBehaviour<SaveDataManager>.Instance.LoadIsSpecialBuddhaGetRouteShowed();

        // 一年の仏像獲得演出中に直近の仏像IDの保存
        UserData.lastGetStatueID = SingletonBehaviour<SaveDataManager>.Instance.LoadLastGetStatueID();

        // 一年の仏像獲得演出中に遷移した場合のフラグの保存
        UserData.isIllegalExitFromGetBuddha = SingletonBehaviour<SaveDataManager>.Instance.LoadIsIllegalExitFromGetBuddha();

        // エンディングシーン中に遷移した場合のフラグの保存
        UserData.isExitFromEndingSelect = SingletonBehaviour<SaveDataManager>.Instance.LoadIsExitFromEndingSelect();

        // 一年の仏像獲得表示中の仏像IDの保存
        UserData.nowEndingID = SingletonBehaviour<SaveDataManager>.Instance.LoadNowEndingID();

        // 一年の仏像獲得演出表示する直前までしか見てないときのバックアップの保存
        UserData.lastExitFromNormalEnding = SingletonBehaviour<SaveDataManager>.Instance.LoadLastExitFromNormalEnding();

        // レビュー訴求ダイアログログを一度も閲覧してない時の保存
        UserData.neverShowReviewDialog = SingletonBehaviour<SaveDataManager>.Instance.LoadNeverShowReviewDialog();

        // レビュー訴求ダイアログログを一度も閲覧してない時の保存
        UserData.neverShowStaffRollReviewDialog = SingletonBehaviour<SaveDataManager>.Instance.LoadNeverShowStaffRollReviewDialog();
        
        // 直近の広告動画閲覧日付時間の保存
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadLastPlayAdMovieTime().Length > 0)
        {
            // Same pattern as the other times: empty text leaves UserData.lastPlayAdMovieTime
            // unchanged.
            UserData.lastPlayAdMovieTime =
                DateTime.Parse(SingletonBehaviour<SaveDataManager>.Instance.LoadLastPlayAdMovieTime());
        }

        // 直近の御告げ素材の保存
        UserData.lastBuddhaMaterial =
            SingletonBehaviour<SaveDataManager>.Instance.LoadLastBuddhaMaterial();

        // 最終御告げ取得時の背景IDの保存
        UserData.lastCorrectionBackgroundImageID =
            SingletonBehaviour<SaveDataManager>.Instance.LoadLastCorrectionBackgroundImageID();

        // 徳プレハブ生成数の保存
        UserData.virtueCreateMax =
            SingletonBehaviour<SaveDataManager>.Instance.LoadVirtueCreateMax();

        // チュートリアル表示有無の保存
        UserData.isTutorialShowed =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsTutorialShowed();

        // 筋肉説明表示有無の保存
        UserData.isMuscleInformationShowed =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsMuscleInformationShowed();

        // 筋肉説明表示有無の保存
        UserData.isBlackMuscleInformationShowed =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsBlackMuscleInformationShowed();

        // 直近シェア報酬獲得時間の保存
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadLastShareRewardGetTime().Length > 0)
        {
            // Parsed only when stored, so a player who never shared keeps the default share time.
            UserData.lastShareRewardGetTime =
                DateTime.Parse(SingletonBehaviour<SaveDataManager>.Instance.LoadLastShareRewardGetTime());
        }

        // 動画広告報酬獲得フラグの保存
        UserData.isMovieRewardGot =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsMovieRewardGot();

        // 「仏像の名前を表示する」チェックボックスの表示フラグの保存
        UserData.isBuddhaNameVisible =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsBuddhaNameVisible();

        // 聖水回復開始時間
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadVirtueCureStartTime().Length > 0)
        {
            // Empty text skips the parse and keeps the current UserData.virtueCureStartTime.
            UserData.virtueCureStartTime =
                DateTime.Parse(SingletonBehaviour<SaveDataManager>.Instance.LoadVirtueCureStartTime());
        }

        // 聖水回復遅延時間
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadVirtueDelayTime().Length > 0)
        {
            // The delay string is parsed as a DateTime, matching how SaveVirtueDelayTime stores
            // it.
            UserData.virtueDelayTime =
                DateTime.Parse(SingletonBehaviour<SaveDataManager>.Instance.LoadVirtueDelayTime());
        }

        // ストーリー閲覧フラグの保存
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadIsStoryShowed() != null)
        {
            // Unlike the other bool arrays, the four story arrays are checked for null first, so
            // UserData keeps its own arrays when none were saved.
            UserData.isStoryShowed =
                SingletonBehaviour<SaveDataManager>.Instance.LoadIsStoryShowed();
        }

        // コンプリートストーリー閲覧フラグの保存
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadIsBuddhaStoryShowed() != null)
        {
            // The array is loaded twice, once for the null test and again for the assignment.
            UserData.isBuddhaStoryShowed =
                SingletonBehaviour<SaveDataManager>.Instance.LoadIsBuddhaStoryShowed();
        }

        // エンディングストーリー閲覧フラグの保存
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadIsEndingStoryShowed() != null)
        {
            // Replaces UserData.isEndingStoryShowed only when a non-null array was loaded.
            UserData.isEndingStoryShowed =
                SingletonBehaviour<SaveDataManager>.Instance.LoadIsEndingStoryShowed();
        }

        // その他ストーリー閲覧フラグの保存
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadIsOtherStoryShowed() != null)
        {
            // Same null guard as the other story flags, so missing data keeps the current UserData
            // array.
            UserData.isOtherStoryShowed =
                SingletonBehaviour<SaveDataManager>.Instance.LoadIsOtherStoryShowed();
        }

        // プロテイン購入フラグの保存
        UserData.isBuyProtein = LoadIsBuyProtein();

        // 現在敵のHPの保存
        UserData.nowEnemyHP =
           SingletonBehaviour<SaveDataManager>.Instance.LoadNowEnemyHP();

        // 現在戦っている敵の筋肉IDの保存
        UserData.nowBattlingEnemyMuscleID =
            SingletonBehaviour<SaveDataManager>.Instance.LoadNowBattlingEnemyMuscleID();

        // 現在戦っている敵の筋肉部位IDの保存
        UserData.nowBattlingMusclePositionID =
            SingletonBehaviour<SaveDataManager>.Instance.LoadNowBattlingMusclePositionID();

        // 今筋肉を壊しているか確認用フラグの保存
        UserData.isSuntannedProgress =
            SingletonBehaviour<SaveDataManager>.Instance.LoadIsSuntannedProgress();

        // 取得演出表示フラグの保存
        UserData.isGetHeadRoute =
        SingletonBehaviour<SaveDataManager>.Instance.LoadIsGetHeadRoute();

        // 顔情報追加フラグの保存
        UserData.faceData.isAdded =
        SingletonBehaviour<SaveDataManager>.Instance.LoadIsFaceAdded();

        // 一番新しい顔の保存
        UserData.nowFace = (FaceData.FacePattern)SingletonBehaviour<SaveDataManager>.Instance.LoadNowFace();

        // リセットハートの所持数
        UserData.resetableCount = SingletonBehaviour<SaveDataManager>.Instance.LoadResetableCount();

        // 画面タッチによる起動で最後にこのページを動かした時間の読込
        if (SingletonBehaviour<SaveDataManager>.Instance.LoadLastBuddhaTouchTime().Length > 0)
        {
            // Parsed only when non-empty; an unreadable string makes DateTime.Parse throw and ends
            // the rest of the load.
            UserData.LastBuddhaTouchTime = DateTime.Parse(SingletonBehaviour<SaveDataManager>.Instance.LoadLastBuddhaTouchTime());
        }

        // 放置していた時に獲得する徳の量
        UserData.inactiveTimeBonus =
            SingletonBehaviour<SaveDataManager>.Instance.LoadInactiveTimeBonus();

        // Reached only when save data exists.
        Debug.Log("--- load end. ---");
    }

    // 全セーブデータの削除
    private void DeleteAll()
    {
        // An instance is created only to pass to GetFields and GetValue; the keys are constants,
        // so the values read are the same for any instance.
        var key = new SaveKeyConst();

        // GetFields with no arguments returns public instance and static fields, which includes
        // every public const key declared in SaveKeyConst.
        var fieldInfos = key.GetType().GetFields();
        foreach (var info in fieldInfos)
        {
            // Only string fields are treated as keys; a field of any other type added to
            // SaveKeyConst is skipped.
            if (info.FieldType != typeof (string))
            {
                continue;
            }

            // Reads the constant's text, such as "coin" for SAVE_KEY_COIN, which is the
            // PlayerPrefs key to remove.
            var keyName = info.GetValue(key) as string;
            // Logs each field name with its key, so the console lists every key being erased.
            Debug.Log(info.Name + " : " + keyName);
            // An empty or null key is skipped rather than passed to DeleteKey.
            if (string.IsNullOrEmpty(keyName))
            {
                continue;
            }
            // Removes the key whether or not it was ever written; deleting a missing key does
            // nothing.
            PlayerPrefs.DeleteKey(keyName);
        }

        // A single flush after all deletes writes the cleared state to disk.
        PlayerPrefs.Save();
    }

    // セーブログの追加
    private void AppendSaveLog(StringBuilder sb, string key, string val)
    {
        // A separator goes in only from the second entry on, so the first pair has no leading
        // comma.
        if (sb.Length > 0)
        {
            // With "versionNo=[x]" already in the builder, adding key "coin" with "10" gives
            // "versionNo=[x], coin=[10]".
            sb.Append(", ");
        }
        // Each entry is written as key=[value], with square brackets marking where an empty value
        // begins and ends.
        sb.Append(key);
        sb.Append("=[");
        sb.Append(val);
        sb.Append("]");
    }

    // boolをintに変更
    private int BoolToInt(bool param)
    {
        // true becomes 1 and false becomes 0, the only two values the flag setters store.
        return param ? 1 : 0;
    }

    // intをboolに変更
    private bool IntToBool(int param)
    {
        // Only exactly 1 maps to true; 0, 2, -1 or any other int read back map to false.
        return param == 1;
    }

    // 文字列をUnicode & Base64で変換する
    private string UnicodeBase64Encoding(string str)
    {
        if (string.IsNullOrEmpty(str)) { return string.Empty; }

        var plainTextBytes = System.Text.Encoding.Unicode.GetBytes(str); //Unicodeでbyte配列を取得
        return System.Convert.ToBase64String(plainTextBytes); //byte配列をBase64化して返却
    }

    // Unicode & Base64で変換された文字列をUnicodeに戻す
    private string UnicodeBase64Decoding(string str)
    {
        if (string.IsNullOrEmpty(str)) { return string.Empty; }

        var arr = System.Convert.FromBase64String(str); //文字列をBase64からbyte配列に戻す
        return System.Text.Encoding.Unicode.GetString(arr); //byte配列からUnicode文字列を生成し返却
    }
}
