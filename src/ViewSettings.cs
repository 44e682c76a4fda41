/*
 * Keeps the BGM and SE toggles in step with the stored mute flags and saves changes. Each setter
 * calls the sound manager, saves the mute flag as it then stands, and re-syncs the toggle, which
 * is on when the sound is not muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewSettings : SingletonBehaviour<ViewSettings>
{
	public Toggle bgmButton;
	public Toggle seButton;
	public Toggle alertButton;
	[HideInInspector]
	public bool initFinished;

	public void Start()
	{
		bgmButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute;
		seButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isSeMute;
		// Set only after both toggles have been synced from storage.
		initFinished = true;
	}

	/// <summary>
	/// BGM音量をセットする
	/// </summary>
	public void SetBgmVolume()
	{
		SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume();
		// Saves the flag as it stands after the sound manager call, so storage matches it.
		SingletonBehaviour<SaveDataManager>.Instance.SaveBgmIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute);
		bgmButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute;
	}

	/// <summary>
	/// SE音量をセットする
	/// </summary>
	public void SetSeVolume()
	{
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume();
		SingletonBehaviour<SaveDataManager>.Instance.SaveSeIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isSeMute);
		seButton.isOn = !SingletonBehaviour<CommonDataStorage>.Instance.isSeMute;
	}

	public void SetAlertMute()
	{
	}
}
