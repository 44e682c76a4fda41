/*
 * Restores DetailViewManager's buttons before the animated close. As an override, it also runs
 * through base references.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_PopupCloseBuddhaInformation : Button_PopupCloseAnimation {

	void Awake()
	{
	}
	//Common Buttons
	public override void Close()
	{
        DetailViewManager.Instance.ShowButtons();
        base.Close();
	}
}
