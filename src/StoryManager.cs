/*
 * Runs a paged story scene from rows in a CSV table, which are loaded once into a static list and
 * looked up by the current major ID, minor ID and page number. Each ProgressPage call, from a tap
 * or from the end of an effect, shows the row for nowPage and then advances nowPage. A normal row
 * builds a speech balloon and sets the characters and background. A special row can instead run a
 * flash, a white or purple fade, an encounter flash, a dialog or the staff roll. A new balloon
 * starts hidden, and Update sizes it a frame later once its text has a height. The fades and
 * flashes end in iTween or coroutine callbacks that call ProgressPage again, and flags block taps
 * until then. When no further row exists, the page buttons are replaced by a next-scene or
 * finish-tutorial button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Dortefen.PageFlow;

/// <summary>
/// Much of the page, balloon, blink and fade state is static, so it outlives this component; Awake
/// and Start reset only some of it.
/// </summary>
public class StoryManager : SingletonBehaviour<StoryManager>
{
    /// <summary>
    /// Factor applied to the RGB of the previous balloon's image. A white (1,1,1) balloon becomes
    /// (0.6,0.6,0.6). The three-argument Color constructor also sets alpha back to 1.
    /// </summary>
    private const float OLD_BALLOON_COLOR = 0.6f;
    public const string STORY_DATA_FILE_PATH = "Csv/StoryData";
    public const string STORY_SPRITE_PATH = "Sprite/Story/";
    /// <summary>
    /// Local y that the content is tweened or snapped to after a new balloon, after a tap catches
    /// up, and after a tap that scrolls back from older text.
    /// </summary>
    private const int CONTENT_DEFAULT_POSITION_Y = -290;
    private const int CONTENT_JUDGE_POSITION_Y = -500;
    private const int CONTENT_BEFORE_MOVE_POSITION_Y = -550;
    /// <summary>
    /// Tween durations in seconds: new-balloon scroll and scroll back to the newest text.
    /// </summary>
    private const float BALLOON_MOVE_SPEED = 0.5f;
    private const float OLD_BALLOON_MOVE_SPEED = 0.2f;
    /// <summary>
    /// Shake amplitude and duration, shared by the shout balloon shake and ShakeScreen.
    /// </summary>
    private const float SHAKE_RANGE_X = 40;
    private const float SHAKE_RANGE_Y = 30;
    private const float SHAKE_TIME = 0.5f;
    /// <summary>
    /// Resting local positions of the right and left talker parents. The enter animations start
    /// from x = ±800 and tween back to these x values.
    /// </summary>
    private const int RIGHT_TALKER_DEFAULT_POS_X = 157;
    private const int RIGHT_TALKER_DEFAULT_POS_Y = -298;
    private const int LEFT_TALKER_DEFAULT_POS_X = -157;
    private const int LEFT_TALKER_DEFAULT_POS_Y = -298;
    /// <summary>
    /// Extra pixels added to the text height to get the balloon image height. A shout balloon gets
    /// 100, so 96 px of text gives an image 196 tall instead of 176.
    /// </summary>
    private const int ADJUST_HEIGHT_DEFAULT = 80;
    private const int ADJUST_HEIGHT_SHOUT = 100;
    
    [SerializeField] private GameObject balloonPrefab;
    [SerializeField] private GameObject shoutBalloonPrefab;
    [SerializeField] private GameObject balloonParentObj;
    [SerializeField] private GameObject bodyPartsPrefab;
    [SerializeField] private GameObject ossanBodyPrefab;
    [SerializeField] private GameObject emotionPrefab;
    [SerializeField] private GameObject contentObj;

    /// <summary>
    /// Alpha of the blinking next-page icon. It is static, so it carries over between scenes until
    /// Awake resets it.
    /// </summary>
    private static float nowAlpha = 1f;
    /// <summary>
    /// Latest balloon and its next-page icon. BlinkNextPageIcon fills them by name lookup if they
    /// are null, and ChangeBalloonOld clears them when the balloon becomes old.
    /// </summary>
    private static GameObject newBalloonObj;
    private static GameObject nextPageObj;
    [SerializeField] private GameObject leftCharaObjectParent;
    private GameObject leftCharaObj;
    /// <summary>
    /// The type tag records which kind of prefab fills the left slot, so that ApplyImages can reuse
    /// it instead of recreating it.
    /// </summary>
    private CharaObjType leftCharaObjType;
    private GameObject leftCharaEmotionObj;
    [SerializeField] private GameObject rightCharaObjectParent;
    private GameObject rightCharaObj;
    /// <summary>
    /// Same as the left slot, for the right-hand character.
    /// </summary>
    private CharaObjType rightCharaObjType;
    private GameObject rightCharaEmotionObj;
    [SerializeField] private UnityEngine.UI.Image backgroundImage;

    /// <summary>
    /// Static cache of every story row. LoadStoryData fills it only while it is null, so the CSV is
    /// read once per process.
    /// </summary>
    private static List<StoryData> dataList;
    /// <summary>
    /// 1-based page to show on the next ProgressPage. It is usually incremented right after a page
    /// is shown, or inside the callback that ends an effect.
    /// </summary>
    public static int nowPage;
    /// <summary>
    /// True while a content scroll or balloon shake tween runs. A tap in that state finishes the
    /// motion at once and does not advance the page.
    /// </summary>
    public static bool isITweenMoving = false;
    /// <summary>
    /// Signed per-frame step for nowAlpha. Its sign flips when the alpha hits 0 or 1.
    /// </summary>
    private static float addAlpha;
    [SerializeField] private Color balloonColor1;
    [SerializeField] private Color balloonColor2;
    [SerializeField] private Color balloonColor3;
    [SerializeField] private GameObject skipButton;
    [SerializeField] private Color purpleFadeColor;
    /// <summary>
    /// Blink step per frame. Going from 1 to below 0 takes 34 frames (1 - 34 × 0.03 = -0.02), and
    /// the value is then clamped to 0.
    /// </summary>
    private float ALPHA_SPEED = 0.03f;
    [SerializeField] private GameObject tutorialArrow;
    [SerializeField] private Image fadeImage;
    [SerializeField] private GameObject fadeObject;
    [SerializeField] private Sprite[] storyBackgroundSprites;
    [SerializeField] private GameObject backgroundMaskObject;

    private static string nowBGMName = string.Empty;
    /// <summary>
    /// Frames counted since CreateBalloon cleared isAdjusted. Update resizes only once the count
    /// passes 1, so the text layout has had a frame to compute its height.
    /// </summary>
    private static int notAdjustedCount = 0;
    private static bool isAdjusted = true;
    /// <summary>
    /// Cached LayoutElement.minHeight of the newest balloon. It is meaningful only after
    /// AdjustBalloonSize has run.
    /// </summary>
    private float lastBalloonHeight = 0;
    /// <summary>
    /// While above zero, each ProgressPage spends one count and ignores the fadeObject gate. At
    /// zero, an active fadeObject blocks the tap.
    /// </summary>
    private int ignoreInputIgnoreCount = 0;
    
    private static bool isWhiteOuted = false;
    /// <summary>
    /// These flags block ProgressPage while any fade runs. The purple fades reuse the white ones.
    /// </summary>
    private static bool iswhiteOuting = false;
    private static bool isWhiteIning = false;

    [SerializeField]
    public GameObject scrollViewObject;
    /// <summary>
    /// Makes ClearAllBalloons act at most once. Start clears it.
    /// </summary>
    private bool isBalloonDestroyed = false;

    [SerializeField]
    private UnityEngine.UI.ScrollRect scrollViewsScrollRect;

    /// <summary>
    /// Padding currently in use: CreateBalloon picks default or shout, and Update and
    /// AdjustBalloonSize read it.
    /// </summary>
    private int nowAdjustHeight = ADJUST_HEIGHT_DEFAULT;

    [SerializeField]
    private GameObject[] shareButtonObjects;

    /// <summary>
    /// Reuses one field to avoid a new Vector2 per call. Vector2 is a struct, so callers still
    /// receive a copy.
    /// </summary>
    private Vector2 tempVec = Vector2.zero;
    private Vector2 SetVector2(float x, float y){
        tempVec.x = x;
        tempVec.y = y;
        return tempVec;
    }

    /// <summary>
    /// Kind of prefab in a character slot: the three branches of ApplyImages tag their object with
    /// IK, BodyParts and Ossan respectively.
    /// </summary>
    private enum CharaObjType
    {
        IK,
        BodyParts,
        Ossan
    }

    /// <summary>
    /// Resets the static tween and blink state, because statics outlive a reload of the scene.
    /// </summary>
    void Awake()
    {
        isITweenMoving = false;
        nowAlpha = 1f;
        addAlpha = -ALPHA_SPEED;
    }
    
    // Use this for initialization
    void Start()
    {
        notAdjustedCount = 0;
        isAdjusted = true;
        nowPage = 1;
        isBalloonDestroyed = false;

        Init();
        ProgressPage();
        SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Story);

        Casual.Advertisements.AdManager.Instance.InterstitialIntervalDecrement();
        
        // Show skip button, when debug mode
        if (SingletonBehaviour<DebugManager>.Instance.IsDebugVisibleMode())
        {
            // The debug button is shown here, but CheckAndShowSkipButton on page 1 sets the skip
            // button's visibility again.
            skipButton.SetActive(true);
        }
    }
    
    /// <summary>
    /// Runs the icon blink every frame, then finishes a pending balloon: on the second frame after
    /// CreateBalloon, it sizes the balloon and restores the y scale that was created as 0.
    /// </summary>
    void Update()
    {
        BlinkNextPageIcon();

        if (isAdjusted != true)
        {
            notAdjustedCount++;
            if (notAdjustedCount > 1 && newBalloonObj != null)
            {
                AdjustBalloonSize();
                newBalloonObj.transform.localScale = new Vector3(1f, 1f, 1f);

                // Only default-height balloons jump the content to a start position; shout
                // balloons were already snapped to the default y in CreateBalloon.
                if (nowAdjustHeight == ADJUST_HEIGHT_DEFAULT)
                {
                    SetBalloonStartPosition();
                }
            }
        }
    }
    
    /// <summary>
    /// Advances the story by one step. It is called from taps, from Start, and from the ends of
    /// flashes and fades. The guards below drop the call while the staff roll, a popup or a fade is
    /// active.
    /// </summary>
    public void ProgressPage()
    {
        // Ignore input when StaffRoll is moving
        if (SingletonBehaviour<StaffRollManager>.Instance.isScrollViewMoving || SingletonBehaviour<StaffRollManager>.Instance.isStaffRollMoving)
        {
            return;
        }
        
        // Ignore input when Popup is created
        if (PopupManager.isPopupCreated)
        {
            return;
        }
        
        // Ignore input while going whiteIn
        if (isWhiteIning)
        {
            return;
        }
        
        // Ignore input while going whiteOut
        if (iswhiteOuting)
        {
            return;
        }
        
        // A pending ignore count lets one call through even with the fade overlay shown. Otherwise
        // a visible fadeObject means a flash or fade is still running.
        if (ignoreInputIgnoreCount > 0)
        {
            ignoreInputIgnoreCount--;
        }
        else
        {
            if(fadeObject.activeSelf)
            {
                return;
            }
        }
        
        // A tap during a scroll or shake skips to the end state instead of advancing. It snaps the
        // content to y = -290, restores Elastic scrolling that CreateBalloon set to Unrestricted,
        // and stops the balloon and screen shakes. It also re-centres this object, which
        // ShakeScreen moves.
        if (isITweenMoving)
        {
            iTween.Stop(contentObj);
            contentObj.transform.localPosition = new Vector3(contentObj.transform.localPosition.x, CONTENT_DEFAULT_POSITION_Y);
            isITweenMoving = false;
            scrollViewsScrollRect.movementType = ScrollRect.MovementType.Elastic;

            iTween.Stop(newBalloonObj);
            iTween.Stop(gameObject);
            gameObject.transform.localPosition = Vector2.zero;
        }
        else
        {
            // Show old text and stop content
            if(contentObj.transform.localPosition.y < -319) {
                Debug.Log("y:" + contentObj.transform.localPosition.y);
                isITweenMoving = true;
                iTween.MoveTo(contentObj, iTween.Hash("y", CONTENT_DEFAULT_POSITION_Y, "easeType", iTween.EaseType.easeInSine, "time", OLD_BALLOON_MOVE_SPEED, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "OnCompleteHandlerStory", "oncompletetarget", contentObj));
                
            }
            else {
                // StoryData exists
                if (GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage) != null)
                {
                    // A row exists for the current page. A missing row takes the else branch,
                    // which swaps in the scene buttons.
                    StoryData data = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
                    // An empty bgm column keeps the current music. Any other value stops it, and
                    // "None" leaves the music silent instead of starting a new track.
                    nowBGMName = data.bgmName;
                    
                    // Show skip button, when reading first time
                    if (nowPage == 1)
                    {
                        CheckAndShowSkipButton(data);
                    }
                    
                    // show tutorial
                    if (!data.IsMatchSpecialType(StoryData.SpecialType.Tutorial1) 
                        && !data.IsMatchSpecialType(StoryData.SpecialType.Tutorial2)
                        && !data.IsMatchSpecialType(StoryData.SpecialType.Tutorial3))
                    {
                        tutorialArrow.SetActive(false);
                    }                  
                    
                    // bgm
                    if (nowBGMName.Length > 0)
                    {
                        Dortefen.PageFlow.SoundManager.Instance.StopBGM();
                        
                        if(nowBGMName.CompareTo("None") != 0)
                        {
                            StartCoroutine(SingletonBehaviour<SoundPlayManager>.Instance.PlayBGMWithName(nowBGMName));
                        }
                    }
                    
                    // flash
                    if (data.IsMatchSpecialType(StoryData.SpecialType.Flash))
                    {
                        Debug.Log("Flash");
                        StartFlashShort();
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.WhiteOut))
                    {
                        Debug.Log("WhiteOut");
                        // The page is not incremented here. EndWhiteOut increments it when the
                        // fade completes.
                        StartWhiteOut();
                        return;
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.WhiteIn))
                    {
                        Debug.Log("WhiteIn");
                        // Images for this row are applied under the white overlay, and EndWhiteIn
                        // calls ProgressPage to show the following page.
                        StartWhiteIn();
                        ApplyImages(data);
                        nowPage++;
                        return;
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.PurpleOut))
                    {
                        Debug.Log("PurpleOut");
                        StartPurpleOut();
                        return;
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.Encount))
                    {
                        Debug.Log("Encount");
                        StartEncountFlash();
                        return;
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.Review))
                    {
                        Debug.Log("Review");
                        // If the review dialog was turned off, the page is consumed silently and
                        // the next tap shows the following row. The end-of-data check below is not
                        // reached in that case.
                        if (!UserData.neverShowReviewDialog)
                        {
                            SingletonBehaviour<CommonUtil>.Instance.ShowReviewDialog();
                        }
                        else
                        {
                            nowPage++;
                            return;
                        }
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.Share))
                    {
                        Debug.Log("Share");
                        SingletonBehaviour<CommonUtil>.Instance.ShowStoryShare();
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.StaffRoll))
                    {
                        Debug.Log("StaffRoll");
                        // The page is not incremented, and further taps are dropped by the
                        // StaffRollManager guard at the top while it scrolls.
                        SingletonBehaviour<StaffRollManager>.Instance.ShowStaffRoll();
                        SetShareButtonActive(false);
                        return;
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.Tutorial1)) {
                        // The three tutorial branches return before the end-of-data check, so
                        // reaching the end on one of these pages does not switch the buttons.
                        tutorialArrow.SetActive(true);
                        CreateBalloon(data);
                        ApplyImages(data);
                        nowPage++;
                        return;
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.Tutorial2)) {
                        tutorialArrow.SetActive(true);
                        CreateBalloon(data);
                        ApplyImages(data);
                        nowPage++;
                        return;
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.Tutorial3)) {
                        tutorialArrow.SetActive(true);
                        CreateBalloon(data);
                        ApplyImages(data);
                        nowPage++;
                        return; 
                    }
                    else
                    if (data.IsMatchSpecialType(StoryData.SpecialType.BoseStore))
                    {
                        Debug.Log("BoseStore");
                        SingletonBehaviour<CommonUtil>.Instance.ShowBoseStoreDialog();
                        // The balloon history is wiped once; later BoseStore rows leave the
                        // content alone until the next scene.
                        ClearAllBalloons();
                        ApplyImages(data);
                        nowPage++;
                        return; 
                    }
                    else
                    {
                        CreateBalloon(data);
                        ApplyImages(data);
                    }
                    nowPage++;
                    
                    // check next data
                    if (GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage) == null)
                    {
                        StartCoroutine(SwitchPageButtonToSceneButton());
                    }
                }
                else
                {
                    // Reached when a page number has no row, such as a gap in the table or an ID
                    // that is not present.
                    Debug.Log("null Major:" + UserData.NowStoryMajorID + ", Minor:" + UserData.NowStoryMinorID + ", Page:" + nowPage);
                    StartCoroutine(SwitchPageButtonToSceneButton());
                }
            }
        }
    }
    
    // First accessed
    private void Init()
    {
        LoadStoryData();
        
        Debug.Log("MainGameManager.NowGameState:" + MainGameManager.NowGameState);
        
        
        switch (MainGameManager.NowGameState)
        {
            // After training
            case MainGameManager.GameState.Training:
                MainGameManager.NowGameState = MainGameManager.GameState.StoryAfterTraining;               
                break;
            
            case MainGameManager.GameState.Sculpture:
                break;
        }
    }

    /// <summary>
    /// Loads only while the cache is empty. Whatever LoadData returns, including the rows read
    /// before a parse error, stays cached for the rest of the process.
    /// </summary>
    public void LoadStoryData()
    {
        if (dataList == null)
        {
            dataList = new List<StoryData>();
            dataList = LoadData(STORY_DATA_FILE_PATH);
        }
    }
    
    /// <summary>
    /// Linear scan that returns the first row matching all three IDs, or null. With duplicate keys,
    /// the earlier row in the file wins. LoadStoryData must have run first.
    /// </summary>
    public StoryData GetData(int major, int minor, int page)
    {
        StoryData hitData = null;
        
        foreach(StoryData data in dataList)
        {
            if (major == data.majorID && minor == data.minorID && page == data.pageID)
            {
                hitData = data;
                break;
            }
        }
        return hitData;
    }

    /// <summary>
    /// Reads 16 columns per row in a fixed order: major, minor and page IDs; text; right-talking
    /// flag; left head, body and emotion; right head, body and emotion; background; special type;
    /// shout flag; text colour; BGM. Any exception, such as a non-numeric ID or a short row, ends
    /// the loop. The rows already added are still returned, and the error is logged with the line
    /// number and text.
    /// </summary>
    private List<StoryData> LoadData(string filePath)
    {
        var retList = new List<StoryData>();

        int lineNo = 0;
        string lineStr = string.Empty;
        try
        {
            var rows = Casual.CSVReader.ReadCsv(filePath);

            foreach (var row in rows)
            {
                // column number of read columns
                int col = 0;
                lineNo++;
                lineStr = string.Join(",", row.ToArray());

                var data = new StoryData();
                data.majorID = int.Parse(row[col++]);
                data.minorID = int.Parse(row[col++]);
                data.pageID = int.Parse(row[col++]);
                data.text = CommonUtil.ParseLinebreak(row[col++]);
                // TryParse leaves the flag false for an empty or unrecognised value instead of
                // failing the row.
                bool.TryParse(row[col++], out data.isRightTalking);
                data.leftHeadImage = row[col++];
                data.leftBodyImage = row[col++];
                data.leftEmotion = row[col++];
                data.rightHeadImage = row[col++];
                data.rightBodyImage = row[col++];
                data.rightEmotion = row[col++];
                data.backgroundImage = row[col++];
                data.specialType = row[col++];

                // An empty shout column still advances col, so the text colour and BGM columns
                // stay aligned.
                if (row[col] != null && row[col].Length > 0)
                {
                    bool.TryParse(row[col++], out data.isShout);
                }
                else
                {
                    data.isShout = false;
                    col++;
                }
                
                data.textColor = row[col++];
                data.bgmName = row[col++];

                retList.Add(data);
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError("loadData:line=[" + lineNo + "], lineStr=[" + lineStr + "], stackTrace=[" + ex.StackTrace + "]");
        }

        return retList;
    }
    
    /// <summary>
    /// Appends the balloon for a row and starts the scroll or shake that shows it. Its size is
    /// fixed later by Update.
    /// </summary>
    private void CreateBalloon(StoryData data) {
        scrollViewsScrollRect.movementType = UnityEngine.UI.ScrollRect.MovementType.Unrestricted;
        // Tutorial rows show only one balloon at a time. Other stories keep the history and dim
        // the previous balloon.
        if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL) {
            Destroy (newBalloonObj);
        } else {
            ChangeBalloonOld();
        }

        if (data.isShout)
        {
            newBalloonObj = InstantiateManager.Instantiate(balloonParentObj, shoutBalloonPrefab);
            // The name is what FindBalloonObjects searches for. ChangeBalloonOld renames the
            // balloon before it is replaced, so the search finds the newest one.
            newBalloonObj.name = "Balloon";
        }
        else
        {
            newBalloonObj = InstantiateManager.Instantiate(balloonParentObj, balloonPrefab);
        }
        
        // A y scale of 0 and a minHeight of 0 hide the balloon and its layout space until
        // AdjustBalloonSize sets the real height.
        newBalloonObj.transform.localScale = new Vector3(1f, 0f, 1f);
        newBalloonObj.GetComponent<UnityEngine.UI.LayoutElement>().minHeight = 0;

        ChangeNewBalloonColor(data);
        // Fills placeholders. The rank lookup index is NowRank + (TransmigrationCount % 3) × 10,
        // so rank 4 with 5 transmigrations reads rank entry 4 + 2 × 10 = 24.
        string orgStr = data.text.Replace("{$partsname}", MuscleDataManager.Instance.GetData(UserData.nowBattlingEnemyMuscleID).originalMuscleName);
        int transCount = UserData.TransmigrationCount % 3;
        orgStr = orgStr.Replace("{$rankname}", RankManager.Instance.GetData(UserData.NowRank + transCount * 10).rankName);
        newBalloonObj.GetComponentInChildren<Text>().text = CommonUtil.TextForming(orgStr, newBalloonObj.GetComponentInChildren<Text>());

        if (data.isRightTalking)
        {
            // Mirrors the balloon image horizontally for the right-hand speaker.
            newBalloonObj.transform.Find("Image").localScale = new Vector3(-1f,1f);
        }

        // Set before either tween, so a tap during the delay or motion takes the catch-up branch
        // in ProgressPage.
        isITweenMoving = true;
        // shake
        if (data.isShout)
        {
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeShake();
            
            // A shout balloon does not scroll: the content snaps to the default y and the balloon
            // shakes after a 0.1 s delay.
            contentObj.transform.localPosition = new Vector3(0, CONTENT_DEFAULT_POSITION_Y);

            iTween.ShakePosition(newBalloonObj ,iTween.Hash("amount", new Vector3(SHAKE_RANGE_X, SHAKE_RANGE_Y),"islocal", true, "time", SHAKE_TIME, "delay", 0.1f, "looptype", iTween.LoopType.none,  "oncomplete", "OnCompleteHandlerStory", "oncompletetarget", newBalloonObj));
            nowAdjustHeight = ADJUST_HEIGHT_SHOUT;
        }
        else
        {
            SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMoji();
            iTween.MoveTo(contentObj, iTween.Hash("y", CONTENT_DEFAULT_POSITION_Y, "easeType", iTween.EaseType.easeInSine, "time", BALLOON_MOVE_SPEED, "loopType", iTween.LoopType.none, "delay", 0.1f, "islocal", true, "oncomplete", "OnCompleteHandlerStory", "oncompletetarget", contentObj));
            nowAdjustHeight = ADJUST_HEIGHT_DEFAULT;
        }
        // Starts the Update countdown that resizes the balloon on the second following frame.
        notAdjustedCount = 0;
        isAdjusted = false;
    }
    
    /// <summary>
    /// Places the content so that the newest balloon starts out of view before the scroll brings it
    /// up. With a height of 200, the target y is -497. Content at -290 is above -447, so it jumps
    /// to -497. Content at -480 is left alone.
    /// </summary>
    private void SetBalloonStartPosition()
    {
        UpdateLastBalloonHeight();
        float judgeContentY;
        // content move up
        judgeContentY = -lastBalloonHeight - 297;

        if (contentObj.transform.localPosition.y > judgeContentY + 50)
        {
            contentObj.transform.localPosition = new Vector3(0, judgeContentY);
        }
    }

    /// <summary>
    /// Dims and renames the current balloon so that it stays as history. Both references are
    /// cleared only when the icon was found; CreateBalloon assigns a new balloon right after in
    /// either case.
    /// </summary>
    private void ChangeBalloonOld() {
        if (newBalloonObj != null) {
            Color colorWithAlpha = newBalloonObj.GetComponentInChildren<UnityEngine.UI.Image>().color;
            newBalloonObj.GetComponentInChildren<UnityEngine.UI.Image>().color = new Color(colorWithAlpha.r * OLD_BALLOON_COLOR, colorWithAlpha.g * OLD_BALLOON_COLOR, colorWithAlpha.b * OLD_BALLOON_COLOR);

            newBalloonObj.name = "OldBalloon";
        }
        
        if (nextPageObj != null) {
            nextPageObj.SetActive(false);

            newBalloonObj = null;
            nextPageObj = null;
        }
    }

    /// <summary>
    /// Colours the balloon image and text. With no colour column, the default is balloonColor3,
    /// overridden by the speaker's membership in the colour lists; a name in both lists ends up
    /// with colour 2 because it is checked last. An explicit column maps White, Green and Purple to
    /// colours 1, 2 and 3, and any other word gives colour 1.
    /// </summary>
    private void ChangeNewBalloonColor(StoryData data)
    {
        string targetCharacter = string.Empty;
        
        if(data.isRightTalking)
        {
            targetCharacter = data.rightBodyImage;
        }
        else
        {
            targetCharacter = data.leftBodyImage;
        }

        if(string.IsNullOrEmpty(data.textColor))
        {
            newBalloonObj.GetComponentInChildren<UnityEngine.UI.Image>().color = balloonColor3;
            newBalloonObj.GetComponentInChildren<UnityEngine.UI.Text>().color = balloonColor3;

            if (System.Array.IndexOf(StoryConst.balloonColor1Characters, targetCharacter) >= 0)
            {
                newBalloonObj.GetComponentInChildren<UnityEngine.UI.Image>().color = balloonColor1;
                newBalloonObj.GetComponentInChildren<UnityEngine.UI.Text>().color = balloonColor1;
            }

            if (System.Array.IndexOf(StoryConst.balloonColor2Characters, targetCharacter) >= 0)
            {
                newBalloonObj.GetComponentInChildren<UnityEngine.UI.Image>().color = balloonColor2;
                newBalloonObj.GetComponentInChildren<UnityEngine.UI.Text>().color = balloonColor2;
            }
        }
        else
        {
            Color color = balloonColor1;

            if (data.textColor == "White")
            {
                color = balloonColor1;
            }
            else if (data.textColor == "Green")
            {
                color = balloonColor2;
            }
            else if (data.textColor == "Purple")
            {
                color = balloonColor3;
            }

            newBalloonObj.GetComponentInChildren<UnityEngine.UI.Image>().color = color;
            newBalloonObj.GetComponentInChildren<UnityEngine.UI.Text>().color = color;
        }
    }
    
    /// <summary>
    /// Finds the balloon by its object name and its icon under the Text/NextPage child path. It
    /// returns early while no object named "Balloon" exists.
    /// </summary>
    private void FindBalloonObjects()
    {
        if (GameObject.Find("Balloon") == null)
        {
            return;
        }
        newBalloonObj = GameObject.Find("Balloon").gameObject;
        
        if (newBalloonObj == null)
        {
            Debug.Log("Balloon == null");
        }
        GameObject textObj = newBalloonObj.transform.Find("Text").gameObject;
        nextPageObj = textObj.transform.Find("NextPage").gameObject;
        
        if (nextPageObj == null)
        {
            Debug.Log("nextPageObj == null");
        }
    }
    
    /// <summary>
    /// Ping-pongs the icon alpha between 0 and 1 by ALPHA_SPEED each frame, looking up the objects
    /// first if either reference is missing.
    /// </summary>
    private void BlinkNextPageIcon() {
        if (nextPageObj == null || newBalloonObj == null)
        {
            FindBalloonObjects();
        }

        if (nextPageObj == null)
        {
            return;
        }

        nextPageObj.gameObject.GetComponent<Image>().color = new Color(1f,1f,1f, nowAlpha);
        nowAlpha += addAlpha;
        if (nowAlpha > 1f)
        {
            nowAlpha = 1f;
            addAlpha = -ALPHA_SPEED;
        }
        if (nowAlpha < 0)
        {
            nowAlpha = 0;
            addAlpha = ALPHA_SPEED;
        }
    }

    /// <summary>
    /// Waits 0.5 s, hides whichever page buttons exist, and shows a finish-tutorial or next-scene
    /// button under both the Button and ScrollView parents.
    /// </summary>
    private IEnumerator SwitchPageButtonToSceneButton() {
        yield return new WaitForSeconds(0.5f);

        if (GameObject.Find("NextPageButtonA") != null) {
            GameObject.Find("NextPageButtonA").gameObject.SetActive(false);
        }

        if (GameObject.Find("NextPageButtonB") != null) {
            GameObject.Find("NextPageButtonB").gameObject.SetActive(false);
        }

        GameObject tempObj;

        if (UserData.NowStoryMajorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL) {
            tempObj = GameObject.Find ("UIScreenParent/UI_Story/UIParent/Button");
            tempObj.transform.Find ("FinishTutorialButton").gameObject.SetActive (true);

            tempObj = GameObject.Find ("UIScreenParent/UI_Story/UIParent/ScrollView");
            tempObj.transform.Find ("FinishTutorialButton").gameObject.SetActive (true);
        } else {
            tempObj = GameObject.Find ("UIScreenParent/UI_Story/UIParent/Button");
            tempObj.transform.Find ("NextSceneButton").gameObject.SetActive (true);

            tempObj = GameObject.Find ("UIScreenParent/UI_Story/UIParent/ScrollView");
            tempObj.transform.Find ("NextSceneButton").gameObject.SetActive (true);
        }
    }

	/// <summary>
	/// Updates each character slot from the row. An empty body name destroys that slot. A
	/// body-parts name, "Ossan" and any other name each use their own prefab. The object is reused
	/// while the slot keeps the same kind and is recreated when the kind changes. Left-side objects
	/// are mirrored with an x scale of -1. Afterwards it sets emotions, the background and the
	/// entry or exit motion.
	/// </summary>
	private void ApplyImages(StoryData data) {
		Debug.Log ("ID:" + UserData.NowStoryMajorID + "," + UserData.NowStoryMinorID + ",:" + nowPage);

        if(data == null)
        {
            return;
        }
        
		Debug.Log ("[ApplyImages]" + data);
		if (! string.IsNullOrEmpty (data.leftBodyImage)) {
			if (System.Array.IndexOf (StoryConst.bodyPartsDataNames, data.leftBodyImage) >= 0) {
				if (leftCharaObj == null || (leftCharaObjType != CharaObjType.BodyParts)) {
					Destroy (leftCharaObj);
					leftCharaObj = InstantiateManager.Instantiate (leftCharaObjectParent, bodyPartsPrefab);
                    UnityEngine.UI.Image chestImage = leftCharaObj.GetComponent<UnityEngine.UI.Image> ();
                    chestImage.sprite = BodyPartsDataNameToSprite (data.leftBodyImage);
					chestImage.SetNativeSize ();
                    leftCharaObj.transform.localPosition = Vector3.zero;
                    leftCharaObj.transform.localScale = new Vector3 (-1f, 1f, 1f);
				} else {
					Debug.Log (string.Empty + leftCharaObj.name);
                    UnityEngine.UI.Image chestImage = leftCharaObj.GetComponent<UnityEngine.UI.Image> ();
                    chestImage.sprite = BodyPartsDataNameToSprite (data.leftBodyImage);
					chestImage.SetNativeSize ();
				}
                leftCharaObjType = CharaObjType.BodyParts;


			} else if (data.leftBodyImage == "Ossan") {
				if (leftCharaObj == null || (leftCharaObjType != CharaObjType.Ossan)) {
					Destroy (leftCharaObj);
					leftCharaObj = InstantiateManager.Instantiate (leftCharaObjectParent, ossanBodyPrefab);
					leftCharaObj.transform.localPosition = Vector3.zero;
					leftCharaObj.transform.localScale = new Vector3 (-1f, 1f, 1f);
				}
                leftCharaObjType = CharaObjType.Ossan;


			} else {
				// For this kind, a reused object only gets its images reapplied, even when the
				// character ID differs from the previous page.
				int charaId = GetCharaIdFromStringName (data.leftBodyImage);
				if (leftCharaObj == null || (leftCharaObjType != CharaObjType.IK)) {
					Destroy (leftCharaObj);
                    var storyTalkerObj = GetStoryTalkerObjectFromImageName(data.leftBodyImage);
                    leftCharaObj = InstantiateManager.Instantiate(leftCharaObjectParent, storyTalkerObj);
					ResourceManager.Instance.ApplyMultiJointCharaImages (leftCharaObj, charaId);
					leftCharaObj.transform.localPosition = Vector3.zero;
					leftCharaObj.transform.localScale = new Vector3 (-1f, 1f, 1f);
				} else {
					ResourceManager.Instance.ApplyMultiJointCharaImages (leftCharaObj, charaId);
				}

                if (charaId == (int)CommonConst.CharacterID.Trainer) {
                    //背骨動かすとうまく動かないので首から生やしておく
                    string headStr = string.IsNullOrEmpty (data.leftHeadImage) ? "Face_Default" : "Face_" + data.leftHeadImage;
                    ResourceManager.Instance.SetImageToOnotherPosition (leftCharaObj, "kinnikuanime/Chest/Head", headStr, charaId);
                }

                leftCharaObjType = CharaObjType.IK;
            }
		} else {
            Destroy(leftCharaObj);
        }

		if (! string.IsNullOrEmpty (data.rightBodyImage)) {
			if (System.Array.IndexOf (StoryConst.bodyPartsDataNames, data.rightBodyImage) >= 0) {
				if (rightCharaObj == null || (rightCharaObjType != CharaObjType.BodyParts)) {
					Destroy (rightCharaObj);
					rightCharaObj = InstantiateManager.Instantiate (rightCharaObjectParent, bodyPartsPrefab);
                    UnityEngine.UI.Image chestImage = rightCharaObj.GetComponent<UnityEngine.UI.Image> ();
                    chestImage.sprite = BodyPartsDataNameToSprite (data.rightBodyImage);
					chestImage.SetNativeSize ();
                    rightCharaObj.transform.localPosition = Vector3.zero;
                    rightCharaObj.transform.localScale = Vector3.one;
				} else {
					Debug.Log (string.Empty + rightCharaObj.name);
                    UnityEngine.UI.Image chestImage = rightCharaObj.GetComponent<UnityEngine.UI.Image> ();
                    chestImage.sprite = BodyPartsDataNameToSprite (data.rightBodyImage);
					chestImage.SetNativeSize ();
				}
                rightCharaObjType = CharaObjType.BodyParts;


			} else if (data.rightBodyImage == "Ossan") {
				if (rightCharaObj == null || (rightCharaObjType != CharaObjType.Ossan)) {
					Destroy (rightCharaObj);
					rightCharaObj = InstantiateManager.Instantiate (rightCharaObjectParent, ossanBodyPrefab);
					rightCharaObj.transform.localPosition = Vector3.zero;
					rightCharaObj.transform.localScale = new Vector3 (-1f, 1f, 1f);
				}
                rightCharaObjType = CharaObjType.Ossan;



			} else {
				int charaId = GetCharaIdFromStringName (data.rightBodyImage);
				if (rightCharaObj == null || (rightCharaObjType != CharaObjType.IK)) {
					Destroy (rightCharaObj);
                    var storyTalkerObj = GetStoryTalkerObjectFromImageName(data.rightBodyImage);
                    rightCharaObj = InstantiateManager.Instantiate(rightCharaObjectParent, storyTalkerObj);
					ResourceManager.Instance.ApplyMultiJointCharaImages (rightCharaObj, charaId);
					rightCharaObj.transform.localPosition = Vector3.zero;
					rightCharaObj.transform.localScale = Vector3.one;
				} else {
					ResourceManager.Instance.ApplyMultiJointCharaImages (rightCharaObj, charaId);
				}

                if (charaId == (int)CommonConst.CharacterID.Trainer) {
                    //背骨動かすとうまく動かないので首から生やしておく
                    string headStr = string.IsNullOrEmpty (data.rightHeadImage) ? string.Empty : "Face_" + data.rightHeadImage;
                    ResourceManager.Instance.SetImageToOnotherPosition (rightCharaObj, "kinnikuanime/Chest/Head", headStr, charaId);
                }

                rightCharaObjType = CharaObjType.IK;
            }
		} else {
            Destroy(rightCharaObj);
        }

        // Runs after both slots are set, because emotions attach to each character's EmotionPoint
        // parent.
        SetEmotion(data);

        // background
        if(data.backgroundImage == "Black")
        {
            backgroundImage.sprite = null;
            backgroundImage.color = new Color(0f, 0f, 0f, 1f);

            backgroundMaskObject.SetActive(false);
        }
        else if(data.backgroundImage == "None")
        {
            backgroundImage.sprite = null;
            backgroundImage.color = Color.clear;
            
            backgroundMaskObject.SetActive(false);
        }
        else if(data.backgroundImage.Length > 0)
        {
            backgroundImage.sprite = GetStoryBackgroundSpriteFromImageName(data.backgroundImage);
            backgroundImage.color = new Color(1f, 1f, 1f, 1f);
            
            if (data.backgroundImage.Contains("Background"))
            {
                backgroundMaskObject.SetActive(true);
            }
            else
            {
                backgroundMaskObject.SetActive(false);
            }
        }

		// Motion specials for the right slot: escape slides off to x 800 in 0.3 s; tackle moves
		// toward the centre and then runs ShakeScreen; enter starts at x 800 and slides in;
		// otherwise the parent snaps to its resting position. Escape and tackle start from
		// wherever the parent currently is.
		if (rightCharaObj != null) {
			if (data.IsMatchSpecialType (StoryData.SpecialType.useEscapeRight) || data.IsMatchSpecialType (StoryData.SpecialType.useEscapeBoth)) {
				rightCharaObj.transform.localScale = new Vector3 (-1f, 1f);
				iTween.MoveTo (rightCharaObjectParent, iTween.Hash ("x", 800, "easeType", iTween.EaseType.easeInCubic, "time", 0.3f, "loopType", iTween.LoopType.none, "islocal", true));
			} else if (data.IsMatchSpecialType (StoryData.SpecialType.useTackleRight)) {
				rightCharaObj.transform.localScale = new Vector3 (1f, 1f);
				// The tackle chain is ShakeScreen, then StartFlashShort, then EndFlash, which
				// calls ProgressPage, so a tackle page advances to the next row by itself.
				iTween.MoveTo (rightCharaObjectParent, iTween.Hash ("x", -68, "easeType", iTween.EaseType.easeInCubic, "time", 0.5f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "ShakeScreen", "oncompletetarget", gameObject));
			} else if (data.IsMatchSpecialType (StoryData.SpecialType.useEnterRight) || data.IsMatchSpecialType (StoryData.SpecialType.useEnterBoth)) {
				rightCharaObj.transform.localScale = new Vector3 (1f, 1f);
				rightCharaObjectParent.transform.localPosition = new Vector3 (800, RIGHT_TALKER_DEFAULT_POS_Y);
				iTween.MoveTo (rightCharaObjectParent, iTween.Hash ("x", RIGHT_TALKER_DEFAULT_POS_X, "easeType", iTween.EaseType.easeInCubic, "time", 0.5f, "loopType", iTween.LoopType.none, "islocal", true));
			} else {
				rightCharaObj.transform.localScale = new Vector3 (1f, 1f);
				rightCharaObjectParent.transform.localPosition = new Vector3 (RIGHT_TALKER_DEFAULT_POS_X, RIGHT_TALKER_DEFAULT_POS_Y);
			}
		}

		// Same motions mirrored for the left slot, toward x -800 and 68.
		if (leftCharaObj != null) {
			if (data.IsMatchSpecialType (StoryData.SpecialType.useEscapeLeft) || data.IsMatchSpecialType (StoryData.SpecialType.useEscapeBoth)) {
				leftCharaObj.transform.localScale = new Vector3 (1f, 1f);
				iTween.MoveTo (leftCharaObjectParent, iTween.Hash ("x", -800, "easeType", iTween.EaseType.easeInCubic, "time", 0.3f, "loopType", iTween.LoopType.none, "islocal", true));
			} else if (data.IsMatchSpecialType (StoryData.SpecialType.useTackleLeft)) {
				leftCharaObj.transform.localScale = new Vector3 (-1f, 1f);
				iTween.MoveTo (leftCharaObjectParent, iTween.Hash ("x", 68, "easeType", iTween.EaseType.easeInCubic, "time", 0.5f, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "ShakeScreen", "oncompletetarget", gameObject));
			} else if (data.IsMatchSpecialType (StoryData.SpecialType.useEnterLeft) || data.IsMatchSpecialType (StoryData.SpecialType.useEnterBoth)) {
				leftCharaObj.transform.localScale = new Vector3 (-1f, 1f);
				leftCharaObjectParent.transform.localPosition = new Vector3 (-800, LEFT_TALKER_DEFAULT_POS_Y);
				iTween.MoveTo (leftCharaObjectParent, iTween.Hash ("x", LEFT_TALKER_DEFAULT_POS_X, "easeType", iTween.EaseType.easeInCubic, "time", 0.5f, "loopType", iTween.LoopType.none, "islocal", true));
			} else {
				leftCharaObj.transform.localScale = new Vector3 (-1f, 1f);
				leftCharaObjectParent.transform.localPosition = new Vector3 (LEFT_TALKER_DEFAULT_POS_X, LEFT_TALKER_DEFAULT_POS_Y);
			}
        }
    }
    
    /// <summary>
    /// Called by name from the tackle tween. It shakes this object and then flashes; a tap during
    /// the shake re-centres the object in ProgressPage.
    /// </summary>
    private void ShakeScreen()
    {
        iTween.ShakePosition(this.gameObject ,iTween.Hash("amount", new Vector3(SHAKE_RANGE_X, SHAKE_RANGE_Y),"islocal", true, "time", SHAKE_TIME, "delay", 0.001f, "looptype", iTween.LoopType.none,  "oncomplete", "StartFlashShort", "oncompletetarget", gameObject));
    }
    
    /// <summary>
    /// Decides the skip button on page 1, with later checks overriding earlier ones. For example,
    /// with one transmigration and an unseen minor ID in the main story, the result is first true
    /// and then false, so the button is hidden. A seen buddha story shows it even without a
    /// transmigration. Each seen-flag check is skipped when its array is empty, and the arrays are
    /// indexed by the current minor ID.
    /// </summary>
    private void CheckAndShowSkipButton(StoryData data)
    {
        bool isShowSkipButton = false;

        isShowSkipButton = SingletonBehaviour<DebugManager>.Instance.IsSkipAvailable();

        // Previous ending has been seen
        if (UserData.TransmigrationCount > 0)
        {
            isShowSkipButton = true;
        }

        if (data.majorID == (int)StoryData.STORY_MAJOR_ID.TUTORIAL)
        {
            isShowSkipButton = false;
        }

        // Training
        if (data.majorID == (int)StoryData.STORY_MAJOR_ID.STORY)
        {
            Debug.Log(string.Empty + UserData.NowStoryMinorID + ", :" + UserData.isStoryShowed.Length);
            if (UserData.isStoryShowed.Length > 0 && UserData.isStoryShowed[UserData.NowStoryMinorID] == false)
            {
                isShowSkipButton = false;
            }
        }

        // Buddha story
        if (data.majorID == (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY)
        {
            if (UserData.isBuddhaStoryShowed.Length > 0)
            {
                if (UserData.isBuddhaStoryShowed[UserData.NowStoryMinorID] == false)
                {
                    isShowSkipButton = false;
                }
                else
                {
                    isShowSkipButton = true;
                }
            }
        }

        // Ending Story
        if (data.majorID == (int)StoryData.STORY_MAJOR_ID.ENDING)
        {
            Debug.Log(string.Empty + UserData.NowStoryMinorID + ", :" + UserData.isEndingStoryShowed.Length);
            if (UserData.isEndingStoryShowed.Length > 0 && UserData.isEndingStoryShowed[UserData.NowStoryMinorID] == false)
            {
                isShowSkipButton = false;
            }
        }

        // Other Story
        if (data.majorID == (int)StoryData.STORY_MAJOR_ID.OTHER)
        {
            if (UserData.isOtherStoryShowed.Length > 0 && UserData.isOtherStoryShowed[UserData.NowStoryMinorID] == false)
            {
                isShowSkipButton = false;
            }
        }

        // Show or hide
        if (isShowSkipButton)
        {
            skipButton.SetActive(true);
        }
        else
        {
            skipButton.SetActive(false);
        }
    }

    /// <summary>
    /// The overlay rises from alpha 0 to 1 over half the time, then falls back, starting at the
    /// halfway mark, so 0.8 s gives 0.4 s each way. Only alpha changes, so the flash keeps the RGB
    /// that fadeImage last had.
    /// </summary>
    private void StartFlash(float flashTime)
    {
        Debug.Log("StartFlash");
        fadeObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha"));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "delay", flashTime * 0.5f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndFlash"));
    }

    private void StartFlashShort()
    {
        StartFlash(0.8f);
    }

    private void StartFlashLong()
    {
        StartFlash(4f);
    }
    
    /// <summary>
    /// The overlay is hidden before ProgressPage so that the fadeObject gate lets the next page
    /// through.
    /// </summary>
    private void EndFlash()
    {
        Debug.Log("EndFlash");
        fadeObject.SetActive(false);
        ProgressPage();
    }
    
    /// <summary>
    /// Fades a transparent white overlay up to opaque over 2 s. The flag drops taps until
    /// EndWhiteOut runs.
    /// </summary>
    private void StartWhiteOut()
    {
        Color changeColor = Color.white;
        changeColor.a = 0;
        fadeImage.color = changeColor;
        
        // to whiteOut
        iswhiteOuting = true;
        float flashTime = 4f;
        fadeObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndWhiteOut"));
    }
    
    /// <summary>
    /// Starts from opaque white and fades to clear over 2 s. The flag drops taps until EndWhiteIn.
    /// </summary>
    private void StartWhiteIn()
    {
        Color changeColor = Color.white;
        changeColor.a = 1;
        fadeImage.color = changeColor;
        
        // to whiteIn
        isWhiteIning = true;
        Debug.Log("StartWhiteIn");

        ignoreInputIgnoreCount = 0;
        float flashTime = 4f;
        fadeObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndWhiteIn"));
    }
    
    /// <summary>
    /// For a white-out row at page N: if row N+1 is missing, it leaves the scene. Otherwise it
    /// applies row N's images under the overlay, moves to N+1 and starts the white-in. The
    /// ProgressPage call here returns at the white-in gate, and EndWhiteIn later shows page N+1.
    /// </summary>
    private void EndWhiteOut()
    {
        iswhiteOuting = false;
        isWhiteOuted = true;
        
        // Skip this while
        if(GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage + 1) == null)
        {
            MoveToNextScene();
        }
        else
        {
            StoryData data = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
            ApplyImages(data);
            
            nowPage++;
            
            StartWhiteIn();
            isWhiteOuted = false;
            
            ProgressPage();
        }
    }
    
    /// <summary>
    /// Clears the white-in flag and hides the overlay so that the ProgressPage call shows the next
    /// page.
    /// </summary>
    private void EndWhiteIn()
    {
        isWhiteIning = false;
        Debug.Log("EndWhiteIn");
        
        ignoreInputIgnoreCount = 0;
        
        fadeObject.SetActive(false);
        ProgressPage();
    }
    
    /// <summary>
    /// Like the white-out, but in the serialized purple colour and peaking at alpha 0.8.
    /// </summary>
    private void StartPurpleOut()
    {
        Color changeColor = purpleFadeColor;
        changeColor.a = 0;
        fadeImage.color = changeColor;
        
        // to whiteOut
        iswhiteOuting = true;
        float flashTime = 4f;
        fadeObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 0.8f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndPurpleOut"));
    }
    
    /// <summary>
    /// Fades from alpha 0.8 purple to clear over 2 s, using the same input flag as the white-in.
    /// </summary>
    private void StartPurpleIn()
    {
        Color changeColor = purpleFadeColor;
        changeColor.a = 0.8f;
        fadeImage.color = changeColor;
        
        // to whiteIn
        isWhiteIning = true;
        Debug.Log("StartPurpleIn");

        ignoreInputIgnoreCount = 0;
        float flashTime = 4f;
        fadeObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.8f, "to", 0f, "delay", 0.01f, "time", flashTime * 0.5f, "onUpdate", "UpdateFadeAlpha", "onComplete", "EndPurpleIn"));
    }
    
    /// <summary>
    /// Same page handling as EndWhiteOut, followed by the purple fade-in.
    /// </summary>
    private void EndPurpleOut()
    {
        iswhiteOuting = false;
        isWhiteOuted = true;
        
        // Skip this while
        if(GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage + 1) == null)
        {
            MoveToNextScene();
        }
        else
        {
            StoryData data = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
            ApplyImages(data);
            
            nowPage++;
            
            StartPurpleIn();
            isWhiteOuted = false;
            
            ProgressPage();
        }
    }
    
    /// <summary>
    /// Clears the fade-in flag, hides the overlay and shows the next page.
    /// </summary>
    private void EndPurpleIn()
    {
        isWhiteIning = false;
        Debug.Log("EndPurpleIn");
        
        ignoreInputIgnoreCount = 0;
        
        fadeObject.SetActive(false);
        ProgressPage();
    }
    
    private void StartEncountFlash()
    {
        Debug.Log("StartEncountFlash");
        fadeObject.SetActive(true);
        // Alpha is zeroed first so that the overlay does not appear with a leftover alpha from an
        // earlier fade.
        UpdateFadeAlpha(0f);
        StartCoroutine(EncountFlashCoroutine());
    }
    
    /// <summary>
    /// Ten cycles of 0.05 s at alpha 0.5 and 0.05 s at 0 give about one second of blinking. The
    /// active overlay blocks taps meanwhile. After that it leaves the scene if there is no next
    /// row; otherwise it skips the encounter row and shows the next one.
    /// </summary>
    private IEnumerator EncountFlashCoroutine()
    {
        float flashTime = 0.05f;
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(flashTime);
            UpdateFadeAlpha(0.5f);
            yield return new WaitForSeconds(flashTime);
            UpdateFadeAlpha(0f);
        }
        fadeObject.SetActive(false);

        // Skip this while
        if(GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage + 1) == null)
        {
            MoveToNextScene();
        }
        else
        {
            nowPage++;
            
            ProgressPage();
        }
    }
    
    /// <summary>
    /// Target of the iTween onUpdate callbacks. It keeps the overlay's RGB and replaces only alpha.
    /// </summary>
    private void UpdateFadeAlpha(float value)
    {
        Color changeColor = fadeImage.color;
        changeColor.a = value;
        fadeImage.color = changeColor;
    }

    /// <summary>
    /// Every recognised character name uses the same player-character prefab; a name that maps to
    /// None returns null.
    /// </summary>
    private GameObject GetStoryTalkerObjectFromImageName(string srcString) {
        var charaId = GetCharaIdFromStringName(srcString);
        if (charaId != (int)CommonConst.CharacterID.None) {
            return ResourcesLoadManager.Instance.getGameObj("Prefabs/Common/PlayerCharacter");
        }
        return null;
    }
    
    /// <summary>
    /// Exact match on the sprite asset name. It returns null when no serialized sprite matches.
    /// </summary>
    private Sprite GetStoryBackgroundSpriteFromImageName(string srcString)
    {
        foreach (Sprite sprite in storyBackgroundSprites)
        {
            if(srcString == sprite.name)
            {
                return sprite;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Sets the image height to the text height plus the current padding, then copies it to
    /// minHeight so that the layout reserves the full height. For example, text 96 high gives 176,
    /// or 196 for a shout. It also marks the balloon as adjusted so that Update stops.
    /// </summary>
    private void AdjustBalloonSize()
    {
        RectTransform balloonImageRect = (RectTransform)newBalloonObj.transform.FindChild("Image").GetComponent(typeof(RectTransform));
        RectTransform balloonTextRect = (RectTransform)newBalloonObj.transform.FindChild("Text").GetComponent(typeof(RectTransform));
        balloonImageRect.sizeDelta = new Vector2(balloonImageRect.sizeDelta.x, balloonTextRect.sizeDelta.y + nowAdjustHeight);
        newBalloonObj.GetComponent<UnityEngine.UI.LayoutElement>().minHeight = balloonImageRect.sizeDelta.y;
        notAdjustedCount = 0;
        isAdjusted = true;
	}

	/// <summary>
	/// Reads the height that AdjustBalloonSize stored, so it must run after that.
	/// </summary>
	private void UpdateLastBalloonHeight() {
        lastBalloonHeight = newBalloonObj.GetComponent<UnityEngine.UI.LayoutElement>().minHeight;
	}

	/// <summary>
	/// Triggers the next-scene button's own click handler instead of loading a scene directly, so
	/// the scene change goes through the button's configured flow.
	/// </summary>
	public void MoveToNextScene(){

		GameObject tempObj = GameObject.Find ("UIParent/Button").gameObject;
		GameObject nextSceneButton = tempObj.transform.FindChild ("NextSceneButton").gameObject;

		Debug.Log("CallOnClick");
		nextSceneButton.GetComponent<PageMultiFlowButton> ().CallOnClick ();

	}

    /// <summary>
    /// Destroys every child of the content, which holds the balloon history. The guard limits this
    /// to once per scene.
    /// </summary>
    private void ClearAllBalloons()
    {
        if(!isBalloonDestroyed)
        {
            foreach(Transform child in contentObj.transform)
            {
                Destroy(child.gameObject);
            }
            isBalloonDestroyed = true;
        }
    }
    
    /// <summary>
    /// Lets other code switch scrolling between elastic and unrestricted, as ProgressPage and
    /// CreateBalloon do.
    /// </summary>
    public void SetScrollRectMovementType(ScrollRect.MovementType setType)
    {
        scrollViewsScrollRect.movementType = setType;
    }

    /// <summary>
    /// Picks a character variant for a body-parts image: "EnemyBodyParts" gives the doped hero, and
    /// "PlayerBodyParts" gives the black or white hero by suntan progress. Any other name keeps the
    /// white hero. The muscle part comes from the enemy currently being fought.
    /// </summary>
    Sprite BodyPartsDataNameToSprite(string bodyPartsDataName) {
        Sprite sprite = null;
        var charaId = CommonConst.CharacterID.MainHeroWhite;

        switch (bodyPartsDataName) {
            case "EnemyBodyParts":
                charaId = CommonConst.CharacterID.MainHeroDoped;         
                break;

            case "PlayerBodyParts":
                if (UserData.isSuntannedProgress) {
                    charaId = CommonConst.CharacterID.MainHeroBlack;
                } else {
                    charaId = CommonConst.CharacterID.MainHeroWhite;
                }
                break;
        }
        string muscleString = ResourceManager.resourceMuscleNameString[UserData.nowBattlingEnemyMuscleID];
        sprite = ResourceManager.Instance.GetSpriteFromImageName (muscleString, charaId);

        return sprite;
    }

    /// <summary>
    /// Replaces each present character's emotion icon. The old one is destroyed every page, and a
    /// new one is created only when the row names an emotion.
    /// </summary>
    void SetEmotion(StoryData storyData)
    {
        GameObject emotionParentObj;
        if (leftCharaObj != null)
        {
            emotionParentObj = leftCharaObj.GetComponent<EmotionPoint>().emotionParent;
            Destroy(leftCharaEmotionObj);
            if (!string.IsNullOrEmpty(storyData.leftEmotion))
            {
                leftCharaEmotionObj = InstantiateManager.Instantiate(emotionParentObj, emotionPrefab);
                leftCharaEmotionObj.GetComponent<EmotionView>().SetEmotion(storyData.leftEmotion);
            }
        }

        if (rightCharaObj != null)
        {
            emotionParentObj = rightCharaObj.GetComponent<EmotionPoint>().emotionParent;
            Destroy(rightCharaEmotionObj);
            if (!string.IsNullOrEmpty(storyData.rightEmotion))
            {
                rightCharaEmotionObj = InstantiateManager.Instantiate(emotionParentObj, emotionPrefab);
                rightCharaEmotionObj.GetComponent<EmotionView>().SetEmotion(storyData.rightEmotion);
            }
        }
    }


    /// <summary>
    /// Exact, case-sensitive name-to-ID map. "MainHero" resolves to the black or white hero by
    /// suntan progress, and unknown names return None.
    /// </summary>
    public int GetCharaIdFromStringName(string srcString)
    {
        if(srcString == "MainHero")
        {
            if(UserData.isSuntannedProgress)
            {
                return (int) CommonConst.CharacterID.MainHeroBlack;
            }
            else
            {
                return (int) CommonConst.CharacterID.MainHeroWhite;
            }
        }
        if(srcString == "MainHeroWhite")
        { 
            return (int)CommonConst.CharacterID.MainHeroWhite;
        }
        if(srcString == "MainHeroBlack")
        { 
            return (int)CommonConst.CharacterID.MainHeroBlack;
        }
        if(srcString == "MainHeroDoped")
        { 
            return (int)CommonConst.CharacterID.MainHeroDoped;
        }
        if(srcString == "Trainer")
        { 
            return (int)CommonConst.CharacterID.Trainer;
        }
        if(srcString == "Boss")
        { 
            return (int)CommonConst.CharacterID.Boss;
        }
        if(srcString == "BossBlack")
        { 
            return (int)CommonConst.CharacterID.BossBlack;
        }
        if(srcString == "BossWhite")
        { 
            return (int)CommonConst.CharacterID.BossWhite;
        }
        return (int)CommonConst.CharacterID.None;
    }

    /// <summary>
    /// Shows or hides every serialized share button together.
    /// </summary>
    public void SetShareButtonActive(bool value)
    {
        foreach(GameObject obj in shareButtonObjects)
        {
            obj.SetActive(value);
        }
    }
}
