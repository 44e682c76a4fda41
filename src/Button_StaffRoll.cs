/*
 * Forwards the staff roll button click to StaffRollManager.
 */
using UnityEngine;

public class Button_StaffRoll : MonoBehaviour {
    public void OnClickStaffRollButton() {
        SingletonBehaviour<StaffRollManager>.Instance.StaffRollButton();
    }
}
