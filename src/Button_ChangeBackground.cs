/*
 * Forwards a button press to DetailViewManager to change the background image.
 */
using UnityEngine;

public class Button_ChangeBackground : MonoBehaviour
{
	public void Change ()
	{
		DetailViewManager.Instance.ChangeBackgroundImage();
	}
}
