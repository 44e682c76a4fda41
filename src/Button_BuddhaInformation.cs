/*
 * Slides this panel to local x -10 to show it and back to a remembered x to fold it, over 0.2 s
 * with iTween. It hides or restores DetailViewManager's buttons to match, and
 * isBuddhaInformationCreated records whether the panel is open. Showing is refused while the
 * detail buttons are inactive.
 */
using UnityEngine;

/// <summary>
/// 生物折り畳みギミック.
/// </summary>
public class Button_BuddhaInformation : SingletonBehaviour<Button_BuddhaInformation>
{
	public static bool isBuddhaInformationCreated = false;
	/// <summary>
	/// Static, so it is shared by all instances, and it only ever moves right, keeping the largest
	/// local x seen; e.g. a panel resting at x 300 stores 300, Show moves it to -10, and Hide,
	/// seeing -10 below 300, sends it back to 300.
	/// </summary>
	private static Vector3 defaultPos = new Vector3(0, 0, 0);

	/// <summary>
	/// 生物表示.
	/// </summary>
	public void ShowBuddhaInformation()
	{
		if (DetailViewManager.Instance.isButtonsActive == false)
		{
			return;
		}

		isBuddhaInformationCreated = true;

		DetailViewManager.Instance.HideButtons(true);

		var currentPos = gameObject.transform.localPosition;
		if (currentPos.x > defaultPos.x)
		{
			defaultPos = new Vector3(currentPos.x, gameObject.transform.localPosition.y);
		}

		var _pos = new Vector3(-10, 0, 0);
		iTween.MoveTo(gameObject, iTween.Hash ("position", _pos,
		                                       "easeType", iTween.EaseType.easeInOutQuad,
		                                       "time", 0.2f,
		                                       "loopType", iTween.LoopType.none,
		                                       "islocal", true));
	}
	
	/// <summary>
	/// 生物折り畳み.
	/// </summary>
	public void HideBuddhaInformation ()
	{
		var currentPos = gameObject.transform.localPosition;
		if (currentPos.x > defaultPos.x)
		{
			defaultPos = new Vector3(currentPos.x, gameObject.transform.localPosition.y);
		}

		isBuddhaInformationCreated = false;

		DetailViewManager.Instance.ShowButtons();

		var _pos = defaultPos;
		// Only x is tweened on the way back, so y and z stay as Show left them.
		iTween.MoveTo(gameObject, iTween.Hash ("x", _pos.x,
		                                       "easeType", iTween.EaseType.easeInOutQuad,
		                                       "time", 0.2f,
		                                       "loopType", iTween.LoopType.none,
		                                       "islocal", true));
	}
}
