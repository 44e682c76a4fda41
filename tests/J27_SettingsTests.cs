/*
 * Tests the settings popup: a prefab is built, opened through the menu's settings button, and its
 * BGM and SE sliders are moved. Each move is checked against the mute flags, the SoundManager
 * track volumes and the saved values. A restart then checks that the mute state is read back into
 * both the sound and the sliders. BuildSettingPopupPrefab and OpenSettings are internal so other
 * tests can reuse them, and the prefab must be built before OpenSettings runs.
 */
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J27_SettingsTests : GameTest
{
	// The SettingPopup prefab as Resources gives it: the popup script, its two sliders and a close button.
	internal static void BuildSettingPopupPrefab()
	{
		var prefab = Prefab("Popup/SettingPopup");
		Asset("BGMSlider", prefab).AddComponent<Slider>();
		Asset("SESlider", prefab).AddComponent<Slider>();
		var close = CloseButton<Button_Setting>(prefab, Asset("CloseButton", prefab));
		// The popup's closeButton points at the same object that carries the closing
		// Button_Setting.
		prefab.AddComponent<SettingPopup>().closeButton = close.gameObject;
	}

	// Opens the popup with the menu's settings button; the sliders call ApplyVolumeChange when moved.
	internal static GameObject OpenSettings()
	{
		new GameObject("Button_Setting").AddComponent<Button_Setting>().ShowSetting();
		var popup = GameObjectManager.GetUiPopupParentObj().transform.Find("SettingPopup").gameObject;
		foreach (var slider in popup.GetComponentsInChildren<Slider>())
			slider.onValueChanged.AddListener(v => popup.GetComponent<SettingPopup>().ApplyVolumeChange());
		Frames(1);
		return popup;
	}

	static Slider SliderOf(GameObject popup, string name) => popup.transform.Find(name).GetComponent<Slider>();

	static float Volume(string track)
	{
		var value = Get<object>(SoundManager.Instance, track);
		// A track field may hold a single AudioSource or an array of them. For an array, only the
		// first source's volume is read.
		return (value as AudioSource ?? ((AudioSource[])value)[0]).volume;
	}

	[Fact]
	public void MutingBgmAndSeInSettingsSavesThemAndTheNextStartAppliesThem()
	{
		StartGame();
		BuildSettingPopupPrefab();
		var popup = OpenSettings();
		Assert.Equal(1f, SliderOf(popup, "BGMSlider").value);
		Assert.Equal(1f, SliderOf(popup, "SESlider").value);

		// Muting BGM leaves SE at full volume. Both mute flags are saved as soon as each slider
		// moves, before the popup closes.
		SliderOf(popup, "BGMSlider").value = 0;
		Assert.True(CommonDataStorage.Instance.isBgmMute);
		Assert.Equal(0f, Volume("trackBGM"));
		Assert.Equal(1f, Volume("trackSE"));
		SliderOf(popup, "SESlider").value = 0;
		Assert.Equal(0f, Volume("trackSE"));
		Assert.True(SaveDataManager.Instance.LoadBgmIsMute());
		Assert.True(SaveDataManager.Instance.LoadSeIsMute());

		popup.transform.Find("CloseButton").GetComponent<Button_Setting>().Close();
		RunUntil(() => GameObjectManager.GetUiPopupParentObj().transform.childCount == 0);

		// Resetting the host and starting again acts as a fresh launch, so the mute flags and
		// volumes below can only come from saved data.
		EngineHost.Reset();
		StartGame();
		Assert.True(CommonDataStorage.Instance.isBgmMute);
		Assert.True(CommonDataStorage.Instance.isSeMute);
		Assert.Equal(0f, Volume("trackBGM"));
		Assert.Equal(0f, Volume("trackSE"));
		BuildSettingPopupPrefab();
		popup = OpenSettings();
		Assert.Equal(0f, SliderOf(popup, "BGMSlider").value);
		Assert.Equal(0f, SliderOf(popup, "SESlider").value);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Only an exact 0 mutes. In the second case BGM at 0.01 stays unmuted and its track volume is
	/// 1, not 0.01, so an unmuted track plays at full volume whatever the slider shows.
	/// </summary>
	[Theory]
	[InlineData(0f, 1f, true, false)]
	[InlineData(0.01f, 0f, false, true)]
	public void OnlyASliderAtZeroMutes(float bgm, float se, bool bgmMuted, bool seMuted)
	{
		StartGame();
		BuildSettingPopupPrefab();
		var popup = OpenSettings();
		SliderOf(popup, "BGMSlider").value = bgm;
		SliderOf(popup, "SESlider").value = se;
		Assert.Equal(bgmMuted, SaveDataManager.Instance.LoadBgmIsMute());
		Assert.Equal(seMuted, SaveDataManager.Instance.LoadSeIsMute());
		Assert.Equal(bgmMuted ? 0f : 1f, Volume("trackBGM"));
		Assert.Equal(seMuted ? 0f : 1f, Volume("trackSE"));
	}
}
