/*
 * Base for popup buttons: it plays the close tween, destroys the popup when the tween finishes,
 * and then runs an optional callback once.
 */
using UnityEngine;
using UnityEngine.Events;
using uTools;

public class Button_PopupCloseAnimation : Button_Base
{
	public GameObject closePopupObj; 
	public uTweener closeAnimation;
	public CloseAfterEvent callBack;


	//アニメーション再生後
	public virtual void Close()
	{
		Close(true);
	}

	public virtual void Close(bool isCheckTransition)
	{
		// Subclasses call Close(false) after their own CheckTransition.
		if (isCheckTransition && !CheckTransition(0f))
		{
			return;
		}

        // With no closePopupObj there is no sound, tween or destroy; only the flag below is reset.
        // With no closeAnimation the popup is not destroyed.
        if (closePopupObj != null)
        {
            SoundPlayManager.Instance.PlayPopupClose();
            if (closeAnimation != null)
            {
                closeAnimation.onFinished.AddListener(() =>
                {
                    Destroy(closePopupObj);
                });
                closeAnimation.enabled = true;

                if (callBack != null)
                {
                    // callBack is cleared after it runs, so an assigned handler fires once. These
                    // listeners are added on every call.
                    closeAnimation.onFinished.AddListener(() =>
                    {
                        callBack();
                        callBack = null;
                    });

                }
            }

        }
        // Cleared at once, before the tween finishes.
        PopupManager.isPopupCreated = false;
    }

    public delegate void CloseAfterEvent();
}
