/*
 * Receives reward-video status callbacks from the ad utility, copies each status into the debug
 * text and the static isAdMovieCanPlay flag, and reacts to each status. On its first active Update
 * it registers its own GameObject with the utility as the callback target. When an ad becomes
 * ready, it shows a charge or power-up button depending on which scene manager exists. After a
 * completed playback it calls the power-unleash manager, then releases and re-initializes the
 * utility. A small state machine moves from QUIT_WAIT to quitting the application over successive
 * frames.
 */
using UnityEngine;
using System.Collections;

public class AdfurikunManager : SingletonBehaviour<AdfurikunManager>
{
    /// <summary>
    /// Static, so other scripts can read readiness without this instance; only status 2 sets it
    /// true, and statuses 0 and 4 set it false.
    /// </summary>
    public static bool isAdMovieCanPlay = false;

    [SerializeField]
    public AdfurikunMovieRewardUtility adfurikunMovieRewardUtilityObject;

    /// <summary>
    /// When false, both Update and MovieRewardCallback return at once, so no registration, quitting
    /// or callback handling takes place.
    /// </summary>
    public static bool canRequest = true;

    enum SCENE_STATE
    {
        MAIN = 0,
        QUIT_WAIT,
        QUIT,
        END,
    };

    private SCENE_STATE sceneState = SCENE_STATE.MAIN;
    private bool initialized = false;

    private string logText = string.Empty;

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
        if (!canRequest) return;

        if (!initialized)
        {
            // The flag is set before the registration call, so registration is attempted once even
            // if that call throws.
            initialized = true;

            adfurikunMovieRewardUtilityObject.setMovieRewardSrcObject(this.gameObject);
            Debug.Log("init");
        }

