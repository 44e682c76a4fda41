// J11, the battle: attack the doped muscle until it is purified; and the stamina and enemy-HP rules
// it rests on. The Battle screen and its prefabs are the Resources placeholders the game loads,
// filled here with the components and inspector values the scene's prefabs carry; the game resumes
// onto the screen from a save in the battle phase.
using System;
using System.Linq;
using System.Reflection;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J11_BattleTests : GameTest
{
	const string Tired = "ボクは つかれて うごけない！";

	[Fact]
	public void AttacksWearTheEnemyDownUntilItIsPurified()
	{
		StartBattle(() => UserData.nowEnemyHP = 58);
		Assert.Equal("UI_Battle", ScreenId);
		var name = MuscleDataManager.Instance.GetData(UserData.nowBattlingEnemyMuscleID).originalMuscleName;
		Assert.Equal(name + "があらわれた！", Message());

		Attack();
		Assert.Equal(29, SaveDataManager.Instance.LoadNowEnemyHP());
		Assert.Equal(581 - 29, SaveDataManager.Instance.LoadNowStamina());
		Assert.Equal("29/1160", Text(SculptureManager.Instance, "enemyHPText").text);
		Assert.Equal(name + "は29ダメージをうけた！\nボクも29ダメージをうけた！", Message());

		Attack();
		Assert.Equal(0, SaveDataManager.Instance.LoadNowEnemyHP());
		Assert.Equal("おや？\n" + name + "の ようすが…？", Message());
		var enemy = BattleEnemyController.Instance;
		Assert.True(enemy.animator.enabled);                            // the purify animation runs
		enemy.FadeOutStart();                                           // its event
		var tap = Get<GameObject>(Get<GameObject>(SculptureManager.Instance, "winEffectObject").GetComponent<WinEffectController>(), "tapButtonObject");
		RunUntil(() => tap.activeSelf);
		Assert.Equal(name + "を しょうきに もどした！", Message());
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(581, 1160, 552, 1131, null)]                           // an attack costs 29 and does 29
	[InlineData(29, 500, 1, 471, null)]                                // stamina stops at 1, never 0
	[InlineData(28, 500, 28, 500, Tired)]                              // below 29: no attack
	[InlineData(581, 10, 552, 0, "おや？")]                             // HP stops at 0: the enemy falls
	public void AnAttackTakesStaminaAndEnemyHpDownToTheirFloors(int stamina, int hp, int staminaAfter, int hpAfter, string message)
	{
		StartBattle(() =>
		{
			UserData.NowStamina = stamina;
			UserData.nowEnemyHP = hp;
		});
		BattleAnimationManager.Instance.OnClickAttackButton();
		Frames(60);

		Assert.Equal(staminaAfter, UserData.NowStamina);
		Assert.Equal(hpAfter, UserData.nowEnemyHP);
		Assert.Equal(staminaAfter, SaveDataManager.Instance.LoadNowStamina());
		Assert.Equal(hpAfter, SaveDataManager.Instance.LoadNowEnemyHP());
		if (message != null) Assert.StartsWith(message, Message());
		Assert.Equal(staminaAfter == 1, SculptureManager.Instance.buddhaPowerUnleashButtonObject.activeSelf);   // the ad heal offer
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(1, 35, 88, 117)]                                       // 3 whole 10 s spans away, then one in play
	[InlineData(560, 100, 581, 581)]                                   // never above the maximum
	[InlineData(100, 0, 100, 129)]
	public void StaminaComesBackTwentyNinePerTenSeconds(int stamina, int secondsAway, int onResume, int tenSecondsLater)
	{
		StartBattle(() =>
		{
			UserData.NowStamina = stamina;
			UserData.LastActiveTime = DateTime.UtcNow.AddSeconds(-secondsAway - 0.5);
		});
		Assert.Equal(onResume, UserData.NowStamina);

		RunUntil(() => Time.realtimeSinceStartup > 10.1f);
		Assert.Equal(tenSecondsLater, UserData.NowStamina);
		Assert.Equal(tenSecondsLater, SaveDataManager.Instance.LoadNowStamina());
		Assert.Empty(EngineHost.Errors);
	}

	// ---- the game resumed on the Battle screen ----

	/// First run writes a new save; `setup` changes it to a battle in progress; the second run resumes.
	void StartBattle(Action setup)
	{
		StartGame();
		EngineHost.ApplicationQuit();
		UserData.IsOpeningAlreadyShowed = true;
		UserData.IsTrainingFase = false;
		UserData.nowBattlingEnemyMuscleID = (int)MuscleData.muscleType.LeftUpperArm;
		UserData.LastActiveTime = DateTime.UtcNow;
		setup();
		UserData.SaveAllUserData();
		PlayerPrefs.Save();
		EngineHost.Reset();
		typeof(SculptureManager).GetField("lastStaminaHealTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
		BuildPrefabs();
		Scene = GameScene.Build();
		Frames(3);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
	}

	/// Presses the attack button and waits for the blow to land.
	static void Attack()
	{
		var hp = UserData.nowEnemyHP;
		BattleAnimationManager.Instance.OnClickAttackButton();
		RunUntil(() => UserData.nowEnemyHP < hp);
		Frames(60);
	}

	/// The battle window's message once its typewriter has shown it all.
	static string Message()
	{
		RunUntil(() => BattleTextManager.Instance.IsCompleteDisplayText);
		Frames(1);
		return Text(BattleTextManager.Instance, "battleWindowMessageText").text;
	}

	static void BuildPrefabs()
	{
		var player = Prefab("Prefabs/Common/PlayerCharacter");
		foreach (var path in ResourceManager.resourceMusclePositionNameString.Where(p => p.Length > 0)
			.Concat(new[] { "kinnikuanime/Tail", "kinnikuanime/Chest/partsR", "kinnikuanime/Chest/partsL" }))
			Part(player, path).AddComponent<Image>();

		var damage = Prefab("Prefabs/Common/DamageTextEffectParent").AddComponent<DamageTextEffectController>();
		Set(damage, "damageTextObjectsText", new[] { Part(damage.gameObject, "Red").AddComponent<Text>(), Part(damage.gameObject, "White").AddComponent<Text>() });

		var screen = Prefab("Screen/UI/UI_Battle");
		var sculpture = screen.AddComponent<SculptureManager>();
		Set(screen.AddComponent<BattleTextManager>(), "battleWindowMessageText", Part(screen, "Message").AddComponent<Text>());
		var status = screen.AddComponent<StatusInfoController>();
		Set(status, "mpText", Part(screen, "Mp").AddComponent<Text>());
		Set(status, "staminaText", Part(screen, "Stamina").AddComponent<Text>());
		foreach (var text in new[] { "enemyNameText", "enemyHPText", "collectionText" })
			Set(sculpture, text, Part(screen, text).AddComponent<Text>());
		Set(sculpture, "noticeObjects", new[] { Part(screen, "Notice0"), Part(screen, "Notice1") });
		Set(sculpture, "officialHideObjects", new GameObject[0]);
		Set(sculpture, "debugButtonObject", Part(screen, "DebugButton"));
		Set(sculpture, "healEffectObject", Part(screen, "HealEffect"));
		Set(sculpture, "feverEffectObject", Part(screen, "FeverEffect"));
		sculpture.buddhaPowerUnleashButtonObject = Part(screen, "PowerButton");
		sculpture.buddhaPowerUnleashButtonObject.AddComponent<Image>();
		Set(sculpture, "buddhaPowerUnleashButtonSprites", new[] { new Sprite(), new Sprite() });
		var win = Part(screen, "WinEffect");
		var tap = Part(win, "Tap");
		tap.SetActive(false);
		Set(win.AddComponent<WinEffectController>(), "tapButtonObject", tap);
		Set(sculpture, "winEffectObject", win);

		var battle = screen.AddComponent<BattleAnimationManager>();
		var enemy = Part(screen, "Enemy");
		var enemyController = enemy.AddComponent<BattleEnemyController>();
		enemyController.animator = enemy.AddComponent<Animator>();
		enemyController.animator.enabled = false;
		Set(enemyController, "image", enemy.AddComponent<Image>());
		Set(battle, "enemyObject", enemy);
		Set(battle, "enemyIdelUTween", enemy.AddComponent<uTools.uTweenPosition>());
		Set(battle, "playerParentObject", Part(screen, "Player"));
		Set(battle, "effectParentObject", Part(screen, "Effects"));
		Set(battle, "sweatEffectObject", Part(screen, "Sweat"));
		Set(battle, "inactiveButtonImageObject", Part(screen, "InactiveButton"));
		Set(battle, "attackButtonFlashObject", Part(screen, "AttackFlash"));
		Set(battle, "colorChangeableImages", new Image[0]);
		Set(battle, "colorChangeableText", Part(screen, "AttackLabel").AddComponent<Text>());
		Set(battle, "entryEffectAnimators", new Animator[0]);
		Set(battle, "charactersCanvasGroups", new CanvasGroup[0]);
		Set(battle, "charactersUTweens", new uTools.uTweenPosition[0]);
	}

	/// The placeholder the game's untyped Resources.Load returns for path (cached until Reset).
	static GameObject Prefab(string path) => (GameObject)Resources.Load(path);

	static int parts;

	/// A prefab part: a blank Resources placeholder (an asset, not in the scene) hung under parent.
	static GameObject Part(GameObject parent, string path)
	{
		foreach (var name in path.Split('/'))
		{
			var child = parent.transform.Find(name);
			if (child == null)
			{
				child = Resources.Load<GameObject>("TestParts/Battle" + parts++ + "/" + name).transform;
				child.SetParent(parent.transform, false);
			}
			parent = child.gameObject;
		}
		return parent;
	}

	static T Get<T>(object target, string field) =>
		(T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

	static Text Text(object target, string field) => Get<Text>(target, field);
}
