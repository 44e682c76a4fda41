/*
 * Runs the training screen. On start it rebuilds the field of training animals from saved state
 * and from the time spent away. Each frame it then keeps the animals' draw order, drives fever
 * spawning, and brings the BGM back after the fever jingle. Init restores saved positions and adds
 * one animal per 10 seconds away, up to virtueCreateMax; it may also flag an inactivity bonus,
 * which Start turns into the come-back fever through ComeBackFever. CreateVirtueItemObj counts,
 * records and saves each ordinary animal in UserData, while fever animals are neither counted nor
 * listed. Much of the shared state sits in static fields of UserData, Button_Fever and this class,
 * so it outlives a single screen.
 */
using Dortefen.PageFlow;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrainingManager : SingletonBehaviour<TrainingManager>
{
    public enum Stage2ObjectType
    {
        Parent,
        Paper,
        Assistant,
        Sutra,
    }

    public enum Stage4ObjectType
    {
        Waterfall,
        SplashOnly,
        SplashWithHuman,
    }

    private const int VIRTUE_ITEM_DEFAULT_POS_Y = 255;
    private const int VIRTUE_ITEM_DEFAULT_RANDOM_RANGE_Y = 45;
    private const int VIRTUE_ITEM_DEFAULT_POS_X_RANGE = 200;
    private const int VIRTUE_ITEM_DEFAULT_POS_Y_RANGE = 280;
    /// <summary>
    /// Both spawn methods also use this value as the lower bound of their random y, so animals can
    /// appear as low as -280.
    /// </summary>
    private const int VIRTUE_ITEM_MIN_POS_X = -280;
    private const int VIRTUE_ITEM_MAX_POS_X = 280;
    private const int VIRTUE_ITEM_MIN_POS_Y = 170;
    private const int VIRTUE_ITEM_MAX_POS_Y = 425;

    private const int VIRTUE_ITEM_FEVER_POS_Y = 620;
    private const int VIRTUE_ITEM_FEVER_RANDOM_RANGE_X = 700;
    private const int FEVER_TIME_LAG = 500;
    /// <summary>
    /// Horizontal offset from the centre. Ordinary random spawns sit at exactly +550 or -550, and
    /// fever spawns start at 550 and reach up to 699 further out, on either side.
    /// </summary>
    private const int VIRTUE_ITEM_FEVER_POS_X = 550;
    private const int VIRTUE_SPACE = 80;

    private const float SHAKE_RANGE_X = 10.0f;
    private const float SHAKE_RANGE_Y = 10.0f;
    private const float SHAKE_TIME = 0.5f;

    private const float FEVER_ANIMAL_APPEAR_TIME = 3.0f;

    [SerializeField]
    public GameObject virtueItemParentObj;

    private string debugText = string.Empty;
    private static string lastVirtueCreateTimeTxt;

    [SerializeField]
    private GameObject oracleImageObject;       //お告げのオブジェクト

    [SerializeField]
    private GameObject debugButtonObject;       //デバッグボタンのオブジェクト

    [SerializeField]
    public GameObject chargeButtonObject;       //お祈りボタンのオブジェクト

    [SerializeField]
    private Sprite[] chargeButtonSprites; //お祈りボタンの画像（1:通常,2:アプリを起動して1時間たったとき）

    private GameObject playerCharacter;

    [SerializeField]
    public GameObject[] stage2BackgroundObjects;
    [SerializeField]
    public GameObject[] stage4BackgroundObjects;

    [SerializeField]
    private GameObject[] noticeObjects;    //お知らせマーク
    private GUIStyle style;

    private Color tempColor = new Color();

    [SerializeField]
    public GameObject inputGuardObject;

    ////フィーバー関係

    [SerializeField]
    private Text virtueText;

    [SerializeField]
    private GameObject[] officialHideObjects;

    [SerializeField]
    public Text nowVirtueText;

    [SerializeField]
    private Image mainBackgroundImage;

    [SerializeField]
    public GameObject stageClearObject;

    [SerializeField]
    private GameObject feverEffectObject;

    [SerializeField]
    private GameObject[] trainingAnimalPrefabs;

    public bool isShowStageClearEffect = false;

    [SerializeField]
    private GameObject intensiveLineObject;

    [SerializeField]
    private GameObject[] intensiveLineObjectsChildren;

    /// <summary>
    /// Starts true. DebugFever sets it false, and Update sets it back to true 3 seconds after
    /// Button_Fever.isFeverNow turns off.
    /// </summary>
    public bool isFeverAnimalAllOut = true;
    /// <summary>
    /// Counts seconds only while a fever has ended but isFeverAnimalAllOut is still false; it is
    /// reset to 0 when it passes FEVER_ANIMAL_APPEAR_TIME.
    /// </summary>
    private float feverAnimalAppearTimer = 0.0f;

    [SerializeField]
    private GameObject okaeriFeverObject;

    [SerializeField]
    private Text collectionText;

    private Color SetColor(float r, float g, float b, float a)
    {
        // Reuses one Color field instead of building a new one each tween frame; Color is a
        // struct, so the caller receives a copy.
        tempColor.r = r;
        tempColor.g = g;
        tempColor.b = b;
        tempColor.a = a;
        return tempColor;
    }

    //デバッグ用
    [ContextMenu("DebugFever")]
    public void DebugFever()
    {
        // Sets up the same state a real fever needs, so Update starts spawning fever animals on
        // the next WAIT_TIME tick, provided UserData.IsTrainingFase is true.
        Button_Fever.isFeverNow = true;
        isFeverAnimalAllOut = false;
        Button_Fever.nowVirtueCreateCount = 0;
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeLotToku();
        inputGuardObject.SetActive(true);
    }

    private static bool isFirst = true;
    /// <summary>
    /// Static, so it survives reloads of this screen. Init sets it when an inactivity bonus is due,
    /// and ComeBackFever clears it once the bonus is paid out.
    /// </summary>
    public static bool isGetRewardByInactiveTime = false;
    public static bool isGetRewardByReview = false;

    /// <summary>
    /// Static list of spawned ordinary animals that ChangeBackgroundColor walks. Destroyed animals
    /// stay in the list and compare equal to null, which is why that loop skips null entries.
    /// </summary>
    public static List<GameObject> trainingAnimalObjList = new List<GameObject>();


    void Start()
    {
        Debug.Log("TrainingManager Start");

        style = new GUIStyle();
        style.normal.textColor = Color.red;
        style.fontSize = 16;
        style.fontStyle = FontStyle.Bold;
        style.alignment = TextAnchor.UpperLeft;
        style.wordWrap = true;

        //アナリティクス送信
        SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Training);

        ApplyNoticeIconActive();

        SingletonBehaviour<CommonUtil>.Instance.ApplyCollectionText(collectionText);

        // Must run before the inactivity checks below, because Init decides
        // isGetRewardByInactiveTime and UserData.inactiveTimeBonus for this visit.
        Init();

        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            foreach (var hideObj in officialHideObjects)
            {
                hideObj.SetActive(false);
            }
        }

        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            debugButtonObject.SetActive(true);
        }
        else
        {
            debugButtonObject.SetActive(false);
        }

        // The interstitial ad is enabled only on a quiet entry: tutorial already seen, no popup
        // created and no inactivity bonus pending.
        if (UserData.IsTrainingTutorialAlreadyShowed && !PopupManager.isPopupCreated && UserData.inactiveTimeBonus == 0 && !isGetRewardByInactiveTime)
        {
            // インタースティシャル広告を有効にする
            Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Interstitial);
        }

        //ボタン広告を有効にする
        Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);

        // A pending bonus skips the normal BGM and charge-button setup and goes straight into the
        // come-back fever.
        if (isGetRewardByInactiveTime || UserData.inactiveTimeBonus > 0)
        {
            ComeBackFever();
            //おかえりフィーバー
        }
        else
        {
            //フィーバー中ならBGMを切らない
            if (
                SoundManager.Instance.GetPlayingBGMID() != SoundManager.Instance.ConvertStringBgmIdToInt("bgm_traning"))
            {
                // Any BGM other than "bgm_traning" is stopped; "bgm_traning" is left playing.
                SoundManager.Instance.StopBGM();
            }
            // The main theme starts only while the stage quota is still unmet; once it is met,
            // Init has already triggered the stage clear.
            if (!StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity))
            {
                StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeTokuBGM(0.30f));
            }

            // The charge button is shown only in debug-visible mode. The first time it appears,
            // the MEMORY_CHARGE tutorial runs first.
            if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
            {
                if (!UserData.isTutorialShowed[(int)TutorialManager.TUTO.MEMORY_CHARGE])
                {
                    SingletonBehaviour<TutorialManager>.Instance.StartTutorial((int)TutorialManager.TUTO.MEMORY_CHARGE);
                }

                SetActiveChargeButton(true);
            }
            else
            {
                SetActiveChargeButton(false);
            }
        }
    }

    void Update()
    {
        // Runs every frame so the draw order follows animals and the character as they move.
        Sort();

        ////フィーバー発生中の処理

        if (!Button_Fever.isFeverNow && !isFeverAnimalAllOut)
        {
            // After a fever ends, waits FEVER_ANIMAL_APPEAR_TIME seconds before marking the fever
            // animals as all out.
            feverAnimalAppearTimer += Time.deltaTime;
            if (feverAnimalAppearTimer > FEVER_ANIMAL_APPEAR_TIME)
            {
                feverAnimalAppearTimer = 0.0f;
                isFeverAnimalAllOut = true;
            }
        }

        if (Button_Fever.isFeverNow && UserData.IsTrainingFase)
        {
            // Fever runs in ticks of Button_Fever.WAIT_TIME seconds and only during the training
            // phase.
            Button_Fever.timer += Time.deltaTime;
            if (Button_Fever.timer > Button_Fever.WAIT_TIME)
            {
                // Subtracting WAIT_TIME instead of zeroing keeps the leftover time, so ticks do
                // not drift when frames overrun.
                Button_Fever.timer -= Button_Fever.WAIT_TIME;

                //フィーバーのアイテム数分フィーバー中に生成
                for (int i = 0; i < SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.bonusVirtueItemQuantity / Button_Fever.BONUS_VIRTUE_SPLIT_QUANTITY; i++)
                {
                    // Spawns bonusVirtueItemQuantity divided by BONUS_VIRTUE_SPLIT_QUANTITY fever
                    // animals per tick. The loop leaves Update at once if the singleton has gone
                    // during spawning.
                    if (SingletonBehaviour<TrainingManager>.Instance == null)
                    {
                        return;
                    }
                    SingletonBehaviour<TrainingManager>.Instance.CreateVirtueItemObjInFever();
                }

                //一定時間経ったら終わる
                Button_Fever.nowVirtueCreateCount++;

                // The fever lasts five ticks. Ending it also lifts the input guard that DebugFever
                // or the fever start put up.
                if (Button_Fever.nowVirtueCreateCount >= 5)
                {
                    Button_Fever.isFeverNow = false;

                    inputGuardObject.SetActive(false);
                }
            }
        }

        //フィーバー終了時に、通常のBGMに戻すコードをUpdateに入れた（ジングルの間文章は出ます）
        if (!Button_Fever.isFeverNow && UserData.IsTrainingFase && Button_Fever.isFeverJinglePlaying)
        {
            // If the quota is met when the fever ends, the jingle flag is simply cleared and no
            // main theme is started.
            if (StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity))
            {
                Button_Fever.isFeverJinglePlaying = false;
                return;
            }
            // Waits until no AudioSource on SoundManager is playing the "jgl_fever" clip, then
            // clears the flag and restarts the main theme with 3.5f.
            if (!System.Array.Exists(SoundManager.Instance.GetComponents<AudioSource>(), a => a.isPlaying && a.clip != null && a.clip.name == "jgl_fever"))
            {
                Button_Fever.isFeverJinglePlaying = false;
                if (!StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity))
                {
                    StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayMainthemeTokuBGM(3.5f));
                }
            }
        }
    }

    void OnApplicationQuit()
    {
        // The count of animals on the field is saved on quit and on pause, so the next Init can
        // restore them.
        SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("<color=#ff6666ff>pauseStatus:" + pauseStatus + "</color>");
        if (pauseStatus)
        {
            SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
        }
    }

    void Init()
    {
        // Reset so the stage-clear effect can show again on this visit.
        isShowStageClearEffect = false;

        if (UserData.NowRank == RankManager.RANK_MAX)
        {
            virtueText.text = "MP";
        }
        else
        {
            virtueText.text = "MP";
        }

        MainGameManager.NowGameState = MainGameManager.GameState.Training;

        // Outside official mode, the inactivity-reward flag is cleared so that only the checks
        // below can set it.
        if (!SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            isGetRewardByInactiveTime = false;
        }

        //現在画面に残っている徳の数
        int lastVirtueQuantityOnField = 0;

        //今回生成しないといけない徳の数
        int createCount = 0;

        //今回生成しないといけない徳の数
        int createCountTemp = 0;


        Debug.Log("NowVirtueQuantityOnField:" + UserData.NowVirtueQuantityOnField);

        // A value of -1 marks a field with no saved state; it is filled to virtueCreateMax, and
        // the review dialog and last-statue reset happen here.
        if (UserData.NowVirtueQuantityOnField == -1)
        {
            createCountTemp = UserData.virtueCreateMax;

            //レビュー追加(アプリ起動時)
            if (UserData.NowRank == 3 && UserData.neverShowReviewDialog == false)
            {
                SingletonBehaviour<CommonUtil>.Instance.ShowReviewDialog();
            }
            //石像獲得番号初期化
            UserData.lastGetStatueID = -1;
            SingletonBehaviour<SaveDataManager>.Instance.SaveLastGetStatueID(UserData.lastGetStatueID);
        }
        else
        {
            // 画面から消えている徳の数
            if (UserData.NowVirtueQuantityOnField > 0)
            {
                //--各お玉ごとの位置をはじめに復元
                lastVirtueQuantityOnField = UserData.NowVirtueQuantityOnField;
                // Zeroed because each CreateVirtueItemObj call for a restored animal increments
                // the count again.
                UserData.NowVirtueQuantityOnField = 0;
            }

            // Seconds since the cure timer started. One animal is owed per full 10 seconds: 125
            // seconds gives 12.
            int inactiveSpan = SingletonBehaviour<TimeManager>.Instance.GetTimeSpanFromVirtueCureStartTime();
            if (Debug.isDebugBuild)
            {
                Debug.Log("inactiveSpan:" + inactiveSpan);
            }
            if (inactiveSpan > 0)
            {
                createCountTemp = inactiveSpan / 10;
            }
            Debug.Log("inactiveSpan:" + inactiveSpan + ", createCount:" + createCount + "\n");
            SingletonBehaviour<DebugManager>.Instance.debugOnGUIText5 = "非アクティブ時間:" + inactiveSpan + "秒, 生成された徳:" + createCount + "\n";

            // Decides the inactivity bonus. A brand-new player (rank 0, no total virtue), or a
            // StoryManager being present, gets none; official mode leaves the bonus untouched;
            // fast notification mode grants it after more than 120 seconds away; otherwise the
            // larger of the stored and computed bonus is used.
            if ((UserData.NowRank == 0 && UserData.TotalVirtueQuantity == 0.0f)
                || SingletonBehaviour<StoryManager>.Instance != null)
            {
                UserData.inactiveTimeBonus = 0;
            }
            else if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
            {
            }
            else if (SingletonBehaviour<DebugManager>.Instance.isNotificationFastMode)
            {
                if (TimeManager.GetInactiveSpan() > 120)
                {
                    isGetRewardByInactiveTime = true;
                    SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.bonusVirtueItemQuantity = SingletonBehaviour<TimeManager>.Instance.GetInactiveTimeBonus();
                }
            }
            else if (SingletonBehaviour<TimeManager>.Instance.GetInactiveTimeBonus() > 0 || UserData.inactiveTimeBonus > 0)
            {
                isGetRewardByInactiveTime = true;
                // Taking the maximum keeps a stored bonus from an earlier visit from being lowered
                // by a smaller computed one.
                UserData.inactiveTimeBonus = Mathf.Max(UserData.inactiveTimeBonus, SingletonBehaviour<TimeManager>.Instance.GetInactiveTimeBonus());
                SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.bonusVirtueItemQuantity =
                    Mathf.Max(SingletonBehaviour<TimeManager>.Instance.GetInactiveTimeBonus(), UserData.inactiveTimeBonus);
            }
        }

        // Capped at virtueCreateMax. For example, max 10, 4 restored and 12 owed gives 10: 4
        // animals at their saved positions and 6 random new ones.
        createCount = Mathf.Min(UserData.virtueCreateMax, createCountTemp + lastVirtueQuantityOnField);

        if (UserData.NowRank == RankManager.RANK_MAX)
        {
            // At top rank only one animal is kept. If more were restored, the second loop's count
            // becomes negative and it adds none.
            createCount = 1;
        }

        Debug.Log("TM 369 lastVirtueQuantityOnField:" + lastVirtueQuantityOnField);

        //現在徳を画面内に復元
        for (int i = 0; i < lastVirtueQuantityOnField; i++)
        {
            // Restored positions come from NowVirtuePositionsOnField by index, matching the order
            // in which CreateVirtueItemObj stored them.
            if (i >= UserData.NowVirtuePositionsOnField.Length)
            {
                return;
            }
            CreateVirtueItemObj(
                    (int)UserData.NowVirtuePositionsOnField[i].x,
                    (int)UserData.NowVirtuePositionsOnField[i].y
                    );
        }
        Debug.Log("TM 377 createCount:" + createCount + ", lastVirtueQuantityOnField:" + lastVirtueQuantityOnField);
        //前回画面から消えている徳を復元
        for (int i = 0; i < createCount - lastVirtueQuantityOnField; i++)
        {
            // Calls with default arguments, so each new animal gets a random position.
            CreateVirtueItemObj();
        }

        // The current time is saved before the cure timer is adjusted below.
        TimeManager.SaveNowTime();

        //消えている徳がある場合は、最後に徳を消してからの時間を更新
        if (createCountTemp > 0)
        {
            int timeSpanFromVirtueCureStartTime = SingletonBehaviour<TimeManager>.Instance.GetTimeSpanFromVirtueCureStartTime();
            // Keeps the partial progress toward the next animal. With 125 seconds elapsed, 12
            // animals were owed and the timer is restarted 5 seconds in the past.
            int spanMod = timeSpanFromVirtueCureStartTime % 10;
            TimeSpan timeSpan = new TimeSpan(0, 0, spanMod);
            UserData.virtueCureStartTime = DateTime.UtcNow - timeSpan;
            SingletonBehaviour<SaveDataManager>.Instance.SaveVirtueCureStartTime(UserData.virtueCureStartTime.ToString());
        }

        // The player character is created as a sibling of the animals under virtueItemParentObj,
        // so Sort orders it together with them.
        var characterPrefab = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Common/PlayerCharacter", false);
        playerCharacter = InstantiateManager.Instantiate(virtueItemParentObj, characterPrefab);
        CommonConst.CharacterID characterID = CommonConst.CharacterID.MainHeroWhite;
        // The tanned-progress flag picks the black or white hero image set.
        if (UserData.isSuntannedProgress)
        {
            characterID = CommonConst.CharacterID.MainHeroBlack;
        }
        else
        {
            characterID = CommonConst.CharacterID.MainHeroWhite;
        }
        SingletonBehaviour<ResourceManager>.Instance.ApplyMultiJointCharaImages(playerCharacter, (int)characterID);
        playerCharacter.transform.localPosition = new Vector3(0, 0, 0);
        playerCharacter.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

        //以下に訓示（ステージクリア遷移）の確認も追加
        //ステージが0の時だけ判定（これ入れとかないと、笑い男を倒してLv0になった時にステージクリアになった笑い男と戦える）
        if (StageManager.CheckVirtueQuota(UserData.NowVirtueQuantity))
        {
            // If the quota was already met on entry, the stage clear is shown, the battle enemy is
            // chosen and all user data is saved at once.
            StageManager.ShowStageClear();
            SingletonBehaviour<MuscleDataManager>.Instance.DecideBattleEnemyType();
            UserData.SaveAllUserData();
        }
    }

    //フィールドに徳を作る（tx,tyない場合はランダム、ある場合はその値に置く
    public void CreateVirtueItemObj(int tx = 0, int ty = 0)
    {
        // Nothing spawns when the field is full or when the stage's virtue quota has been reached.
        if (UserData.NowVirtueQuantityOnField >= UserData.virtueCreateMax)
        {
            return;
        }

        //お告げ生成の100前に生成しない。
        if (UserData.NowVirtueQuantity >= StageManager.virtueQuota[UserData.NowStage])
        {
            return;
        }

        // The animal type follows the rank. From rank 5 up, one of the first five prefabs is
        // chosen at random, since Random.Range excludes the upper bound.
        var animalIndex = UserData.NowRank;
        if (UserData.NowRank >= 5)
        {
            animalIndex = UnityEngine.Random.Range(0, 5);
        }

        GameObject trainingAnimalObj = InstantiateManager.Instantiate(virtueItemParentObj, trainingAnimalPrefabs[animalIndex]);

        trainingAnimalObjList.Add(trainingAnimalObj);

        // (0, 0) means "pick a position": x is +550 or -550 at even odds, and y falls in
        // -280..249. A caller therefore cannot place an animal exactly at the origin.
        if (tx == 0 && ty == 0)
        {
            if (UnityEngine.Random.Range(0, 100) % 2 == 0)
            {
                tx = VIRTUE_ITEM_FEVER_POS_X;
            }
            else
            {
                tx = -VIRTUE_ITEM_FEVER_POS_X;
            }
            ty = UnityEngine.Random.Range(VIRTUE_ITEM_MIN_POS_X, 250);
        }

        trainingAnimalObj.transform.localPosition = new Vector3(tx, ty);

        if (UserData.NowVirtueQuantityOnField >= 0 && UserData.NowVirtueQuantityOnField < UserData.NowVirtuePositionsOnField.Length)
        {
            // The position is stored at the slot equal to the current count, so the slot order
            // matches the spawn order that Init later restores.
            UserData.NowVirtuePositionsOnField[UserData.NowVirtueQuantityOnField] = new Vector2(tx, ty);
        }
        else
        {
            Debug.Log("error. out of array length" + UserData.NowVirtueQuantityOnField);
        }
        // Lifts a negative count to 0 before counting this animal; this covers the -1
        // no-saved-state value.
        if (UserData.NowVirtueQuantityOnField < 0)
        {
            UserData.NowVirtueQuantityOnField = 0;
        }
        UserData.NowVirtueQuantityOnField += 1;

        // The count is saved on every spawn, so a crash keeps the field size.
        SingletonBehaviour<SaveDataManager>.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);

        SingletonBehaviour<DebugManager>.Instance.debugOnGUIText3 =
                "フィールド上の敵の数:" + UserData.NowVirtueQuantityOnField + "/" + UserData.virtueCreateMax;
    }

    //フィーバー時に出す徳
    public void CreateVirtueItemObjInFever()
    {
        // Fever animals skip the quota and field-count checks, are not added to
        // trainingAnimalObjList and are not recorded in UserData.
        var animalIndex = UserData.NowRank;
        if (UserData.NowRank >= 5)
        {
            animalIndex = UnityEngine.Random.Range(0, 5);
        }

        GameObject trainingAnimalObj = InstantiateManager.Instantiate(virtueItemParentObj, trainingAnimalPrefabs[animalIndex]);

        int x;
        int y;

        int randomX = UnityEngine.Random.Range(0, VIRTUE_ITEM_FEVER_RANDOM_RANGE_X);

        // x is 550 plus 0..699, so 550..1249, and then negated half the time. y falls in
        // -280..279.
        x = VIRTUE_ITEM_FEVER_POS_X + randomX;

        //左右どちらかにランダムで振り分ける
        if (UnityEngine.Random.Range(0, 100) % 2 == 0)
        {
            x *= -1;
        }

        y = UnityEngine.Random.Range(VIRTUE_ITEM_MIN_POS_X, VIRTUE_ITEM_MAX_POS_X);

        trainingAnimalObj.transform.localPosition = new Vector3(x, y);

        // FeverMove gets true for animals on the right side and false for those on the left.
        if (x > 0)
        {
            trainingAnimalObj.GetComponent<TrainingAnimalBehaviour>().FeverMove(true);
        }
        else
        {
            trainingAnimalObj.GetComponent<TrainingAnimalBehaviour>().FeverMove(false);
        }
    }

    /// <summary>
    /// お知らせマーク表示制御
    /// </summary>
    public void ApplyNoticeIconActive()
    {
        // Assumes noticeObjects has at least two entries.
        SingletonBehaviour<CommonUtil>.Instance.ApplyNoticeIconActive(noticeObjects[0], noticeObjects[1]);
    }

    //お告げボタンの制御
    public void SetActiveChargeButton(bool value)
    {
        chargeButtonObject.SetActive(value);
        if (value)
        {
            // Sprite 0 is used while IsOracleAvailable returns true and sprite 1 otherwise.
            // SetNativeSize then resizes the button to the chosen sprite.
            if (SingletonBehaviour<TimeManager>.Instance.IsOracleAvailable())
            {
                chargeButtonObject.GetComponent<Image>().sprite = chargeButtonSprites[0];
            }
            else
            {
                chargeButtonObject.GetComponent<Image>().sprite = chargeButtonSprites[1];
            }
            chargeButtonObject.GetComponent<Image>().SetNativeSize();
        }
    }

    //最後の徳の生産時間を記録する
    public void SetLastVirtueCureCountStart()
    {
        // The cure timer restarts only when the field count equals virtueCreateMax exactly.
        if (UserData.NowVirtueQuantityOnField == UserData.virtueCreateMax)
        {
            SingletonBehaviour<TimeManager>.Instance.UpdateVirtueCureStartTime();
        }
    }

    //体の手前に爪先が来るように描画順調整
    void Sort()
    {
        // Builds a sorted copy of the children, then moves each one to the last sibling slot in
        // turn. The final sibling order equals the sorted order, and later siblings draw on top.
        List<Transform> children = new List<Transform>();
        int childCount = virtueItemParentObj.transform.childCount;

        for (int i = 0; i < childCount; i++)
        {
            children.Add(virtueItemParentObj.transform.GetChild(i));
        }

        children.Sort((Transform obj1, Transform obj2) =>
        {
            return CompareByPosition(obj1, obj2);
        });

        foreach (Transform elem in children)
        {
            elem.SetSiblingIndex(childCount - 1);
        }
    }

    //比較用関数
    private int CompareByPosition(Transform a, Transform b)
    {
        // Lower objects sort later and so draw in front: with a.y 100 and b.y 40 the result is
        // -60, putting a first, behind b. The int cast treats differences under 1 as ties.
        float scale = playerCharacter.transform.localScale.x;

        // For an object with an "IK/Llegtarget" child, its foot height is used: playerCharacter's
        // leg-target y, times playerCharacter's x scale, plus the object's own y.
        if (a.FindChild("IK/Llegtarget") != null)
        {
            var a_y = playerCharacter.transform.FindChild("IK/Llegtarget").localPosition.y * scale + a.localPosition.y;
            return (int)(b.transform.localPosition.y - a_y);
        }
        else if (b.FindChild("IK/Llegtarget") != null)
        {
            var b_y = playerCharacter.transform.FindChild("IK/Llegtarget").localPosition.y * scale + b.localPosition.y;
            return (int)(b_y - a.transform.localPosition.y);
        }
        else
        {
            return (int)(b.transform.localPosition.y - a.transform.localPosition.y);
        }
    }

    public Transform GetItemCatcherTransform()
    {
        return playerCharacter.transform;
    }

    /// <summary>
    /// ステージ2の背景色を0.5倍にするトランジション
    /// </summary>
    public void ChangeBackgroundColor()
    {
        // Tweens a value from 1.0 to 0.5 over 0.5 seconds. Each step goes to UpdateAlpha, which
        // scales the background's RGB and so darkens it, and completion calls ShowClearEffect.
        iTween.ValueTo(
            this.gameObject,
            iTween.Hash(
                "from", 1.0f,
                "to", 0.5f,
                "time", 0.5f,
                "easeType", iTween.EaseType.easeInSine,
                "onUpdate", "UpdateAlpha",
                "oncomplete", nameof(ShowClearEffect),
                "oncompletetarget", this.gameObject
            )
        );
        SingletonBehaviour<TrainingCharacterBehaviour>.Instance.ClearMove();
        // Entries for destroyed animals are skipped, because the static list keeps them.
        foreach (var elem in trainingAnimalObjList)
        {
            if (elem == null)
            {
                continue;
            }

            elem.GetComponent<TrainingAnimalBehaviour>().ClearMove();
        }
    }

    private void UpdateAlpha(float value)
    {
        mainBackgroundImage.color = SetColor(value, value, value, 1.0f);
    }

    private void ShowClearEffect()
    {
        SingletonBehaviour<TrainingManager>.Instance.stageClearObject.SetActive(true);
    }

    /// <summary>
    /// 体のパーツをランダムに入れ替える
    /// </summary>
    private void SetRandomParts(GameObject srcObj, bool isWhite = true)
    {
        Debug.Log(" Random!");
        int characterId = (isWhite) ? (int)CommonConst.CharacterID.MainHeroWhite : (int)CommonConst.CharacterID.MainHeroBlack;

        // The four hand and foot slots are shuffled among themselves, and the eleven other limb,
        // body and neck slots among themselves. Each slot then takes the image of one shuffled
        // slot from its own group, with every source used once.
        int[] handPositionNameIds = new int[] {
                            (int)ResourceManager.ResourceMuscleName.Rhand,
                            (int)ResourceManager.ResourceMuscleName.Lhand,
                            (int)ResourceManager.ResourceMuscleName.Rfoot,
                            (int)ResourceManager.ResourceMuscleName.Lfoot
                        };

        int[] handPositionNameIdsRand = CommonUtil.GetShuffledArray(handPositionNameIds);

        int[] otherPositionNameIds = new int[] {
                            (int)ResourceManager.ResourceMuscleName.Rleg,
                            (int)ResourceManager.ResourceMuscleName.Rshin,
                            (int)ResourceManager.ResourceMuscleName.Rforearm,
                            (int)ResourceManager.ResourceMuscleName.Rarm,
                            (int)ResourceManager.ResourceMuscleName.Lleg,
                            (int)ResourceManager.ResourceMuscleName.Lshin,
                            (int)ResourceManager.ResourceMuscleName.Lforearm,
                            (int)ResourceManager.ResourceMuscleName.Larm,
                            (int)ResourceManager.ResourceMuscleName.BodyLow,
                            (int)ResourceManager.ResourceMuscleName.BodyHigh,
                            (int)ResourceManager.ResourceMuscleName.Neck
                        };

        int[] otherPositionNameIdsRand = CommonUtil.GetShuffledArray(otherPositionNameIds);

        int rndHandPos = 0;
        int rndOtherPos = 0;

        //写真を変更
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.BodyLow, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.BodyHigh, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Rleg, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Rshin, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Rfoot, (ResourceManager.ResourceMuscleName)handPositionNameIdsRand[rndHandPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Lleg, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Lshin, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Lfoot, (ResourceManager.ResourceMuscleName)handPositionNameIdsRand[rndHandPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Rarm, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Rforearm, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Rhand, (ResourceManager.ResourceMuscleName)handPositionNameIdsRand[rndHandPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Larm, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Lforearm, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Lhand, (ResourceManager.ResourceMuscleName)handPositionNameIdsRand[rndHandPos++], characterId);
        // Chest is not shuffled and keeps its own image.
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Chest, ResourceManager.ResourceMuscleName.Chest, characterId);
        SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(
            srcObj, ResourceManager.ResourceMuscleName.Neck, (ResourceManager.ResourceMuscleName)otherPositionNameIdsRand[rndOtherPos++], characterId);
    }

    //フィーバーエフェクトのON/OFF
    public void SetFeverEffectObjectActive(bool value)
    {
        feverEffectObject.SetActive(value);
    }

    //集中線エフェクト処理
    public void SetIntensiveLineEffect(bool value)
    {
        if (value)
        {
            // While the first child is already active, the effect is treated as running and is
            // neither restarted nor re-shaken.
            if (!intensiveLineObjectsChildren[0].activeSelf)
            {
                intensiveLineObject.SetActive(true);
                ShakeScreen();
            }
        }
        else
        {
            // Turning the effect off also hides the first three children explicitly;
            // intensiveLineObjectsChildren needs at least three entries.
            intensiveLineObject.SetActive(false);
            intensiveLineObjectsChildren[0].SetActive(false);
            intensiveLineObjectsChildren[1].SetActive(false);
            intensiveLineObjectsChildren[2].SetActive(false);
        }
    }


    /// <summary>
    /// 画面を揺らす
    /// </summary>
    private void ShakeScreen()
    {
        // Shakes this GameObject's local position by up to 10 units on x and y for 0.5 seconds,
        // once.
        iTween.ShakePosition(
            this.gameObject,
            iTween.Hash(
                "amount", new Vector3(SHAKE_RANGE_X, SHAKE_RANGE_Y),
                "islocal", true,
                "time", SHAKE_TIME,
                "looptype", iTween.LoopType.none
            )
        );
    }

    //おかえり広告フィーバー開始
    [ContextMenu("おかえりフィーバーを実行")]
    public void ComeBackFever()
    {
        if (SingletonBehaviour<TrainingManager>.Instance == null)
        {
            return;
        }
        // Moves the stored inactivity bonus into the fever's item count before the bonus is
        // cleared below.
        SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.bonusVirtueItemQuantity = UserData.inactiveTimeBonus;
        SingletonBehaviour<BuddhaPowerUnleashManager>.Instance.DestroyMe(false);
        okaeriFeverObject.SetActive(true);
        TimeManager.SaveNowTime();
        isGetRewardByInactiveTime = false;
        // Clearing and saving the bonus, together with the flag, stops the same reward from being
        // paid again on the next visit.
        UserData.inactiveTimeBonus = 0;
        SingletonBehaviour<SaveDataManager>.Instance.SaveInactiveTimeBonus(UserData.inactiveTimeBonus);
    }

}
