/*
 * Tests that the Pause button stops game time and opens the Pause popup, and that a resume press
 * works only once the popup has fully closed. Each test builds the prefab before pressing Pause,
 * and a button with disablePause set leaves both time and the popup untouched.
 */
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

public class J35_PauseTests : GameTest
{
	// The Pause popup prefab as Resources gives it: a close tween and a resume button closing the popup.
	static void BuildPausePrefab()
	{
		var prefab = Prefab("Popup/Pause");
		CloseButton<Button_Pause>(prefab, Asset("ResumeButton", prefab));
	}

	/// <summary>
	/// Null once the popup object has left the popup parent, which the resume test waits for.
	/// </summary>
	static Transform Popup => GameObjectManager.GetUiPopupParentObj().transform.Find("Pause");

	static Button_Pause PauseButton() => new GameObject("Button_Pause").AddComponent<Button_Pause>();

	[Fact]
	public void PauseStopsGameTimeAndResumeRestartsItWhenThePopupHasClosed()
	{
		StartGame(nextScreenId: "Training");
		BuildPausePrefab();
		PauseButton().Pause();
		Assert.Equal(0f, Time.timeScale);
		var resume = Popup.Find("ResumeButton").GetComponent<Button_Pause>();
		resume.Resume(); // the same frame: the button guard ignores it
		var time = Time.time;
		// With timeScale at 0, Time.time cannot advance, so thirty frames leave it unchanged.
		Frames(30);
		Assert.Equal(time, Time.time);
		Assert.NotNull(Popup);

		resume.Resume();
		Frames(1);
		// One frame after a real resume, time is still stopped while the popup's close tween
		// plays; timeScale returns to 1 only after the popup is gone.
		Assert.Equal(0f, Time.timeScale);
		RunUntil(() => Popup == null);
		Assert.Equal(1f, Time.timeScale);
		Frames(1);
		Assert.True(Time.time > time);
		Assert.False(PopupManager.isPopupCreated);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DisabledPauseButtonDoesNothing()
	{
		StartGame(nextScreenId: "Training");
		BuildPausePrefab();
		var button = PauseButton();
		button.disablePause = true;
		button.Pause();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Popup);
	}
}
