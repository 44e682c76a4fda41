/*
 * Drives the logo screen into the title. The logo component's completion event presses a flow
 * button to Title, and the test then checks which title parts are active at each step. The title
 * prefab is built before the start so the flow finds it when it loads the screen.
 */
using Casual.DalbezoLogo;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class J03_LogoTitleTests : GameTest
{
	// The title screen prefab as the flow loads it: TitleManager, the logo animation and its parts.
	static void BuildTitleScreenPrefab()
	{
		var screen = ScreenPrefab("Title");
		var title = screen.AddComponent<TitleManager>();
		// Parts added with false are expected hidden at first; GameObject.Find returns only active
		// objects, which is how the assertions below read visibility.
		var logo = Asset("TitleLogo", screen);
		Set(logo.AddComponent<TitleLogoController>(), "titleManager", title);
		var shine = Asset("Shine", screen);
		var delay = shine.AddComponent<DelayActive>();
		delay.delayTime = 1f;
		Set(title, "titleLogoAnimator", logo.AddComponent<Animator>());
		Set(title, "shineEffectObject", shine);
		Set(title, "shineEffectDelayActive", delay);
		Set(title, "newGameObject", Asset("NewGame", screen, false));
		Set(title, "skipButtonObject", Asset("Skip", screen, false));
		Set(title, "balloonObjects", new[] { Asset("Balloon0", screen, false), Asset("Balloon1", screen, false), Asset("Balloon2", screen, false) });
	}

	[Fact]
	public void LogoLeadsToTheTitleWhoseLogoMoveRevealsNewGame()
	{
		BuildTitleScreenPrefab();
		StartGame();
		Assert.Equal("UI_Logo", ScreenId);
		var logoScreen = GameObject.Find("UIScreenParent/UI_Logo");
		var toTitle = FlowButton(logoScreen, "FlowLogic_FirstTitle", "Title");
		var logo = logoScreen.AddComponent<ViewDalbezoLogo>();
		logo.OnPlayLogoSe = new UnityEvent();
		logo.OnComplete = new UnityEvent();
		logo.OnComplete.AddListener(toTitle.OnThisPress);
		var later = new GameObject("LaterLogo").AddComponent<ViewDalbezoLogo>();   // started by its own Init
		later.automaticInit = false;
		later.OnPlayLogoSe = new UnityEvent();
		later.OnComplete = new UnityEvent();
		var laterCompleted = false;
		later.OnComplete.AddListener(() => laterCompleted = true);

		// After 150 frames the logo screen is still up, and the second logo, with automatic init
		// off, has not completed.
		Frames(150);
		Assert.False(laterCompleted);
		Assert.Equal("UI_Logo", ScreenId);
		// Waits, within the limit of 200, until the title is current and no page flow is still
		// running; by then the logo screen and every popup are gone.
		RunUntil(() => ScreenId == "UI_Title" && !PageFlowManager.Instance.IsPageFlowExecute, 200);
		Assert.Null(GameObject.Find("UIScreenParent/UI_Logo"));
		Assert.Equal(0, GameObject.Find("UIPopupParent").transform.childCount);
		Assert.NotNull(GameObject.Find("UI_Title/Balloon0"));
		Assert.Null(GameObject.Find("UI_Title/Balloon1"));
		Assert.Null(GameObject.Find("UI_Title/Shine"));
		Assert.Null(GameObject.Find("UI_Title/NewGame"));

		// After 60 more frames the shine, whose delay is 1 second, is active.
		Frames(60);
		Assert.NotNull(GameObject.Find("UI_Title/Shine"));
		// Finishing the logo move shows New Game while Skip stays hidden, and the first
		// sound-effect track is expected to hold the clip played at that moment.
		GameObject.Find("UI_Title/TitleLogo").GetComponent<TitleLogoController>().CallFinishTitleLogoMove();
		Assert.NotNull(GameObject.Find("UI_Title/NewGame"));
		Assert.Null(GameObject.Find("UI_Title/Skip"));
		var se = Get<AudioSource[]>(SoundManager.Instance, "trackSE");
		Assert.Equal("jgl_append2", se[0].clip.name);
		Assert.Empty(EngineHost.Errors);
	}
}
