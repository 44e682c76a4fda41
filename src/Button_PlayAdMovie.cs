/*
 * Starts the rewarded movie from the ad dialog, or a dummy popup in debug modes. It then cleans up
 * when the reward arrives.
 */
using UnityEngine;
using UnityEngine.Events;

public class Button_PlayAdMovie : Button_PopupCloseAnimation {

	//Common Buttons
	public void ShowDummyAdMovie()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
        Close();

        if (UserData.IsTrainingFase)
        {
            TrainingManager.Instance.SetActiveChargeButton(false);
        }
        else
        {
            SculptureManager.Instance.SetActiveBuddhaPowerUnleashButton(false);
        }
		Destroy(GameObject.Find("DialogPopup"));
		PopupManager.isPopupCreated = false;
        SoundPlayManager.Instance.PlayCommonButton();

		// Button_PopupCloseAdMovie closes this popup in debug modes.
		PopupManager.CreatePopup("DummyAdMoviePopup");
	}
		
	public void ShowAdMovie()
	{
        // 画面遷移中は動画を出さないので、報酬もBGMもそのまま
        if (Dortefen.PageFlow.PageFlowManager.Instance.IsPageFlowExecute)
        {
            return;
        }
        Dortefen.PageFlow.SoundManager.Instance.StopBGM();
        // The reward flag for the current rank is set and the BGM is stopped before the movie
        // plays.
        UserData.isMovieRewardGot[UserData.NowRank] = true;
        CommonUtil.nowScreenOrientation = Screen.orientation;
		//Debug表示の時はDummyを表示
		if(DebugManager.Instance.IsDebugVisibleMode() || DebugManager.Instance.useDebugMovieReward)
		{
            ShowDummyAdMovie();
		}
		else
		{
            if (!CheckTransition(0f))
            {
                return;
            }
            Close();

            if (UserData.IsTrainingFase)
            {
                TrainingManager.Instance.SetActiveChargeButton(false);
            }
            else
            {
                SculptureManager.Instance.buddhaPowerUnleashButtonObject.SetActive(false);
            }
            Destroy(GameObject.Find("DialogPopup"));
            PopupManager.isPopupCreated = false;
            // The real path hides the charge button or the unleash button, removes the dialog, and
            // hands off to the movie reward player. GetMovieReward runs the same cleanup when the
            // reward is delivered.
            AdfurikunManager.Instance.adfurikunMovieRewardUtilityObject.playMovieReward();
		}
	}

    public void GetMovieReward()
    {
        Debug.Log("[GetMovieReward]");
        Close();
        if (UserData.IsTrainingFase)
        {
            TrainingManager.Instance.SetActiveChargeButton(false);
        }
        else
        {
            SculptureManager.Instance.buddhaPowerUnleashButtonObject.SetActive(false);
        }
        Destroy(GameObject.Find("DialogPopup"));
        PopupManager.isPopupCreated = false;
        AdfurikunManager.Instance.AfterMovieFinish();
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
}
