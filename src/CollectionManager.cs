/*
 * Drives the muscle collection screen. Init places a player character and paints each body part:
 * unlocked parts get their image and locked ones a translucent black tint. It also labels the part
 * buttons, adds "new" marks and shows the suntan toggle when any black part is unlocked or the
 * collection is complete. Left and right parts share one button, so left-side indices are
 * converted to right-side ones before buttons are indexed. The static isLineRenderActive is shared
 * with CollectionLineRenderer, and opening a detail popup turns it off.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Analytics;
using Dortefen.PageFlow;
using Casual.Advertisements;

public class CollectionManager : SingletonBehaviour<CollectionManager> {
    
    public const string COLLECTION_STATUE_PATH = "Sprite/Collection/Statue/";
    const float DISABLE_COLOR = 0f;
    /// <summary>
    /// Intended length in seconds of the completion sound, read against completeSeTimeCount.
    /// </summary>
    private const int COMPLETE_SE_TIME = 4;

    [SerializeField]
    private GameObject[] buttons;

    [SerializeField]
    private Image getNewBuddhaImage;

    [SerializeField]
    private Text debugText;

    [SerializeField]
    private GameObject debugTextObj;

    [SerializeField]
    private GameObject[] commonButtons;

    [SerializeField]
    private Sprite[] statueSprites;

    /// <summary>
    /// Local positions of non-null buttons, packed in order, so a skipped null button shifts the
    /// later entries down by one.
    /// </summary>
    private Vector2[] defaultPosition;

    [SerializeField]
    private GameObject buddhacompleteObject;

    [SerializeField]
    private GameObject[] noticeObjects;

    /// <summary>
    /// Lazily created "new" markers, one slot per button index, filled by ApplyNewIconActive.
    /// </summary>
    private GameObject[] newMarkObjects;

    private bool isCompleteSEPlaying;
    private bool isCompleteSEPlayEnd;
    private float completeSeTimeCount;

    [SerializeField]
    private GameObject muscleDetailPopupObject;

    private GameObject playerObject;

    [SerializeField]
    private GameObject playerParentObject;

    [SerializeField]
    private Sprite nothingButtonSprite;

    [SerializeField]
    private GameObject burnButtonObject;
    /// <summary>
    /// Static flag that Init sets to true when TransmigrationCount is 6 or more; this class never
    /// sets it back to false. While true, every part counts as unlocked.
    /// </summary>
    public static bool isMuscleComplete;

    private Image playerHeadImage;
    private int nowDisplayHeadID;

    [SerializeField]
    private Text collectionText;

    private Color tempColor = new Color();

    /// <summary>
    /// Static switch read by every CollectionLineRenderer each frame; ShowMuscleDetail sets it to
    /// false.
    /// </summary>
    public static bool isLineRenderActive = true;

    /// <summary>
    /// Reuses one Color field; Color is a struct, so callers receive a copy.
    /// </summary>
    private Color SetColor(float r, float g, float b, float a)
    {
        tempColor.r = r;
        tempColor.g = g;
        tempColor.b = b;
        tempColor.a = a;
        return tempColor;
    }

    public bool IsNowSuntan { get; private set; }

    void Awake() {
        // Allocated in Awake because OnEnable, which Unity runs before Start, already calls
        // ApplyNewIconActive and indexes this array.
        newMarkObjects = new GameObject[buttons.Length];
    }

    void Start() {
        Init();
    }

    void Update() {

    }

    void OnEnable() {
        ApplyNoticeIconActive();
        ApplyNewIconActive();
    }

    void Init() {
        SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.Collection);
        IsNowSuntan = false;
        // The starting face comes from the user's current face, and OnclickBurnButton reuses it
        // through nowDisplayHeadID.
        nowDisplayHeadID = (int)UserData.nowFace;
        if (UserData.TransmigrationCount >= 6)
        {
            isMuscleComplete = true;
        }

        GameObject obj = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Common/PlayerCharacter", false);
        playerObject = InstantiateManager.Instantiate(playerParentObject, obj);

        // The body is painted in the plain (non-suntan) look first, matching IsNowSuntan being
        // false.
        SetMainHeroImageToCollectionPosition(false);

        playerObject.transform.localPosition = new Vector3(-140f, 100f, 0f);
        playerObject.transform.localScale = new Vector3(1f, 1f, 1f);
       
        // GameObject.Find searches the whole scene, so this takes the first active object named
        // "Head", which needs to be the one inside the new character.
        playerHeadImage = GameObject.Find("Head").GetComponent<Image>();
        ApplyNoticeIconActive();

        defaultPosition = new Vector2[buttons.Length + 1];

        int posCount = 0;
        foreach (GameObject buttonObj in buttons) {
            if (buttonObj != null) {
                defaultPosition[posCount++] = new Vector2(buttonObj.transform.localPosition.x, buttonObj.transform.localPosition.y);
            }
        }
        ApplyButtonsName();

        bool buddhaCompleteFlg = false;
        // Starts at 1, so part 0 is not checked. Any black-unlocked part from 1 upward, or a
        // complete collection, shows the burn button.
        for (int i = 1; i < MuscleDataManager.PARTS_NUM; i++) {
            if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, true))
            {
                buddhaCompleteFlg = true;
            }
        }
        if (isMuscleComplete)
        {
            buddhaCompleteFlg = true;
        }

        if (buddhaCompleteFlg)
        {
            burnButtonObject.SetActive(true);
        }
        else
        {
            burnButtonObject.SetActive(false);
        }


        ApplyMaterial();
        // Called again after Init because the call from OnEnable ran before isMuscleComplete was
        // set here.
        ApplyNewIconActive();
        SingletonBehaviour<CommonUtil>.Instance.ApplyCollectionText(collectionText);

        // Both the footer and the interstitial ad are enabled when the collection screen opens.
        AdManager.Instance.EnableAd(AdManager.AdType.Footer);
        AdManager.Instance.EnableAd(AdManager.AdType.Interstitial);
    }

  

    public void ApplyMaterial() {
    }

    public void AddLight(int id, bool ignoreEnable = true, bool isCalledFromInShelfController = false) {
        // Skipped when ignoreEnable is set, a statue has just been made, and this id is that last
        // statue.
        if (ignoreEnable && SculptureManager.isImmediatelyAfterBuddhaMade && id == UserData.lastGetStatueID) {
            return;
        }
        float addPosX = 0f;

        if (id >= 0 && id <= 3)
            addPosX = 450f;
        else if (id >= 4 && id <= 7)
            addPosX = 277f;
        else if (id >= 8 && id <= 11)
            addPosX = 107f;
        else if (id >= 12 && id <= 15)
            addPosX = -67f;
        else if (id >= 16 && id <= 19)
            addPosX = -240f;

        addPosX = -15f;

        // Runs only when the wood count for statue 19 is exactly 1, that is, for the first wooden
        // copy. It shows the completion object, stops the BGM, plays the jingle and resets the
        // completion sound timer state.
        if (id == 19 && UserData.WoodBuddhaQuantity[19] == 1)
        {
            buddhacompleteObject.SetActive(true);
            Dortefen.PageFlow.SoundManager.Instance.StopBGM();
            SingletonBehaviour<SoundPlayManager>.Instance.PlayJgSoukai();
            isCompleteSEPlaying = true;
            completeSeTimeCount = 0f;
            isCompleteSEPlayEnd = false;
        }
    }

    /// <summary>
    /// Linear search by sprite name; returns the first match, or null when none matches.
    /// </summary>
    Sprite GetSpriteFromImageName(string srcString) {
        foreach (Sprite obj in statueSprites) {
            if (srcString == obj.name) {
                return obj;
            }
        }
        return null;
    }

    public void ApplyNoticeIconActive()
    {
        SingletonBehaviour<CommonUtil>.Instance.ApplyNoticeIconActive(noticeObjects[0], noticeObjects[1]);
    }

    public void ApplyNewIconActive()
    {
        int tempNum = 0;
        // Every existing marker is hidden first, so only the parts that pass the check below end
        // up visible.
        for (int i = 0; i < buttons.Length; i++)
        {
            if (newMarkObjects[i] != null)
            {
                newMarkObjects[i].SetActive(false);
            }
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            tempNum = i;
            // Maps left parts onto the matching right part, so both sides share one button and one
            // marker; for example LeftHand uses RightHand's button slot.
            tempNum = (int)ConvertLeftMuscleTypeToRightMuscleType((MuscleData.muscleType)i);
            // A mark is shown when a part is unlocked but its info was never shown, or when its
            // black version is unlocked (or the collection is complete) but its black info was
            // never shown. The shown-flags are read at the unmapped index i.
            if ((SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, false) && !UserData.isMuscleInformationShowed[i])
                || ((SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, true) || isMuscleComplete) && !UserData.isBlackMuscleInformationShowed[i]))
            {
                // A marker is created once from the prefab, 160 units left of the button's origin;
                // later passes reactivate it instead.
                if (newMarkObjects[tempNum] == null && buttons[tempNum] != null)
                {
                    GameObject obj = SingletonBehaviour<ResourcesLoadManager>.Instance.getGameObj("Prefabs/Collection/New", false);
                    newMarkObjects[tempNum] = InstantiateManager.Instantiate(buttons[tempNum], obj);
                    newMarkObjects[tempNum].transform.localPosition = new Vector3(-160f, 0f, 0f);
                }
                else if (buttons[tempNum] != null)
                {
                    newMarkObjects[tempNum].SetActive(true);
                }
            }
        }
    }
    public void ShowMuscleDetail(int id)
    {
        Debug.Log("[ShowMuscleDetail]:"+id);
        // Sets the shared statue id before opening the popup, so the popup reads the part chosen
        // here.
        DetailViewManager.nowStatueID = id;
        SingletonBehaviour<SoundPlayManager>.Instance.PlaySeOpen();
        PopupManager.CreatePopup("MuscleDetailPopup", true);
        // Hides every collection line while the detail popup is open.
        isLineRenderActive = false;
    }

    private void SetMainHeroImageToCollectionPosition(bool isSuntan)
    {
        if (SingletonBehaviour<MuscleDataManager>.Instance.muscleData == null)
            return;
        // tanInt becomes the black hero only in suntan mode and only for parts unlocked in black
        // (or all parts once complete); every other case uses white.
        int tanInt = 0;

        for (int i = 0; i < MuscleDataManager.PARTS_NUM; i++)
        {
            if (isSuntan)
            {
                if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i,true) || isMuscleComplete)
                {
                    tanInt = (int)CommonConst.CharacterID.MainHeroBlack;
                }
                else
                {
                    tanInt = (int)CommonConst.CharacterID.MainHeroWhite;
                }
            }
            else
            {
                tanInt = (int)CommonConst.CharacterID.MainHeroWhite;
            }
            // Parts unlocked in the current mode get their image. Other parts except the chest get
            // a black tint at alpha 0.5. The chest always gets an image, using the name at index
            // 0.
            if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, isSuntan) || isMuscleComplete)
            {
                SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(playerObject, ResourceManager.resourceMusclePositionNameString[i], ResourceManager.resourceMuscleNameString[i], tanInt);
            }
            else if(i != (int)MuscleData.muscleType.Chest)
            {
                SingletonBehaviour<ResourceManager>.Instance.SetPartsImageColor(playerObject, ResourceManager.resourceMusclePositionNameString[i], SetColor(0f, 0f, 0f, 0.5f));
            }
            else {
                SingletonBehaviour<ResourceManager>.Instance.SetImageToOnotherPosition(playerObject, ResourceManager.resourceMusclePositionNameString[i], ResourceManager.resourceMuscleNameString[0], tanInt);
            }
        }
    }

    //コレクションボタンの名前を設定
    private void ApplyButtonsName()
    {
        int tempNum = 0;
        // Starts at 1, so the button at index 0 keeps whatever label it already has.
        for (int i = 1; i < buttons.Length; i++)
        {
            tempNum = i;
            tempNum = (int)ConvertLeftMuscleTypeToRightMuscleType((MuscleData.muscleType)i);
            // Any unlocked side labels the shared button with the mapped part's name, stripped of
            // its left/right words, and makes it clickable. For example, if RightHand is unlocked
            // and LeftHand is not, the RightHand pass labels the button and the LeftHand pass sets
            // its "Left" image to the empty sprite.
            if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, false) || isMuscleComplete)
            {
                buttons[tempNum].GetComponentInChildren<Text>().text = CommonUtil.EraseLeftAndRightWords(SingletonBehaviour<MuscleDataManager>.Instance.GetData(tempNum).originalMuscleName);
                buttons[tempNum].GetComponentInChildren<Button>().interactable = true;
                buttons[tempNum].GetComponentInChildren<Text>().color = SetColor(1f, 1f, 1f, 1f);
            }
            else
            {
                switch ((MuscleData.muscleType)i)
                {             
                    case MuscleData.muscleType.RightUpperArm:
                    case MuscleData.muscleType.RightForearm:
                    case MuscleData.muscleType.RightHand:
                    case MuscleData.muscleType.RightThigh:
                    case MuscleData.muscleType.RightCalf:
                    case MuscleData.muscleType.RightFoot:
                        if (!SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, false))
                        {
                            // FindChild expects a child named "Right" holding an Image on this
                            // button; "Left" below has the same requirement.
                            buttons[tempNum].transform.FindChild("Right").GetComponent<Image>().sprite = nothingButtonSprite;
                        }
                        break;

                    case MuscleData.muscleType.LeftUpperArm:
                    case MuscleData.muscleType.LeftForearm:
                    case MuscleData.muscleType.LeftHand:
                    case MuscleData.muscleType.LeftThigh:
                    case MuscleData.muscleType.LeftCalf:
                    case MuscleData.muscleType.LeftFoot:
                        if (!SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, false))
                        {
                            buttons[tempNum].transform.FindChild("Left").GetComponent<Image>().sprite = nothingButtonSprite;
                        }
                        break;
                }
            }
        }    
    }
    

    /// <summary>
    /// Left-side types return their right-side counterparts; all other types return unchanged.
    /// </summary>
    public static MuscleData.muscleType ConvertLeftMuscleTypeToRightMuscleType(MuscleData.muscleType srcType)
    {
        switch (srcType)
        {
            case MuscleData.muscleType.LeftUpperArm:
                return MuscleData.muscleType.RightUpperArm;
            case MuscleData.muscleType.LeftForearm:
                return MuscleData.muscleType.RightForearm;
            case MuscleData.muscleType.LeftHand:
                return MuscleData.muscleType.RightHand;
            case MuscleData.muscleType.LeftThigh:
                return MuscleData.muscleType.RightThigh;
            case MuscleData.muscleType.LeftCalf:
                return MuscleData.muscleType.RightCalf;
            case MuscleData.muscleType.LeftFoot:
                return MuscleData.muscleType.RightFoot;
            default:
                return srcType;
        }
    }

    public static MuscleData.muscleType ConvertLeftMuscleTypeToRightMuscleType(int srcType)
    {
        return ConvertLeftMuscleTypeToRightMuscleType((MuscleData.muscleType)srcType);
    }

    public void OnclickBurnButton()
    {
    
        // Flips between the plain and suntan looks, repaints the body, and then reapplies the last
        // head so the face matches the new look.
        if (IsNowSuntan)
        {
            IsNowSuntan = false;
        }
        else
        {
            IsNowSuntan = true;
        }
        SetMainHeroImageToCollectionPosition(IsNowSuntan);
        SetHeadImage(nowDisplayHeadID);
    }

    public void SetHeadImage(int id)
    {
        if (IsNowSuntan)
        {
            // The face sprite comes from the black or white face list at the same index, so both
            // lists need an entry for id.
            playerHeadImage.sprite = UserData.faceData.blackFaceColor[id].sprite;
        }
        else
        {
            playerHeadImage.sprite = UserData.faceData.whiteFaceColor[id].sprite;
        }
        // SetNativeSize resizes the Image to the new sprite's own size.
        playerHeadImage.SetNativeSize();
        // Stored so the next suntan toggle reapplies the same face.
        nowDisplayHeadID = id;
    }
}
