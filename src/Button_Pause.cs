/*
 * Pauses by setting timeScale to 0 and opening the Pause popup. Resume restores it.
 */
using UnityEngine;

public class Button_Pause : Button_PopupCloseAnimation {

	[HideInInspector]
	public bool disablePause = false;

	public void Pause()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		if (!disablePause) 
		{
			SoundPlayManager.Instance.PlayCommonButton();
			Time.timeScale = 0.0f;
			PopupManager.CreatePopup("Pause");
		}
	}

    public void Resume()
    {
        if (!CheckTransition(0f))
        {
            return;
        }
        CloseAnimation();
    }

    private void CloseAnimation()
    {
        // This listener is added before base.Close adds its Destroy and callback listeners, so it
        // runs first.
        closeAnimation.onFinished.AddListener(() => Time.timeScale = 1.0f);
        base.Close(false); //必ず親クラスのCallbackAfterClose呼び出し前に、timeScaleを戻す必要がある
    }
}
