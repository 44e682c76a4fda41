/*
 * Settings popup whose BGM and SE sliders act as mute switches. Awake copies the stored mute flags
 * into the sliders as 0 or 1. Each slider change then writes the flags back, applies the volumes,
 * plays the select sound and saves both flags.
 */
using UnityEngine;
using UnityEngine.UI;
using Casual.Advertisements;

//BGM切替
public class SettingPopup : MonoBehaviour {

	[SerializeField] public GameObject closeButton;

	[SerializeField] private Slider BGMSlider;
	[SerializeField] private Slider SESlider;

	/// <summary>
	/// Setting slider values in Awake can fire the change callback, so ApplyVolumeChange ignores
	/// calls until this is true.
	/// </summary>
	private bool isLoadComplete = false;

	[SerializeField] private GameObject[] officialHideObjects;

	void Awake ()
	{
		// The serialized slider references are replaced by objects found by name in the scene.
		BGMSlider = GameObject.Find("BGMSlider").GetComponent<Slider>();
		if (SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute) {
			BGMSlider.value = 0;
		} else {
			BGMSlider.value = 1;
		}

		SESlider = GameObject.Find("SESlider").GetComponent<Slider>();
		if (SingletonBehaviour<CommonDataStorage>.Instance.isSeMute) {
			SESlider.value = 0;
		} else {
			SESlider.value = 1;
		}
		
		isLoadComplete = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Every opening of the popup counts down the interstitial ad interval.
		AdManager.Instance.InterstitialIntervalDecrement();
		
		if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){
			foreach(GameObject off in officialHideObjects){
				off.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		CommonUtil.CheckEscapeKey(closeButton);

	}
	
	//スライダーが変更されたら呼ばれる
	public void ApplyVolumeChange()
	{
		//起動直後は処理しない
		if(!isLoadComplete){
			return;
		}
		
		if(Debug.isDebugBuild){
			Debug.Log("[ApplyVolumeChange] BGM:"+BGMSlider.value+"SE:"+SESlider.value);
		}

		// Only exactly 0 counts as muted; any other value unmutes.
		if(BGMSlider.value == 0){
			SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = true;
		}else{
			SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute = false;
		}

		if(SESlider.value == 0){
			SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = true;
		}else{
			SingletonBehaviour<CommonDataStorage>.Instance.isSeMute = false;
		}
		
		// Volumes are applied before the select sound plays, so that click already follows the new
		// SE mute state.
		SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume();
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume();
		SingletonBehaviour<SoundPlayManager>.Instance.PlaySeSelect();
		
		SingletonBehaviour<SaveDataManager>.Instance.SaveBgmIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isBgmMute);
		SingletonBehaviour<SaveDataManager>.Instance.SaveSeIsMute(SingletonBehaviour<CommonDataStorage>.Instance.isSeMute);
	}
}
