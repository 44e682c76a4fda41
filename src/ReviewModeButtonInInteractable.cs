/*
 * At start, disables the attached button in review mode; otherwise it keeps its setting.
 */
using UnityEngine;

[RequireComponent (typeof(UnityEngine.UI.Button))]
public class ReviewModeButtonInInteractable : MonoBehaviour {
			
		// Use this for initialization
		void Start () {
        if (DebugManager.Instance.IsReviewMode ()) {
						GetComponent<UnityEngine.UI.Button>().interactable = false;
				}
		}
}