        switch (sceneState)
        {
            case SCENE_STATE.MAIN:
                break;

            // Each quit step takes one frame: QUIT_WAIT becomes QUIT, then the next frame moves to
            // END and calls Application.Quit, so Quit runs only once.
            case SCENE_STATE.QUIT_WAIT:
                sceneState = SCENE_STATE.QUIT;
                break;

            case SCENE_STATE.QUIT:
                sceneState = SCENE_STATE.END;
                Application.Quit();
                break;

            case SCENE_STATE.END:
                break;
        }
    }

    public void Init()
    {
        // Goes through the utility's static instance, not the serialized reference that the other
        // methods use.
        AdfurikunMovieRewardUtility.instance.Init();
    }


    public void MovieRewardCallback(ArrayList vars)
    {
        if (!canRequest) return;

        // vars must hold the status code, ad name and network key at indices 0 to 2; fewer entries
        // throw here, and a non-integer code makes int.Parse throw.
        string result_code_name = vars[0].ToString();
        int result_code = int.Parse(result_code_name);
        string ad_name = vars[1].ToString();
        string network_key = vars[2].ToString();

        switch (result_code)
        {
            case 0:
                Debug.Log(string.Empty + ad_name + ":準備開始");
                DebugManager.Instance.debugOnGUIText2 = string.Empty + ad_name + ":準備開始";
                isAdMovieCanPlay = false;
                break;

            case 2:
                Debug.Log(string.Empty + ad_name + ":準備完了(" + network_key + ")");
                DebugManager.Instance.debugOnGUIText2 = string.Empty + ad_name + ":準備完了" + "(" + network_key + ")";
                // Appends the name matched by the network key, or a fallback text for unknown
                // keys; this changes only the debug text.
                switch (network_key)
                {
                    case "6000":
                        DebugManager.Instance.debugOnGUIText2 += ", AppLovin";
                        break;
                    case "6001":
                        DebugManager.Instance.debugOnGUIText2 += ", Unity Ads";
                        break;
                    case "6002":
                        DebugManager.Instance.debugOnGUIText2 += ", AdColony";
                        break;
                    case "6004":
                        DebugManager.Instance.debugOnGUIText2 += ", maio";
                        break;
                    case "6006":
                        DebugManager.Instance.debugOnGUIText2 += ", Vungle";
                        break;
                    default:
                        DebugManager.Instance.debugOnGUIText2 += ", 不明なADkeyです";
                        break;
                }
                // This is set before the button checks, so their isAdMovieCanPlay tests always
                // pass in this branch.
                isAdMovieCanPlay = true;

                // The training scene takes priority: when TrainingManager exists, the sculpture
                // branch is never checked.
                if (TrainingManager.Instance != null)
                {
                    // For example, a field quantity of 0 with an ad available shows the button,
                    // while a quantity of 1 does not.
                    if(UserData.NowVirtueQuantityOnField <= 0 && isAdMovieCanPlay == true && TimeManager.Instance.IsAdMovieAvailable())
                    {
                        /// 5日世界 かつ　転生回数0回　チャージ不要確認
                        if(UserData.TransmigrationCount == 0 && UserData.NowRank == 0)
                        {
                            // A player with zero transmigrations at rank 0 gets no button;
                            // returning is the same as breaking, because nothing follows the
                            // switch.
                            return;
                        }
                        else
                        {
                            TrainingManager.Instance.SetActiveChargeButton(true);

                            // The tutorial starts only while its isTutorialShowed entry is false.
                            if (!UserData.isTutorialShowed[(int)TutorialManager.TUTO.MEMORY_CHARGE])
                            {
                                TutorialManager.Instance.StartTutorial((int)TutorialManager.TUTO.MEMORY_CHARGE);
                            }

                        }
                    }
                }
                else if (SculptureManager.Instance != null)
                {
                    // For example, stamina 1 shows the power-up button, while stamina 2 does not.
                    if (UserData.NowStamina <= 1 && isAdMovieCanPlay == true && TimeManager.Instance.IsAdMovieAvailable())
                    {
                        SculptureManager.Instance.SetActiveBuddhaPowerUnleashButton(true);
                        if (!UserData.isTutorialShowed[(int)TutorialManager.TUTO.NEXT_BUDDHA_STEP])
                        {
                            TutorialManager.Instance.StartTutorial((int)TutorialManager.TUTO.NEXT_BUDDHA_STEP);
                        }
                    }
                }
                break;

            case 3:
                Debug.Log(string.Empty + ad_name + ":準備失敗");
                DebugManager.Instance.debugOnGUIText2 = string.Empty + ad_name + ":準備失敗";
                break;

            case 4:
                Debug.Log(string.Empty + ad_name + ":再生開始");
                DebugManager.Instance.debugOnGUIText2 = string.Empty + ad_name + ":再生開始";
                isAdMovieCanPlay = false;
                break;

            case 5:
                Debug.Log(string.Empty + ad_name + ":再生完了 リロード");
                DebugManager.Instance.debugOnGUIText2 = string.Empty + ad_name + ":再生完了 リロード";
                // isAdMovieCanPlay stays false from status 4 until the next status 2.
                AfterMovieFinish();
                break;

            case 6:
                Debug.Log(string.Empty + ad_name + ":再生失敗　リロード");
                DebugManager.Instance.debugOnGUIText2 = string.Empty + ad_name + ":再生失敗 リロード";
                // After a failed playback the ad is reloaded and, outside the training phase, the
                // main-theme BGM is restarted as a coroutine on this object.
                adfurikunMovieRewardUtilityObject.reloadMovieReward();
                /// BGM
                if (!UserData.IsTrainingFase)
                {
                    StartCoroutine(SoundPlayManager.Instance.PlayMainthemeHoriBGM(0.3f));
                }
                break;

            default:

                // Any other status code, such as 1, is only logged and shown in the debug text.
                Debug.Log(vars[0] + ", " + vars[1] + ", " + vars[2]);

                DebugManager.Instance.debugOnGUIText2 = "MovieRewardCallback default:" + vars[0] + ", " + vars[1] + ", " + vars[2];
                break;
        }
    }

    /// <summary>
    /// It is public, so it can be called directly; the reward call comes first, then the utility is
    /// disposed and re-initialized in that order.
    /// </summary>
    public void AfterMovieFinish()
    {
        BuddhaPowerUnleashManager.Instance.DetectOracleAndBuddhaPowerUnleash();


        adfurikunMovieRewardUtilityObject.disposeResource();
        adfurikunMovieRewardUtilityObject.initializeMovieReward();
    }
}
