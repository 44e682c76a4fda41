/*
 * Closes the oracle or dummy-movie popups and then shows the buddha power unleash.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_PopupCloseAdMovie : Button_PopupCloseAnimation {

	void Awake()
	{
	}

    public void CloseOracleAndCreateBuddhaPowerUnleash()
    {
        // The popup is closed and the oracle time saved only while the oracle is available. The
        // unleash is shown either way.
        if(TimeManager.Instance.IsOracleAvailable())
        {
            Close();
            TimeManager.Instance.SaveOracleTime();
        }
        BuddhaPowerUnleashManager.Instance.ShowBuddhaPowerUnleash();
    }

	public void CloseDummyAdMoviePopupAndDetectAndCreateOracle()
	{
		//Debug表示の時はDummyを表示
		if(DebugManager.Instance.IsDebugVisibleMode() || DebugManager.Instance.useDebugMovieReward)
		{
			// Closes only in debug modes and only when a DummyAdMoviePopup object exists.
			if (GameObject.Find("DummyAdMoviePopup"))
			{
				Close();
			}
		}
		BuddhaPowerUnleashManager.Instance.DetectOracleAndBuddhaPowerUnleash();
	}

	//Common Buttons
 	public void Close()
	{
		if (!CheckTransition(0f))
		{
			return;
		}
		CloseAnimation();
	}

	private void CloseAnimation()
	{
		base.Close(false);
	}
}
