/*
 * EnableAlert only closes the popup after the transition check.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_Notification : Button_PopupCloseAnimation {

    public void EnableAlert()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		base.Close(false);
	}
}
