using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J15_DetailViewTests : ScreenPrefabTest
{
	/// The DetailView screen prefab and the statue and name sprites of the scene's BuddhaDataManager.
	static void DetailViewScreenPrefab()
	{
		var screen = ScreenPrefab("DetailView");
		var view = Wire<DetailViewManager>(screen, 6);
		Set(view, "backgroundSprites", DetailViewManager.backgroundName.Select(n => new Sprite { name = n }).ToArray());
		Set(Wire<DetailViewInputManager>(screen, 6), "flowLogic", new TextAsset { name = "FlowLogic_Common" });
	}

	static void StatueSprites()
	{
		var names = Enumerable.Range(0, 20).Select(i => BuddhaDataManager.Instance.GetData(i).imageName).ToArray();
		Set(BuddhaDataManager.Instance, "detailStatueSprites",
			names.SelectMany(n => new[] { new Sprite { name = n + "0" }, new Sprite { name = n + "1" } }).ToArray());
		Set(BuddhaDataManager.Instance, "budddhaNameSprites",
			names.Select(n => new Sprite { name = "GetNewBuddha_name" + n.Substring(0, n.Length - 1) }).ToArray());
	}

	static void Mouse(float x, bool down)
	{
		Input.SetMouse(new Vector3(x, 500, 0), down);
		EngineHost.Frame();
	}

	[Fact]
	public void DetailViewSwipesToOwnedStatuesAndKeepsMaterialBackgroundAndName()
	{
		DetailViewScreenPrefab();
		StartGame();
		StatueSprites();
		UserData.WoodBuddhaQuantity[1] = UserData.GoldBuddhaQuantity[1] = 1;
		UserData.lastBuddhaMaterial[1] = 1;
		UserData.WoodBuddhaQuantity[4] = 1;

		new GameObject("StatueButton").AddComponent<Button_StatueDetailView>().ViewStatueDetail(4);
		Flow("FlowLogic_Game", "DetailView", "DetailView");
		var view = DetailViewManager.Instance;
		var statue = Get<Image>(view, "statueImage");
		var materialButton = Get<GameObject[]>(view, "buttons")[2];
		Assert.Equal("05_0", statue.sprite.name);
		Assert.False(materialButton.activeSelf);

		// Swipe right: back past the statues not owned to statue 1, in gold as last time, named.
		Mouse(200, true);
		Mouse(450, true);
		Mouse(450, false);
		RunUntil(() => !view.isMoving);
		Assert.Equal(1, DetailViewManager.nowStatueID);
		Assert.Equal("02_1", statue.sprite.name);
		Assert.True(materialButton.activeSelf);
		Assert.Equal("GetNewBuddha_name02", Get<Image>(view, "nameImage").sprite.name);

		new GameObject("Material").AddComponent<Button_ChangeMaterial>().Change();
		new GameObject("Background").AddComponent<Button_ChangeBackground>().Change();
		new GameObject("Name").AddComponent<Button_NameVisible>().Show();
		Assert.Equal("02_0", statue.sprite.name);
		Assert.Equal("bg2", Get<Image>(view, "backgroundImage").sprite.name);
		Assert.False(Get<GameObject>(view, "nameObject").activeSelf);
		var save = SaveDataManager.Instance;
		Assert.Equal(0, save.LoadLastBuddhaMaterial()[1]);
		Assert.Equal(1, save.LoadLastCorrectionBackgroundImageID());
		Assert.False(save.LoadIsBuddhaNameVisible());

		// A tap on the empty area goes back to the collection.
		Frames(30);
		Mouse(300, true);
		Mouse(300, false);
		Settle("Collection");
		Assert.Empty(EngineHost.Errors);
	}
}
