// The first scene of the game, as Unity would load it: the root objects that
// Dortefen.PageFlow.GameObjectManager looks up by name, and the managers with the
// inspector values a released build carries. Built inactive, then woken, so every
// Awake sees its inspector values, as on a scene load.
using System;
using System.Linq;
using System.Reflection;
using Casual;
using Casual.Advertisements;
using Dortefen.Analytics;
using Dortefen.Fade;
using Dortefen.PageFlow;
using UnityEngine;

public static class GameScene
{
	public const string VersionNo = "1.0.2";

	static readonly string[] RootNames = {
		"BGCamera", "UICamera", "Effect Camera", "UIInputFilter", "FadeFrontObj", "FadeBackObj",
		"MainAnchor", "UIAnchor", "BGAnchor", "MainRoot", "UIBaseParent", "UIPopupParent",
		"UIScreenParent", "BGScreenParent", "MainScreenParent",
	};

	static readonly Type[] Managers = {
		typeof(DebugManager), typeof(CommonDataStorage), typeof(SaveDataManager), typeof(MuscleDataManager),
		typeof(RankManager), typeof(BuddhaDataManager), typeof(ResourceManager), typeof(ResourcesLoadManager),
		typeof(TimeManager), typeof(StageManager), typeof(SoundManager), typeof(SoundPlayManager),
		typeof(NotificationManager), typeof(AdManager), typeof(AdfurikunManager), typeof(InAppPurchaseManager),
		typeof(BuddhaPowerUnleashManager), typeof(MyGameCenterManager), typeof(SimpleGoogleAnalytics), typeof(CommonUtil),
		typeof(TutorialManager), typeof(MainGameManager), typeof(ComeBackManager),
		typeof(DelayActiveBase), typeof(PageFlowManager), typeof(PageFlowDataStorage), typeof(FadeManager),
		typeof(GameInitManager), typeof(LogInManager),
	};

	/// Builds the scene; Awake runs on every manager before this returns, Start on the first frame.
	public static GameObject Build(string flowLogic = "FlowLogic_GameStart", string nextScreenId = "")
	{
		var scene = new GameObject("Scene");
		scene.SetActive(false);
		new GameObject("MainCamera").AddComponent<Camera>().transform.SetParent(scene.transform);
		foreach (var name in RootNames) new GameObject(name).transform.SetParent(scene.transform);
		var header = new GameObject("Base_Header");
		var menu = new GameObject("Base_Menu");
		new GameObject("MenuFilter").transform.SetParent(menu.transform);
		header.transform.SetParent(scene.transform.Find("UIBaseParent"));
		menu.transform.SetParent(scene.transform.Find("UIBaseParent"));

		var manager = new GameObject("Manager");
		manager.transform.SetParent(scene.transform);
		foreach (var type in Managers)
		{
			var obj = new GameObject(type.Name);
			obj.transform.SetParent(manager.transform);
			obj.AddComponent(type);
		}

		// Inspector values of a released build: no debug, official or review mode;
		// the store, Game Center, AdMob (placeholder unit ids) and the reward video in use.
		var debug = Get<DebugManager>(manager);
		debug.useGamecenter = true;
		debug.useAppPurchase = true;
		debug.selectedAdMobAd = DebugManager.AdType.ProductID;
		Get<CommonDataStorage>(manager).verNo = VersionNo;
		var init = Get<GameInitManager>(manager);
		init.verNo = VersionNo;
		init.nextSceenId = nextScreenId;
		init.flowLogic = new TextAsset { name = flowLogic };
		var ads = Get<AdManager>(manager);
		ads.adMobBannerFooter = new AdManager.AdMobAdInfo();
		ads.adMobInterstitial = new AdManager.AdMobAdInfo();
		SetField(ads.adMobBannerFooter, "androidAdUnitId", "admob-banner-footer");
		SetField(ads.adMobInterstitial, "androidAdUnitId", "admob-interstitial");
		Get<AdfurikunManager>(manager).adfurikunMovieRewardUtilityObject =
			new GameObject("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();

		// Art and sound are blank placeholders named as the code looks them up.
		var resources = Get<ResourceManager>(manager);
		resources.mainHeroWhiteFaceSprites = Sprites("face_white_", 8);
		resources.mainHeroBlackFaceSprites = Sprites("face_black_", 8);
		var parts = ResourceManager.resourceMuscleNameString
			.Concat(new[] { "Face_Default", "Face_Joy", "Face_Cry", "Face_Doya" }).ToArray();
		foreach (var field in new[] { "mainHeroWhiteSprites", "mainHeroBlackSprites", "trainerSprites", "bossSprites",
			"bossBlackSprites", "bossWhiteSprites", "dopedSprites" })
			SetField(resources, field, parts.Select(n => new Sprite { name = n }).ToArray());
		var buddha = Get<BuddhaDataManager>(manager);
		var images = CSVReader.ReadCsv(BuddhaDataManager.DATA_FILE_PATH).Select(row => row[1]).ToArray();
		SetField(buddha, "detailStatueSprites",
			images.SelectMany(n => DetailViewManager.materialName.Select(m => new Sprite { name = n + m })).ToArray());
		SetField(buddha, "budddhaNameSprites",
			images.Select(n => new Sprite { name = "GetNewBuddha_name" + n.Remove(n.Length - 1) }).ToArray());
		var clips = typeof(SoundConst).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Where(f => f.IsLiteral).Select(f => (string)f.GetValue(null)).Distinct()
			.Select(n => new AudioClip { name = n }).ToArray();
		var sound = Get<SoundManager>(manager);
		sound.BGM = clips.Where(c => c.name.StartsWith("bgm")).ToArray();
		sound.SE = clips.Where(c => !c.name.StartsWith("bgm")).ToArray();

		scene.SetActive(true);
		return scene;
	}

	public static T Get<T>(GameObject root) where T : Component
	{
		return root.GetComponentInChildren<T>(true);
	}

	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static Sprite[] Sprites(string prefix, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = prefix + i }).ToArray();
	}
}
