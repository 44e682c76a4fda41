/*
 * Drives the muscle detail screen for the entry whose ID sits in the shared static
 * DetailViewManager.nowStatueID. On Start, Init checks whether the entry is one of the twelve
 * paired left/right limb types. Paired entries go through ShowLeftMuscle or ShowRightMuscle, which
 * rewrite nowStatueID to that side before calling SetUp. Other entries go through
 * ShowMuscleDetail, which hides the side switch and moves the layout first. SetUp fills the names,
 * story text, tab state and sprite from MuscleDataManager and ResourceManager, and records the
 * first viewing in UserData. The Show methods are public, so they can be invoked again to switch
 * side or tab, and OnDestroy hands state back to CollectionManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Const = CommonConst;
using Dortefen.PageFlow;

public class MuscleDetailManager : MonoBehaviour {
	[SerializeField]
	public GameObject closeButton;

	#region Field
	// 上
	[SerializeField] 
	private Text muscleNameText;
	[SerializeField]
	private Text subMuscleNameText;
	[SerializeField]
	private Text descriptionText;
	[SerializeField] 
	private GameObject validTabParentObject;
	[SerializeField]
	private GameObject invalidTabParentObject;
	[SerializeField]
	private GameObject storyTabObject;
	[SerializeField]
	private GameObject descriptionTabObject;
	[SerializeField]
	private Text descriptionTabText;
	//筋肉
	[SerializeField] private Image muscleImage;
	[SerializeField]
	private GameObject muscleImageObject;
	//左右切替
	[SerializeField]
	private GameObject leftButtonSelectObj;
	[SerializeField]
	private Button leftButton;
	[SerializeField]
	private GameObject rightButtonSelectObj;
	[SerializeField]
	private Button rightButton;
	[SerializeField]
	private GameObject leftAndRightObjectParent;
	// 解説文章
	[SerializeField]
	private GameObject detailTextSubWindow;
	// 解説文
	[SerializeField]
	private GameObject scrollContentsObject;
	/// <summary>
	/// Captured at the start of each SetUp and written back near its end, so the scroll content
	/// ends at the position it had when SetUp began.
	/// </summary>
	private Vector3 scrollContentsDefaultPosition;
	// ベクトルを取る用
	private Vector3 tempVec = Vector3.zero;
	private Color tempColor = Color.white;

	#endregion

	#region Method
	// Vector3を取る
	private Vector3 SetVector3(float x, float y, float z) {
		tempVec.x = x;
		tempVec.y = y;
		tempVec.z = z;
		return tempVec;
	}

	// Colorを取る
	private Color SetColor(float r, float g, float b, float a) {
		tempColor.r = r;
		tempColor.g = g;
		tempColor.b = b;
		tempColor.a = a;
		return tempColor;
	}

	#endregion

	#region MonoBehaviour

	void Awake() {
	}

	// Initialization
	void Start () {
		Init();
	}

	// Update is called once per frame
	void Update () {

		CommonUtil.CheckEscapeKey(closeButton);
	}

	/// <summary>
	/// On teardown, hands control back to the collection screen: the static line-render flag is
	/// turned back on, then its new and notice icons are reapplied.
	/// </summary>
	void OnDestroy(){
		CollectionManager.isLineRenderActive = true;
		SingletonBehaviour<CollectionManager>.Instance.ApplyNewIconActive();
		SingletonBehaviour<CollectionManager>.Instance.ApplyNoticeIconActive();
	}

	#endregion

	#region LiteralMethod
	// 初期化
	private void Init() {

		SingletonBehaviour<CommonUtil>.Instance.CallAnalyticsMethod(CommonUtil.UINameType.DetailView);

		// Paired muscles get left/right switching. The right button is disabled when the current
		// ID is not used, and the left one when its left counterpart is not used. A completed
		// collection re-enables both. Example: current RightCalf used, LeftCalf unused and the
		// collection incomplete gives the right button enabled, the left disabled, and the right
		// side shown.
		if(IsPairMuscle(DetailViewManager.nowStatueID)) {
			if(!SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed(DetailViewManager.nowStatueID)) {
				rightButton.interactable = false;
			}

			if(!SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed(ConvertToLeftID(DetailViewManager.nowStatueID))) {
				leftButton.interactable = false;
			}

			if(CollectionManager.isMuscleComplete == true) {
				rightButton.interactable = true;
				leftButton.interactable = true;
			}
			// The left side is preferred whenever its counterpart is used or the collection is
			// complete; otherwise the right side is shown. Both Show methods convert nowStatueID
			// themselves, so the current value may be either side.
			if(SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed(ConvertToLeftID(DetailViewManager.nowStatueID)) || CollectionManager.isMuscleComplete == true) {
				ShowLeftMuscle();
			} else {
				ShowRightMuscle();
			}
		} else {
			// Any ID outside the twelve paired types takes the single-view layout.
			ShowMuscleDetail();
		}

	}

	/// <summary>
	/// Rebuilds every visible part of the screen from the current nowStatueID, so callers must set
	/// nowStatueID to the wanted side first. It always resets to the story tab and marks the entry
	/// as shown.
	/// </summary>
	private void SetUp() {
		// デフォルトのスクロール位置記憶
		scrollContentsDefaultPosition = scrollContentsObject.transform.localPosition;

		// Names are read from the right-side entry and stripped of their side words, so both sides
		// of a pair show the same heading. The story text and sprite still come from the current,
		// possibly left, ID.
		int rightID = (int)CollectionManager.ConvertLeftMuscleTypeToRightMuscleType((MuscleData.muscleType)DetailViewManager.nowStatueID);
		
		//文章をセット;
		descriptionText.text = SingletonBehaviour<MuscleDataManager>.Instance.GetData(DetailViewManager.nowStatueID).storyText;
		muscleNameText.text = CommonUtil.EraseLeftAndRightWords(SingletonBehaviour<MuscleDataManager>.Instance.GetData(rightID).originalMuscleName);
		subMuscleNameText.text = CommonUtil.EraseLeftAndRightWords(SingletonBehaviour<MuscleDataManager>.Instance.GetData(rightID).originalSubMuscleName);

		//画像を更新
		storyTabObject.transform.SetParent(validTabParentObject.transform);
		// Reparenting the two tabs marks the selection: story goes under the valid parent and
		// description under the invalid parent, the reverse of ShowDescriptionText.
		descriptionTabObject.transform.SetParent(invalidTabParentObject.transform);
		// The description tab is usable only when IsPartsUsed with the extra true flag passes for
		// this ID, or when the collection is complete. Otherwise its label becomes placeholder
		// marks, greyed to half brightness, and its button is made non-interactable.
		if(SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)DetailViewManager.nowStatueID, true) || CollectionManager.isMuscleComplete == true) {
			descriptionTabText.text = "ﾏｯﾁｮｯﾁｮ講座";
			descriptionTabText.color = SetColor(1f, 1f, 1f, 1f);
			descriptionTabObject.GetComponent<Button>().interactable = true;
		} else {
			descriptionTabText.text = "？？？";
			descriptionTabText.color = SetColor(0.5f, 0.5f, 0.5f, 1f);
			descriptionTabObject.GetComponent<Button>().interactable = false;
		}

		// resourceMuscleNameString is indexed by the raw ID, so it needs an entry for every ID
		// that can reach this screen. The white variant matches the story tab being selected.
		muscleImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName(ResourceManager.resourceMuscleNameString[DetailViewManager.nowStatueID],Const.CharacterID.MainHeroWhite);
		muscleImage.SetNativeSize();

		//一部の画像は180度回転して表示
		if(DetailViewManager.nowStatueID == ((int)MuscleData.muscleType.LeftForearm) || 
			DetailViewManager.nowStatueID == ((int)MuscleData.muscleType.LeftCalf)) {
			// The image component is shared between sides, so the angle is set explicitly in both
			// branches. Without the reset to 0, a left forearm or left calf viewed before
			// switching sides would leave the other side upside down.
			muscleImage.transform.eulerAngles = SetVector3(0, 0, 180);
		} else {
			muscleImage.transform.eulerAngles = SetVector3(0, 0, 0);
		}

		scrollContentsObject.transform.localPosition = scrollContentsDefaultPosition;

		// The shown flag is written and saved only on the first visit, so repeated side switches
		// do not save again.
		if(UserData.isMuscleInformationShowed[DetailViewManager.nowStatueID] == false) {
			UserData.isMuscleInformationShowed[DetailViewManager.nowStatueID] = true;
			SingletonBehaviour<SaveDataManager>.Instance.SaveIsMuscleInformationShowed(UserData.isMuscleInformationShowed);
		}
	}

	/// <summary>
	/// Converts the current ID to its left counterpart, rebuilds, hides the left selector, and
	/// shows the right selector only if the right counterpart is used. The right selector is not
	/// hidden here, so it otherwise keeps its previous state.
	/// </summary>
	public void ShowLeftMuscle() {

		DetailViewManager.nowStatueID = (int)ConvertToLeftID((MuscleData.muscleType)DetailViewManager.nowStatueID);
		SetUp();
		leftButtonSelectObj.SetActive(false);
		if(SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed(ConvertToRightID(DetailViewManager.nowStatueID))) {
			rightButtonSelectObj.SetActive(true);
		}
	}

	/// <summary>
	/// Mirror of ShowLeftMuscle: converts to the right side, rebuilds, shows the left selector when
	/// the left counterpart is used, and always hides the right selector.
	/// </summary>
	public void ShowRightMuscle() {
		DetailViewManager.nowStatueID = (int)ConvertToRightID((MuscleData.muscleType)DetailViewManager.nowStatueID);
		SetUp();
		if(SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed(ConvertToLeftID(DetailViewManager.nowStatueID))) {
			leftButtonSelectObj.SetActive(true);
		}
		rightButtonSelectObj.SetActive(false);

		return;
	}

	//筋肉ではなくマメ知識
	public void ShowMuscleDetail() {

		// The side switch is hidden, and the text window and image are moved to fixed local
		// positions of y = 17 and y = -307 before SetUp fills them in.
		leftAndRightObjectParent.SetActive(false);
		detailTextSubWindow.transform.localPosition = SetVector3(0, +17f, 0);

		muscleImageObject.transform.localPosition = SetVector3(0, -307f, 0);

		SetUp();
	}

	/// <summary>
	/// 筋肉を左バージョンにする
	/// </summary>
	/// <param name="srcID">Source identifier.</param>
	MuscleData.muscleType ConvertToLeftID(MuscleData.muscleType srcID) {
		// Maps each right limb type to its left counterpart; any other value, including left
		// types, comes back unchanged. So RightCalf becomes LeftCalf and LeftCalf stays LeftCalf.
		switch(srcID) {
			case MuscleData.muscleType.RightUpperArm: return MuscleData.muscleType.LeftUpperArm;
			case MuscleData.muscleType.RightForearm: return MuscleData.muscleType.LeftForearm;
			case MuscleData.muscleType.RightHand: return MuscleData.muscleType.LeftHand;
			case MuscleData.muscleType.RightThigh: return MuscleData.muscleType.LeftThigh;
			case MuscleData.muscleType.RightCalf: return MuscleData.muscleType.LeftCalf;
			case MuscleData.muscleType.RightFoot: return MuscleData.muscleType.LeftFoot;
			default: return srcID;
		}
	}
	/// <summary>
	/// Int overload for IDs held in nowStatueID. An int that names no listed member falls to the
	/// default branch and is returned as is.
	/// </summary>
	MuscleData.muscleType ConvertToLeftID(int srcID) { return ConvertToLeftID((MuscleData.muscleType)srcID); }

	/// <summary>
	/// 筋肉を右バージョンにする
	/// </summary>
	/// <returns>The to right I.</returns>
	/// <param name="srcID">Source I.</param>
	MuscleData.muscleType ConvertToRightID(MuscleData.muscleType srcID) {
		// Inverse of ConvertToLeftID: each left limb maps to its right counterpart and everything
		// else passes through. Converting a paired ID to the left and then to the right yields the
		// right one.
		switch(srcID) {
			case MuscleData.muscleType.LeftUpperArm: return MuscleData.muscleType.RightUpperArm;
			case MuscleData.muscleType.LeftForearm: return MuscleData.muscleType.RightForearm;
			case MuscleData.muscleType.LeftHand: return MuscleData.muscleType.RightHand;
			case MuscleData.muscleType.LeftThigh: return MuscleData.muscleType.RightThigh;
			case MuscleData.muscleType.LeftCalf: return MuscleData.muscleType.RightCalf;
			case MuscleData.muscleType.LeftFoot: return MuscleData.muscleType.RightFoot;
			default: return srcID;
		}
	}
	MuscleData.muscleType ConvertToRightID(int srcID) { return ConvertToRightID((MuscleData.muscleType)srcID); }

	/// <summary>
	/// 文章解説を表示
	/// </summary>
	public void ShowStoryText() {
		// Switches back to the story tab without touching names, rotation or shown flags. It reads
		// the current nowStatueID, so it follows whichever side was last set up.
		descriptionText.text = SingletonBehaviour<MuscleDataManager>.Instance.GetData(DetailViewManager.nowStatueID).storyText;
		storyTabObject.transform.SetParent(validTabParentObject.transform);
		descriptionTabObject.transform.SetParent(invalidTabParentObject.transform);
		muscleImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName(ResourceManager.resourceMuscleNameString[DetailViewManager.nowStatueID], Const.CharacterID.MainHeroWhite);
	}

	/// <summary>
	/// 黒解説を表示
	/// </summary>
	public void ShowDescriptionText() {
		// Shows the explanation text with the black sprite variant and swaps the tab parents. The
		// black shown flag is recorded and saved only the first time.
		descriptionText.text = SingletonBehaviour<MuscleDataManager>.Instance.GetData(DetailViewManager.nowStatueID).explainText;
		storyTabObject.transform.SetParent(invalidTabParentObject.transform);
		descriptionTabObject.transform.SetParent(validTabParentObject.transform);
		muscleImage.sprite = SingletonBehaviour<ResourceManager>.Instance.GetSpriteFromImageName(ResourceManager.resourceMuscleNameString[DetailViewManager.nowStatueID], Const.CharacterID.MainHeroBlack);

		if(UserData.isBlackMuscleInformationShowed[DetailViewManager.nowStatueID] == false) {
			UserData.isBlackMuscleInformationShowed[DetailViewManager.nowStatueID] = true;
			SingletonBehaviour<SaveDataManager>.Instance.SaveIsBlackMuscleInformationShowed(UserData.isBlackMuscleInformationShowed);
		}
	}

	/// <summary>
	/// 選択されている筋肉が「右側の」筋肉ならば true
	/// それ以外ならば false
	/// </summary>
	bool IsRightMuscle(MuscleData.muscleType srcType) {
		// True only for the six right limb types; left limbs and unpaired types give false.
		switch(srcType) {
			case MuscleData.muscleType.RightUpperArm:
			case MuscleData.muscleType.RightForearm:
			case MuscleData.muscleType.RightHand:
			case MuscleData.muscleType.RightThigh:
			case MuscleData.muscleType.RightCalf:
			case MuscleData.muscleType.RightFoot:
				return true;
			default:
				return false;
		}
	}
	bool IsRightMuscle(int srcType) { return IsRightMuscle((MuscleData.muscleType)srcType); }

	/// <summary>
	/// 選択されている筋肉が「左右対称」に分割できる筋肉ならば true
	/// それ以外ならば false
	/// </summary>
	bool IsPairMuscle(MuscleData.muscleType srcType) {
		// Lists all six limbs on both sides, which is exactly the set of inputs that one of the
		// two converters changes.
		switch(srcType) {
			case MuscleData.muscleType.RightUpperArm:
			case MuscleData.muscleType.RightForearm:
			case MuscleData.muscleType.RightHand:
			case MuscleData.muscleType.LeftUpperArm:
			case MuscleData.muscleType.LeftForearm:
			case MuscleData.muscleType.LeftHand:
			case MuscleData.muscleType.RightThigh:
			case MuscleData.muscleType.RightCalf:
			case MuscleData.muscleType.RightFoot:
			case MuscleData.muscleType.LeftThigh:
			case MuscleData.muscleType.LeftCalf:
			case MuscleData.muscleType.LeftFoot:
				return true;
			default:
				return false;
		}
	}
	bool IsPairMuscle(int srcType) { return IsPairMuscle((MuscleData.muscleType)srcType); }

	#endregion
}
