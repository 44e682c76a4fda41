/*
 * Page-flow logic for returning to the main screen. The pre-process step chooses Training or
 * Battle as the next screen from the training-phase flag, hides the footer ad, and saves the
 * phase, rank, stage and both buddha quantities. The post-process step shows the footer ad again.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;
using Casual.Advertisements;

public class FlowLogic_BackMain : FlowBaseLogic
{
    public override IEnumerator ExecutePreProcess()
    {
		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.preProcess(): start.");

        if (UserData.IsTrainingFase)
        {
            NextScreenId = "Training";
        }
        else
        {
            NextScreenId = "Battle";
        }

        AdManager.Instance.DisableAd(AdManager.AdType.Footer);

        // Five progress values are saved one by one before the screen changes.
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsTrainingFase(UserData.IsTrainingFase);
        SingletonBehaviour<SaveDataManager>.Instance.SaveNowRank(UserData.NowRank);
        SingletonBehaviour<SaveDataManager>.Instance.SaveNowStage(UserData.NowStage);
        SingletonBehaviour<SaveDataManager>.Instance.SaveWoodBuddhaQuantity(UserData.WoodBuddhaQuantity);
        SingletonBehaviour<SaveDataManager>.Instance.SaveGoldBuddhaQuantity(UserData.GoldBuddhaQuantity);	

		Debug.Log("<color=#cc8888ff>override FlowBaseLogic</color>.preProcess(): end.");
		yield return null;
    }

	public override IEnumerator ExecuteIntermediateProcess()
	{
		// Runs the base intermediate step on MonoBehaviourObject and waits for it to finish before
		// ending.
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
		yield break;
	}

    public override IEnumerator ExecutePostProcess()
    {
		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.postProcess(): start.");

		AdManager.Instance.EnableAd(AdManager.AdType.Footer);
		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.postProcess(): end.");
		yield return null;
    }
}
