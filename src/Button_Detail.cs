/*
 * Opens the BuddhaDetail popup with game time paused, and closes it with time resumed once the
 * close animation finishes.
 */
using UnityEngine;

public class Button_Detail : Button_PopupCloseAnimation
{
	[HideInInspector]
	public bool disablePause;

	public void ShowDetail()
	{
		if (CheckTransition() == false)
		{
			return;
		}

		// The transition gate has already been taken at this point, even when disablePause stops
		// the popup from opening.
		if (disablePause == false)
		{
			SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
			Time.timeScale = 0f;
			PopupManager.CreatePopup("BuddhaDetail", true);
		}
	}

	public void CloseDetail()
	{
		if (CheckTransition() == false)
		{
			return;
		}
		CloseAnimation();
	}

	private void CloseAnimation()
	{
		// timeScale is restored in the animation's finish callback, so game time stays at 0 until
		// the close animation ends.
		closeAnimation.onFinished.AddListener(() =>
		                                           {
			Time.timeScale = 1f;
		});

		base.Close (false);
	}
}
