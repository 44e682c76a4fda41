/*
 * Shows the new-buddha result after a sculpture is finished. It picks the statue image by
 * material, labels the statue "new" if it is the first copy, and records the statue for a later
 * Memory story.
 */
using UnityEngine;

public class Button_Nyukon : Button_PopupCloseAnimation {

    [SerializeField]
    private GameObject screenSizeButton;

	//Buttons
 	public void ShowGetNewBuddha()
	{
        if (!CheckTransition(0f))
        {
            return;
        }
        CommonUtil.nowUIName = "GetNewBuddha";
        RankManager.DataUpdateForGetNewBuddha();
        // Saved before the result is shown, so the flag is already stored if the game exits while
        // the screen is up.
        UserData.isIllegalExitFromGetBuddha = true;
        SaveDataManager.Instance.SaveIsIllegalExitFromGetBuddha(UserData.isIllegalExitFromGetBuddha);
        // The detail sprite name is the statue's imageName followed by the name of the material.
        SculptureManager.Instance.getNewBuddhaImage.sprite = BuddhaDataManager.Instance.GetDetailStatueSpriteFromImageName(BuddhaDataManager.Instance.GetData(UserData.lastGetStatueID).imageName + DetailViewManager.materialName[UserData.lastGetStatueMaterialID]);
        string newBuddhaNameImageName = "GetNewBuddha_name" + BuddhaDataManager.Instance.GetData(UserData.lastGetStatueID).imageName;
        // Drops the last character of imageName. For example, "Abc1" gives "GetNewBuddha_nameAbc".
        // An empty imageName would make Remove throw.
        newBuddhaNameImageName = newBuddhaNameImageName.Remove(newBuddhaNameImageName.Length - 1, 1);
        SculptureManager.Instance.buddhaNameImage.sprite = BuddhaDataManager.Instance.GetBuddhaNameSpriteFromImageName(newBuddhaNameImageName);

        // Any material other than Wood is counted in GoldBuddhaQuantity. A count of exactly 1
        // means this is the first copy, so the "new" label shows.
        if(UserData.lastGetStatueMaterialID == (int)DetailViewManager.MaterialKinds.Wood)
        {
            if (UserData.WoodBuddhaQuantity[UserData.lastGetStatueID] == 1)
            {
                SculptureManager.Instance.SetNewTextImageObjectActive();
            }
            else
            {
                SculptureManager.Instance.SetNewTextImageObjectActive(false);
            }
        }
        else
        {
            if (UserData.GoldBuddhaQuantity[UserData.lastGetStatueID] == 1)
            {
                SculptureManager.Instance.SetNewTextImageObjectActive();
            }
            else
            {
                SculptureManager.Instance.SetNewTextImageObjectActive(false);
            }
        }
        SculptureManager.Instance.SetNewBuddhaTextImage(UserData.lastGetStatueMaterialID);
        SculptureManager.Instance.getNewBuddhaObject.SetActive(true);
        SculptureManager.Instance.InitSculpProgress();
        UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
        // Button_Dialog.ChangeScreen reads nowStatueID as the story minor ID when a Memory is
        // played.
        DetailViewManager.nowStatueID = UserData.lastGetStatueID;
        BuddhaInfoController.Instance.UpdateText();
    }

    //Buttons
    public void DestroyGetBuddhaEffect()
    {
        Destroy(SculptureManager.Instance.breatheLifeEffectObj);
    }

    public void ProgressEffect()
    {
        // Hides the full-screen button and plays the disappear clip on GetBuddhaEffect.
        // SetScreenSizeButtonActive shows the button again.
        screenSizeButton.SetActive(false);
        var animator = GameObject.Find("GetBuddhaEffect").GetComponent<Animator>();
        animator.Play("GetBuddhaEffect03Disappear");
    }

	//Common Buttons
 	public void Close()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		CloseAnimation();
	}

	private void CloseAnimation()
	{
		base.Close(false);
	}

    public void SetScreenSizeButtonActive()
    {
        screenSizeButton.SetActive(true);
    }
}
