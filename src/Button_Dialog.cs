/*
 * Handles the buttons of the shared "DialogPopup" confirm dialog and acts on the static
 * DialogPopup.nowDialogFunctionKind. That kind carries the same values the opening buttons pass to
 * ShowDialog. Confirming Memory or SelectEnding closes the popup and runs ChangeScreen, which sets
 * the story IDs and starts a page flow to the "Story" screen. The review kinds save a never-show
 * flag before opening a store page. Most actions destroy the popup by name and clear
 * PopupManager.isPopupCreated. They do this at once, without waiting for the close tween.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Casual.Advertisements;
using Dortefen.Analytics;

public class Button_Dialog : Button_PopupCloseAnimation {

	/// <summary>
	/// Only the asset's name is used: ChangeScreen resolves it to a flow logic type. If it is left
	/// null, Flow is called with a null flow.
	/// </summary>
	public TextAsset flowLogic;

	//Buttons
 	public void DetectAndExecute()
    {
        // Memory and SelectEnding both go to ShowStory because ChangeScreen tells them apart later
        // by the same static field. Default does nothing.
        switch (DialogPopup.nowDialogFunctionKind)
        {
            case DialogPopup.DialogFunctionKind.Memory:
                ShowStory();
                break;
            case DialogPopup.DialogFunctionKind.SelectEnding:
                ShowStory();
                break;
            case DialogPopup.DialogFunctionKind.Review:
            case DialogPopup.DialogFunctionKind.StaffRollReview:
                ShowReviewPage();
                break;
            case DialogPopup.DialogFunctionKind.ResetMuscle:
                ExecuteResetMuscle();
                break;
            case DialogPopup.DialogFunctionKind.BoseStore:
                ShowBoseStorePage();
                break;
            case DialogPopup.DialogFunctionKind.GotResetMarathonSpell:
                CommonUtil.Instance.ShowGotResetMarathonSpellDialog(1);
                break;
            case DialogPopup.DialogFunctionKind.Default:
                break;
        }
    }

    //Buttons
    public void ShowStory()
    {
		// If CheckTransition(0f) fails, nothing is closed and no screen change starts.
		if (!CheckTransition(0f))
		{
			return;
		}
		Close();
		// The popup object is destroyed by name here in addition to Close's tweened destroy, so
		// the flag is cleared right away.
		Destroy(GameObject.Find("DialogPopup"));
		PopupManager.isPopupCreated = false;
        SoundPlayManager.Instance.PlayCommonButton();
        ChangeScreen();
    }

    private void ShowReviewPage()
    {
        // StaffRollReview and Review share this method. This flag picks which never-show flag is
        // saved and where the game goes next.
        var isStaffRollReview = false;

        if (DialogPopup.nowDialogFunctionKind == DialogPopup.DialogFunctionKind.StaffRollReview)
        {
            isStaffRollReview = true;
        }

        if(isStaffRollReview)
        {
            // isReviewDialogEnd is set on the staff roll manager so it knows the dialog has been
            // answered.
            StaffRollManager.Instance.isReviewDialogEnd = true;
            UserData.neverShowStaffRollReviewDialog = true;
            SaveDataManager.Instance.SaveNeverShowStaffRollReviewDialog(UserData.neverShowStaffRollReviewDialog);
        }
        else
        {
            UserData.neverShowReviewDialog = true;
            SaveDataManager.Instance.SaveNeverShowReviewDialog(UserData.neverShowReviewDialog);
        }
        
        // Both never-show flags are saved before the store page opens, so the dialog is not
        // offered again after rating.
        Application.OpenURL(string.Format("https://play.google.com/store/apps/details?id={0}", "com.example.pumpup"));
		Destroy(GameObject.Find("DialogPopup"));
		PopupManager.isPopupCreated = false;

        // Advances the story page only when a UI_Story object exists in the scene.
        if(GameObject.Find("UI_Story"))
        {
            StoryManager.Instance.ProgressPage();
        }

        // A staff-roll review always moves to the next scene. A normal review in the Training UI
        // sets isGetRewardByReview before showing the power-unleash reward.
        if(isStaffRollReview)
        {
            StoryManager.Instance.MoveToNextScene();
        }
        else if(CommonUtil.nowUIName == CommonUtil.UINames[(int)CommonUtil.UINameType.Training])
        { 
            TrainingManager.isGetRewardByReview = true;
            BuddhaPowerUnleashManager.Instance.ShowBuddhaPowerUnleash();
        }
    }

    public void ReviewLater()
    {
		Close();
    }

    public void NeverReview()
    {
        var isStaffRollReview = false;

        if(DialogPopup.nowDialogFunctionKind == DialogPopup.DialogFunctionKind.StaffRollReview)
        {
            isStaffRollReview = true;
        }

        // The staff-roll path leaves the dialog without calling Close and moves straight to the
        // next scene. The normal path only saves the flag and closes.
        if(isStaffRollReview)
        {
            StaffRollManager.Instance.isReviewDialogEnd = true;
            StoryManager.Instance.MoveToNextScene();
            UserData.neverShowStaffRollReviewDialog = true;
            SaveDataManager.Instance.SaveNeverShowStaffRollReviewDialog(UserData.neverShowStaffRollReviewDialog);
        }
        else
        {
            UserData.neverShowReviewDialog = true;
            SaveDataManager.Instance.SaveNeverShowReviewDialog(UserData.neverShowReviewDialog);
            Close();
        }
    }

	public void ChangeScreen()
	{
		Debug.Log("ChangeScreen:" + DialogPopup.nowDialogFunctionKind);

        // Memory plays the statue story of DetailViewManager.nowStatueID. SelectEnding also saves
        // the chosen ending as the last exit and sends an analytics event with the transmigration
        // count and ending ID. Other kinds leave the game state and story IDs unchanged.
        switch (DialogPopup.nowDialogFunctionKind)
        {
            case DialogPopup.DialogFunctionKind.Memory:
                MainGameManager.NowGameState = MainGameManager.GameState.Memory;
                UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.BUDDHA_STORY;
                UserData.NowStoryMinorID = DetailViewManager.nowStatueID;
                break;
            case DialogPopup.DialogFunctionKind.SelectEnding:
                MainGameManager.NowGameState = MainGameManager.GameState.SelectedEnding;
                UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.ENDING;
                UserData.NowStoryMinorID = EndingSelectManager.nowSelectingEndingID;
                UserData.lastExitFromNormalEnding = EndingSelectManager.nowSelectingEndingID;
                SaveDataManager.Instance.SaveLastExitFromNormalEnding(UserData.lastExitFromNormalEnding);
                SimpleGoogleAnalytics.Instance.TrackEvent("EndingSelect", UserData.TransmigrationCount.ToString(), EndingSelectManager.nowSelectingEndingID.ToString(), 0);
                break;
        }


        AbstractFlowLogic nextFlow = null;

        if(flowLogic != null)
        {
            // The type comes from PageFlowManager.GetFlowLogicType by asset name and is created
            // through its parameterless constructor.
            nextFlow = (AbstractFlowLogic)System.Activator.CreateInstance(PageFlowManager.GetFlowLogicType(flowLogic.name));
            if(nextFlow != null)
            {
                // The flow always targets the "Story" screen with header and menu shown, and it
                // hides the footer ad.
                nextFlow.NextScreenId = "Story";
                nextFlow.IsVisibleCommonHeader = true;
                nextFlow.IsVisibleCommonMenu = true;
                AdManager.Instance.DisableAd(AdManager.AdType.Footer);
            }
            else
            {
                Debug.LogError("null");
            }
        }

        // Clearing IsPageFlowExecute first lets Flow start even if a flag was left set.
        // Button_PlayAdMovie.ShowAdMovie refuses to run while it is true.
        PageFlowManager.Instance.IsPageFlowExecute = false;
        PageFlowManager.Instance.Flow(nextFlow, PageFlowConst.PageFlowFadePattern.MenuFade, PageFlowConst.PageFlowPattern.Normal);
    }

	private void ShowSelectEndingEffect(int srcValue)
	{
		// Follows the same teardown as ShowStory, then hands srcValue to EndingSelectManager
		// instead of changing screen.
		if (!CheckTransition(0f))
		{
			return;
		}
		Close();
		Destroy(GameObject.Find("DialogPopup"));
		PopupManager.isPopupCreated = false;
        SoundPlayManager.Instance.PlayCommonButton();
        EndingSelectManager.Instance.ShowEndingSelectEffect(srcValue);
	}

	//Common Buttons
 	public void Close()
	{
		// Checks the transition once here, then calls base.Close(false) so the base does not check
		// again.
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

    public void ShareWithTwitter()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Twitter);
    }

    public void ShareWithFacebook()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Facebook);
    }

    public void ShareWithLine()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Line);
    }

    public void ExecuteShareFixedImage(SocialConnector.ServiceType shareType)
    {
        // After the share call the popup is destroyed, the story page advances if UI_Story exists,
        // and the share reward is granted. The reward step does not depend on any result from the
        // share.
        ShareFixedImage(shareType);

        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;
        if (GameObject.Find("UI_Story"))
        {
            StoryManager.Instance.ProgressPage();
        }
        CommonUtil.Instance.GetShareReward();
    }

    private void ShareFixedImage(SocialConnector.ServiceType shareType)
    {
        // The image is expected at share_image.png under persistentDataPath. This method does not
        // write that file.
        string saveScreenShotString = Application.persistentDataPath + "/share_image.png";

        var shareMessage = "リスのおっさんと肉塊あつめ #大胸筋RPG\n";
        var url = "[iOS] ios.pumpup.example\n[Android] android.pumpup.example\n[公式] www.pumpup.example";
        SocialConnectorAndroid.Share(shareMessage, url, saveScreenShotString);
    }

    private void ExecuteResetMuscle()
    {
        if (!CheckTransition(0f))
        {
            return;
        }
        Close();
        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;
        SoundPlayManager.Instance.PlayCommonButton();
        // Shows an interstitial, then enables RankUpManager's invisible button. Tapping that
        // button (Button_ResetMuscle.OnClickInvisibleButton) performs the actual reset.
        AdManager.Instance.ForciblyShowInterstitial();
        RankUpManager.Instance.SetInvisibleButtonEnable(true);
    }

    private void ShowBoseStorePage()
    {
        // Unlike the review flow, this sets no never-show flag before opening the store page.
        Application.OpenURL(string.Format("https://play.google.com/store/apps/details?id={0}", "com.example.bose"));
        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;
        if(GameObject.Find("UI_Story"))
        {
            StoryManager.Instance.ProgressPage();
        }
    }
}
