/*
 * Runs when play enters the game from a startup scene other than Game: the footer ad is turned off
 * if the next screen is DetailView or Story, game center is initialised, and the intermediate step
 * only runs the base one as a coroutine.
 */
using UnityEngine;
using System.Collections;
using Casual.Advertisements;

/// <summary>
/// "Game以降"用フローロジック.
/// Game以外のゲーム起動シーンから最初にきたときのフローロジック.
/// </summary>
using Dortefen.PageFlow;
using System.Collections;
public class FlowLogic_Game : FlowBaseLogic
{
		public override IEnumerator ExecutePreProcess ()
		{
				Debug.Log ("<color=#666666ff>FlowBaseLogic</color>.preProcess(): start.");
				if (NextScreenId == "DetailView" || NextScreenId == "Story") {
						AdManager.Instance.DisableAd(AdManager.AdType.Footer);
				}
				MyGameCenterManager.Instance.Init ();
				Debug.Log ("<color=#666666ff>FlowBaseLogic</color>.preProcess(): end.");
				yield return null;
		}

		public override IEnumerator ExecuteIntermediateProcess ()
		{
				yield return MonoBehaviourObject.StartCoroutine (base.ExecuteIntermediateProcess ());
		}
}
