/*
 * After the title transition, shows the ReviewModeInfo popup when review mode is on, then runs the
 * base post-process and waits for it.
 */
using UnityEngine;
using System.Collections;
using Dortefen.PageFlow;

public class FlowLogic_FirstTitle : FlowBaseLogic
{
    public override IEnumerator ExecutePostProcess()
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsReviewMode())
        {
            PopupManager.CreatePopup("ReviewModeInfo", true);
        }
        
        yield return MonoBehaviourObject.StartCoroutine(base.ExecutePostProcess());
    }
}
