/*
 * Hides its game object at start in official mode.
 */
using UnityEngine;

public class OfficialModeInActive : MonoBehaviour {
		
		// Use this for initialization
		void Start () {
				if (DebugManager.Instance.IsOfficialMode ()) {
						gameObject.SetActive (false);
				}
		}
}
