/*
 * Shared page-flow logic whose pre-process hides the footer ad when the next screen is Training,
 * Collection or Status; its post-process only logs, so the footer is not shown again here.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;
using Casual.Advertisements;

public class FlowLogic_Common : FlowBaseLogic
{
    public override IEnumerator ExecutePreProcess()
    {
		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.preProcess(): start.");

        if (NextScreenId == "Training" || NextScreenId == "Collection" || NextScreenId == "Status")
        {
            AdManager.Instance.DisableAd(AdManager.AdType.Footer);
        }
            

		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.preProcess(): end.");
		yield return null;
    }

    public override IEnumerator ExecutePostProcess()
    {
		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.postProcess(): start.");

		Debug.Log("<color=#666666ff>FlowBaseLogic</color>.postProcess(): end.");
		yield return null;
    }

}
