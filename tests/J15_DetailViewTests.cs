using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J15_DetailViewTests : ScreenPrefabTest
{
	/// The DetailView screen prefab, with the statue information panel.
	internal static void DetailViewScreenPrefab()
	{
		var screen = ScreenPrefab("DetailView");
		var view = Wire<DetailViewManager>(screen, 6);
		Set(view, "backgroundSprites", DetailViewManager.backgroundName.Select(n => new Sprite { name = n }).ToArray());
		Set(Wire<DetailViewInputManager>(screen, 6), "flowLogic", new TextAsset { name = "FlowLogic_Common" });
		Wire<BuddhaInfoController>(Asset("BuddhaInformation", screen));
	}

	static void Mouse(float x, bool down, float y = 500)
	{
		Input.SetMouse(new Vector3(x, y, 0), down);
		EngineHost.Frame();
	}

	[Fact]
	public void DetailViewSwipesToOwnedStatuesAndKeepsMaterialBackgroundAndName()
	{
		DetailViewScreenPrefab();
		StartGame();
		UserData.WoodBuddhaQuantity[1] = UserData.GoldBuddhaQuantity[1] = 1;
		UserData.lastBuddhaMaterial[1] = 1;
		UserData.WoodBuddhaQuantity[19] = 1;
		UserData.lastCorrectionBackgroundImageID = 2;                      // bg3, saved before a relaunch

		// Statue 19 opens with its information: no muscle is marked as seen.
		new GameObject("StatueButton").AddComponent<Button_StatueDetailView>().ViewStatueDetail(19);
		Flow("FlowLogic_Game", "DetailView", "DetailView");
		var view = DetailViewManager.Instance;
		var statue = Get<Image>(view, "statueImage");
		var materialButton = Get<GameObject[]>(view, "buttons")[2];
		Assert.Equal("20_0", statue.sprite.name);
		Assert.False(materialButton.activeSelf);
		Assert.Equal("bg3", Get<Image>(view, "backgroundImage").sprite.name);
		Assert.DoesNotContain(true, UserData.isMuscleInformationShowed);

		// A swipe made with two fingers down leaves the statue where it is.
		Input.SetTouches(new Touch(), new Touch());
		Mouse(200, true);
		Mouse(450, true);
		Mouse(450, false);
		Input.SetTouches();
		Assert.Equal(19, DetailViewManager.nowStatueID);

		// Swipe right: back past the statues not owned to statue 1, in gold as last time, named.
		Mouse(200, true);
		Mouse(450, true);
		Mouse(450, false);
		RunUntil(() => !view.isMoving);
		Assert.Equal(1, DetailViewManager.nowStatueID);
		Assert.DoesNotContain(true, UserData.isMuscleInformationShowed);
		Assert.Equal("02_1", statue.sprite.name);
		Assert.True(materialButton.activeSelf);
		Assert.Equal("GetNewBuddha_name02", Get<Image>(view, "nameImage").sprite.name);

		new GameObject("Material").AddComponent<Button_ChangeMaterial>().Change();
		new GameObject("Background").AddComponent<Button_ChangeBackground>().Change();
		new GameObject("Name").AddComponent<Button_NameVisible>().Show();
		Assert.Equal("02_0", statue.sprite.name);
		Assert.Equal("bg4", Get<Image>(view, "backgroundImage").sprite.name);
		Assert.False(Get<GameObject>(view, "nameObject").activeSelf);
		var save = SaveDataManager.Instance;
		Assert.Equal(0, save.LoadLastBuddhaMaterial()[1]);
		Assert.Equal(3, save.LoadLastCorrectionBackgroundImageID());
		Assert.False(save.LoadIsBuddhaNameVisible());

		// A vertical swipe is no tap: the view stays. A tap on the empty area goes back to the collection.
		Frames(30);
		Mouse(300, true, 200);
		Mouse(300, true, 450);
		Mouse(300, false, 450);
		Frames(5);
		Assert.Equal("UI_DetailView", ScreenId);
		Assert.False(Dortefen.PageFlow.PageFlowManager.Instance.IsPageFlowExecute);
		Mouse(300, true);
		Mouse(300, false);
		Settle("Collection");
		Assert.Empty(EngineHost.Errors);
	}
}
