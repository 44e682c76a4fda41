/*
 * Resumes a saved game on training and presses a ToStory flow button. It then checks the story
 * screen's first page and, 40 frames later, its next-scene buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J04_StoryTests : GameTest
{
	// The story screen prefab as the flow loads it: StoryManager and the objects it looks up.
	static void BuildStoryScreenPrefab()
	{
		// Puts StaffRollManager and StoryManager on the story screen and fills the fields
		// StoryManager reads, leaving the sprite and share arrays empty.
		var story = StoryScreenPrefab(screen =>
		{
			screen.AddComponent<StaffRollManager>();
			return screen.AddComponent<StoryManager>();
		});
		var ui = Child(story.gameObject, "UIParent");
		var fade = Asset("Fade", ui, false);
		Set(story, "leftCharaObjectParent", Asset("Left", ui));
		Set(story, "rightCharaObjectParent", Asset("Right", ui));
		Set(story, "backgroundImage", Asset("Background", ui).AddComponent<Image>());
		Set(story, "backgroundMaskObject", Asset("BackgroundMask", ui));
		Set(story, "skipButton", Asset("SkipButton", ui, false));
		Set(story, "tutorialArrow", Asset("TutorialArrow", ui, false));
		Set(story, "fadeObject", fade);
		Set(story, "fadeImage", fade.AddComponent<Image>());
		Set(story, "storyBackgroundSprites", new Sprite[0]);
		Set(story, "shareButtonObjects", new GameObject[0]);
	}

	[Fact]
	public void StoryAfterTrainingShowsItsPageThenTheNextSceneButton()
	{
		StartGame();
		UserData.IsOpeningAlreadyShowed = true;
		UserData.nowBattlingEnemyMuscleID = 4;
		UserData.SaveAllUserData();
		// The engine is reset without a quit, so the second start loads what SaveAllUserData
		// wrote; the static popup flag is cleared by hand.
		EngineHost.Reset();
		PopupManager.isPopupCreated = false;
		BuildStoryScreenPrefab();
		StartGame();
		Assert.Equal("UI_Training", ScreenId);

		Press(FlowButton(new GameObject("StageClearButton"), "FlowLogic_ToStory", "Story"));
		Assert.Equal("UI_Story", ScreenId);

		var balloon = GameObject.Find("UI_Story/UIParent/ScrollView/Content/Balloon");
		var muscle = MuscleDataManager.Instance.GetData(4).originalMuscleName;
		// Enemy muscle id 4 was saved, so the page text is expected to name that muscle's original
		// name.
		Assert.Equal("Story 1: the next foe is " + muscle + ".", balloon.GetComponentInChildren<Text>().text);
		Assert.Null(GameObject.Find("UI_Story/UIParent/SkipButton"));

		// After 40 frames the next-scene button is found in two places, and no next-page button
		// exists.
		Frames(40);
		Assert.NotNull(GameObject.Find("UI_Story/UIParent/Button/NextSceneButton"));
		Assert.NotNull(GameObject.Find("UI_Story/UIParent/ScrollView/NextSceneButton"));
		Assert.Null(GameObject.Find("NextPageButtonA"));
		Assert.Empty(EngineHost.Errors);
	}
}
