using System.Reflection;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J04_StoryTests : GameTest
{
	static int assetCount;

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	// A prefab part: an asset object (not in the scene) under the given parent.
	static GameObject Asset(string name, GameObject parent = null, bool active = true)
	{
		var go = (GameObject)Resources.Load("J04/" + ++assetCount + "/" + name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	// The story screen prefab as the flow loads it: StoryManager and the objects it looks up.
	static void BuildStoryScreenPrefab()
	{
		var screen = (GameObject)Resources.Load(PageFlowConst.UIResourcePathScreenUI + "UI_Story");
		screen.AddComponent<StaffRollManager>();
		var story = screen.AddComponent<StoryManager>();
		var ui = Asset("UIParent", screen);
		var buttons = Asset("Button", ui);
		var scrollView = Asset("ScrollView", ui);
		foreach (var parent in new[] { buttons, scrollView })
		{
			var next = Asset("NextSceneButton", parent, false).AddComponent<PageMultiFlowButton>();
			Set(next, "flowLogic", new TextAsset { name = "FlowLogic_FromStory" });
			Asset("FinishTutorialButton", parent, false);
		}
		Asset("NextPageButtonA", buttons).AddComponent<Button_NextPage>();
		var content = Asset("Content", scrollView);
		var fade = Asset("Fade", ui, false);

		var balloon = Asset("Balloon");
		balloon.AddComponent<LayoutElement>();
		Asset("Image", balloon).AddComponent<Image>();
		var text = Asset("Text", balloon);
		text.AddComponent<Text>();
		Asset("NextPage", text).AddComponent<Image>();

		Set(story, "balloonPrefab", balloon);
		Set(story, "shoutBalloonPrefab", balloon);
		Set(story, "balloonParentObj", content);
		Set(story, "contentObj", content);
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
		story.scrollViewObject = scrollView;
		Set(story, "scrollViewsScrollRect", scrollView.AddComponent<ScrollRect>());
	}

	[Fact]
	public void StoryAfterTrainingShowsItsPageThenTheNextSceneButton()
	{
		StartGame();
		UserData.IsOpeningAlreadyShowed = true;
		UserData.nowBattlingEnemyMuscleID = 4;
		UserData.SaveAllUserData();
		EngineHost.Reset();
		PopupManager.isPopupCreated = false;
		BuildStoryScreenPrefab();
		StartGame();
		Assert.Equal("UI_Training", ScreenId);

		var toStory = new GameObject("StageClearButton").AddComponent<PageFlowButton>();
		Set(toStory, "flowLogic", new TextAsset { name = "FlowLogic_ToStory" });
		Set(toStory, "nextSceenId", "Story");
		toStory.OnThisPress();
		Frames(1);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
		Assert.Equal("UI_Story", ScreenId);

		var balloon = GameObject.Find("UI_Story/UIParent/ScrollView/Content/Balloon");
		var muscle = MuscleDataManager.Instance.GetData(4).originalMuscleName;
		Assert.Equal("Story 1: the next foe is " + muscle + ".", balloon.GetComponentInChildren<Text>().text);
		Assert.Null(GameObject.Find("UI_Story/UIParent/SkipButton"));

		Frames(40);
		Assert.NotNull(GameObject.Find("UI_Story/UIParent/Button/NextSceneButton"));
		Assert.NotNull(GameObject.Find("UI_Story/UIParent/ScrollView/NextSceneButton"));
		Assert.Null(GameObject.Find("NextPageButtonA"));
		Assert.Empty(EngineHost.Errors);
	}
}
