// J11, the battle: attack the doped muscle until it is purified; and the stamina and enemy-HP rules
// it rests on. The Battle screen and its prefabs are the Resources placeholders the game loads,
// filled here with the components and inspector values the scene's prefabs carry; the game resumes
// onto the screen from a save in the battle phase.
using System;
using System.Reflection;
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
		StartGame();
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
		PlayerCharacterPrefab();

		var damage = Prefab("Prefabs/Common/DamageTextEffectParent").AddComponent<DamageTextEffectController>();
		Set(damage, "damageTextObjectsText", new[] { Child(damage.gameObject, "Red").AddComponent<Text>(), Child(damage.gameObject, "White").AddComponent<Text>() });

		var screen = ScreenPrefab("Battle");
		var sculpture = screen.AddComponent<SculptureManager>();
		Set(screen.AddComponent<BattleTextManager>(), "battleWindowMessageText", Child(screen, "Message").AddComponent<Text>());
		var status = screen.AddComponent<StatusInfoController>();
		Set(status, "mpText", Child(screen, "Mp").AddComponent<Text>());
		Set(status, "staminaText", Child(screen, "Stamina").AddComponent<Text>());
		foreach (var text in new[] { "enemyNameText", "enemyHPText", "collectionText" })
			Set(sculpture, text, Child(screen, text).AddComponent<Text>());
		Set(sculpture, "noticeObjects", new[] { Child(screen, "Notice0"), Child(screen, "Notice1") });
		Set(sculpture, "officialHideObjects", new GameObject[0]);
		Set(sculpture, "debugButtonObject", Child(screen, "DebugButton"));
		Set(sculpture, "healEffectObject", Child(screen, "HealEffect"));
		Set(sculpture, "feverEffectObject", Child(screen, "FeverEffect"));
		sculpture.buddhaPowerUnleashButtonObject = Child(screen, "PowerButton");
		sculpture.buddhaPowerUnleashButtonObject.AddComponent<Image>();
		Set(sculpture, "buddhaPowerUnleashButtonSprites", new[] { new Sprite(), new Sprite() });
		var win = Child(screen, "WinEffect");
		var tap = Child(win, "Tap");
		tap.SetActive(false);
		Set(win.AddComponent<WinEffectController>(), "tapButtonObject", tap);
		Set(sculpture, "winEffectObject", win);

		var battle = screen.AddComponent<BattleAnimationManager>();
		var enemy = Child(screen, "Enemy");
		var enemyController = enemy.AddComponent<BattleEnemyController>();
		enemyController.animator = enemy.AddComponent<Animator>();
		enemyController.animator.enabled = false;
		Set(enemyController, "image", enemy.AddComponent<Image>());
		Set(battle, "enemyObject", enemy);
		Set(battle, "enemyIdelUTween", enemy.AddComponent<uTools.uTweenPosition>());
		Set(battle, "playerParentObject", Child(screen, "Player"));
		Set(battle, "effectParentObject", Child(screen, "Effects"));
		Set(battle, "sweatEffectObject", Child(screen, "Sweat"));
		Set(battle, "inactiveButtonImageObject", Child(screen, "InactiveButton"));
		Set(battle, "attackButtonFlashObject", Child(screen, "AttackFlash"));
		Set(battle, "colorChangeableImages", new Image[0]);
		Set(battle, "colorChangeableText", Child(screen, "AttackLabel").AddComponent<Text>());
		Set(battle, "entryEffectAnimators", new Animator[0]);
		Set(battle, "charactersCanvasGroups", new CanvasGroup[0]);
		Set(battle, "charactersUTweens", new uTools.uTweenPosition[0]);
	}

	static Text Text(object target, string field) => Get<Text>(target, field);
}
