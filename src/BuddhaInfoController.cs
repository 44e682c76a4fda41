/*
 * Fills the statue information panel with the name, reading, benefit text, explanation and owned
 * count of the statue whose id is in DetailViewManager.nowStatueID. Start fills it once, and
 * Update refills it whenever that shared id differs from the static nowID copy taken at the last
 * refill. On Android, Update also turns the Escape key into the close button's Close while a popup
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuddhaInfoController : SingletonBehaviour<BuddhaInfoController> {
    [SerializeField]
    private Text buddhaNameText;

    [SerializeField]
    private Text buddhaSpellText;

    [SerializeField]
    private Text benefitText;

    [SerializeField]
    private Text explainText;

    [SerializeField]
    private Text tempText;

    [SerializeField]
    private GameObject scrollContents;

    [SerializeField]
    private Text statueCount;

    [SerializeField]
    public GameObject closeButton;
    /// <summary>
    /// Static id that the panel last showed; UpdateText sets it, and Update compares it with
    /// DetailViewManager.nowStatueID to detect a new selection.
    /// </summary>
    static int nowID;

    void Awake ()
    {

    }

    void Start ()
    {
        UpdateText();
    }

    void Update ()
    {
        // Polls every frame instead of waiting for an event, so anything that changes
        // DetailViewManager.nowStatueID gets the panel refilled on the next frame.
        if (DetailViewManager.nowStatueID != nowID)
            UpdateText();

        // Escape is checked only on Android, where the key comes from the system back button.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (PopupManager.isPopupCreated)
            {
                if (Input.GetKeyUp(KeyCode.Escape))
                    closeButton.GetComponent<Button_PopupCloseBuddhaInformation>().Close();
            }
        }
    }

    /// <summary>
    /// 表示するテキストを更新処理
    /// </summary>
    public void UpdateText()
    {
        // The statue id is used both to look up BuddhaData and to index the two quantity arrays,
        // so it must be valid for all three.
        BuddhaData data = SingletonBehaviour<BuddhaDataManager>.Instance.GetData(DetailViewManager.nowStatueID);

        buddhaNameText.text = data.name;
        buddhaSpellText.text = data.spelling;
        // Benefit and explanation both go through CommonUtil.TextForming with the hidden tempText
        // label before they are shown.
        benefitText.text = CommonUtil.TextForming(data.benefit, tempText, true);
        explainText.text = CommonUtil.TextForming(data.explain, tempText, true);
        // The count shown is wood plus gold copies of the same statue; for example 2 wood and 1
        // gold shows "3体".
        int buddhaQuantity = UserData.WoodBuddhaQuantity[DetailViewManager.nowStatueID] + UserData.GoldBuddhaQuantity[DetailViewManager.nowStatueID];
        statueCount.text = buddhaQuantity.ToString() + "体";

        nowID = DetailViewManager.nowStatueID;
        // Sets the scroll content's y to 0 and keeps its x, so each newly shown entry starts at
        // the top of the list.
        scrollContents.transform.localPosition = new Vector3(scrollContents.transform.localPosition.x, 0f, 0f);
    }
}
