/*
 * A singleton dialog that ShowDialog reconfigures on each call. It first hides every button group
 * and resets the background, character and texts, then enables the buttons for the requested
 * button kind, picks the trainer's face sprite, fills the title and detail, and applies layout for
 * the function kind. The function kind is kept in a static field that each call overwrites. Update
 * lets the escape key trigger the close button while it is shown, and ShowGetMovieRewardButton
 * swaps the play button for a reward button on an open dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogPopup : SingletonBehaviour<DialogPopup>
{
    [SerializeField]
    public GameObject closeButton;
    [SerializeField]
    Text titleTextObj;
    [SerializeField]
    Text detailTextObj;
    [SerializeField]
    Text endingDetailTextObj;
    [SerializeField]
    GameObject yesButtonObject;
    [SerializeField]
    Text yesButtonText;
    [SerializeField]
    GameObject noButtonObject;
    [SerializeField]
    Text noButtonText;
    [SerializeField]
    GameObject okButtonObject;
    [SerializeField]
    GameObject playButtonObject;
    [SerializeField]
    private GameObject reviewButtonParentObject;
    [SerializeField]
    private GameObject staffRollReviewButtonParentObject;
    [SerializeField]
    private GameObject risuObject;
    [SerializeField]
    private GameObject staffRollGirlObject;
    [SerializeField]
    private Image backgroundImage;
    [SerializeField]
    private Sprite[] backgroundImageSorces;
    [SerializeField]
    private GameObject[] shareButtons;
    [SerializeField]
    private GameObject getMovieRewardButtonObject;
    /// <summary>
    /// Each ShowDialog call overwrites this, so after a call it holds the function kind of the most
    /// recent dialog.
    /// </summary>
    public static DialogFunctionKind nowDialogFunctionKind;

    public enum DialogButtonKind
    {
        Confirm,
        OK,
        Play,
        Review,
        Share,
        StaffRollReview,
        Store,
        DetectAndExecuteOK,
    }

    /// <summary>
    /// ShowDialog branches only on ResetMuscle and SelectEnding; Default, value 0, also serves as
    /// the background sprite index.
    /// </summary>
    public enum DialogFunctionKind
    {
        Default,
        Memory,
        SelectEnding,
        Review,
        Share,
        StaffRollReview,
        ResetMuscle,
        BoseStore,
        GotResetMarathonSpell,
    }
        

    [SerializeField]
    Image risuHeadImage;

    [SerializeField]
    GameObject googlePlayStoreButtonObject;

    [SerializeField]
    GameObject appStoreButtonObject;

    [SerializeField]
    GameObject detectAndExecuteOkButtonObject;

    [SerializeField]
    Text resetableCountText;


    // Use this for initialization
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
        // CommonUtil.CheckEscapeKey is consulted only while the close button is active, so dialogs
        // opened without useCloseButton are not checked here.
        if (closeButton.activeSelf)
        {
            CommonUtil.CheckEscapeKey(closeButton);
        }
    }

    public void ApplyVolumeChange()
    {
    }

    public void ShowDialog(DialogButtonKind buttonKind, DialogFunctionKind functionKind, string detailText = "", string titleText = "", bool useCloseButton = false, bool useTextForming = true)
    {
        // Reset block: every button group is hidden first so nothing enabled by a previous dialog
        // stays visible, and the close button follows useCloseButton.
        DialogPopup.nowDialogFunctionKind = functionKind;
        yesButtonObject.SetActive(false);
        noButtonObject.SetActive(false);
        okButtonObject.SetActive(false);
        playButtonObject.SetActive(false);
        reviewButtonParentObject.SetActive(false);
        staffRollReviewButtonParentObject.SetActive(false);
        closeButton.SetActive(useCloseButton);
        // The background comes from index 0 of backgroundImageSorces whatever the function kind,
        // so that array needs at least one sprite.
        backgroundImage.sprite = backgroundImageSorces[(int)DialogFunctionKind.Default];
        googlePlayStoreButtonObject.SetActive(false);
        appStoreButtonObject.SetActive(false);
        resetableCountText.text = string.Empty;
        detectAndExecuteOkButtonObject.SetActive(false);

        foreach (GameObject eachObj in shareButtons)
        {
            eachObj.SetActive(false);
        }

        risuObject.SetActive(true);
        // The character is moved back to local position (322, -405, 0) and its rotation is
        // overwritten; SelectEnding hides it further down.
        risuObject.transform.localPosition = new Vector3(322, -405, 0);
        risuObject.transform.localRotation = new Quaternion();
        risuObject.transform.Rotate(0, 0, 0);

        switch (buttonKind)
        {
            case DialogButtonKind.Confirm:
                yesButtonObject.SetActive(true);
                noButtonObject.SetActive(true);

                // Only ResetMuscle relabels the yes and no buttons; the labels are not restored
                // for other function kinds, so they keep whatever text they last had.
                if (functionKind == DialogFunctionKind.ResetMuscle)
                {
                    yesButtonText.text = "リセマラ！";
                    noButtonText.text = "これでよい";
                }
                break;
            case DialogButtonKind.OK:
                okButtonObject.SetActive(true);
                break;
            case DialogButtonKind.Play:
                playButtonObject.SetActive(true);
                // The trainer's face is joyful in the training phase and crying otherwise;
                // SetNativeSize then resizes the image to the chosen sprite.
                if (UserData.IsTrainingFase)
                {
                    risuHeadImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName("Face_Joy", CommonConst.CharacterID.Trainer);
                }
                else
                {
                    risuHeadImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName("Face_Cry", CommonConst.CharacterID.Trainer);
                }

                risuHeadImage.SetNativeSize();
                break;
            case DialogButtonKind.Review:
                reviewButtonParentObject.SetActive(true);
                risuHeadImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName("Face_Joy", CommonConst.CharacterID.Trainer);
                risuHeadImage.SetNativeSize();
                break;
            case DialogButtonKind.Share:
                foreach (GameObject eachObj in shareButtons)
                {
                    eachObj.SetActive(true);
                }
                risuHeadImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName("Face_Doya", CommonConst.CharacterID.Trainer);
                risuHeadImage.SetNativeSize();
                break;
            case DialogButtonKind.StaffRollReview:
                staffRollReviewButtonParentObject.SetActive(true);
                risuHeadImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName("Face_Cry", CommonConst.CharacterID.Trainer);
                risuHeadImage.SetNativeSize();
                break;
            // Only the Google Play store button is enabled; the App Store button stays hidden from
            // the reset above.
            case DialogButtonKind.Store:
                googlePlayStoreButtonObject.SetActive(true);
                break;
            case DialogButtonKind.DetectAndExecuteOK:
                detectAndExecuteOkButtonObject.SetActive(true);
                break;
        }

        // With useTextForming, the title and detail pass through CommonUtil.TextForming together
        // with their Text components; otherwise the strings are shown as given.
        if (useTextForming)
        {
            titleTextObj.text = CommonUtil.TextForming(titleText, titleTextObj, true);
            detailTextObj.text = CommonUtil.TextForming(detailText, detailTextObj, true);
        }
        else
        {
            titleTextObj.text = titleText;
            detailTextObj.text = detailText;
        }


        switch (functionKind)
        {
            // For ending selection, the formed detail text moves into its own field, the regular
            // detail is cleared and the character hidden; endingDetailTextObj is not cleared for
            // other kinds.
            case DialogFunctionKind.SelectEnding:
                endingDetailTextObj.text = detailTextObj.text;


                detailTextObj.text = string.Empty;
                risuObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Hides the play button and shows the reward button; the reset in ShowDialog does not include
    /// getMovieRewardButtonObject.
    /// </summary>
    public void ShowGetMovieRewardButton()
    {
        playButtonObject.SetActive(false);
        getMovieRewardButtonObject.SetActive(true);
    }
}
