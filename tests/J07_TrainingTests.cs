// The Training screen jobs: J7 (tap enemies for MP), J7b (legacy virtue item and catcher),
// J8 (fever, welcome-back fever), J9 (visiting Buddha), J10 (stage clear, on to the battle story).
// The screen and prefabs are the Resources placeholders the game loads, filled here with the
// components and inspector values the scene's prefabs carry; the game resumes onto them from a save.
using System;
using System.Linq;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J07_TrainingTests : GameTest
{
	[Fact]
	public void TappingAnEnemyKillsItAndSavesTheMp()
	{
		// Transmigration count 1 sets the cycle whose kill value the assertions below check.
		StartTraining(() => UserData.TransmigrationCount = 1);
		Assert.Equal("UI_Training", ScreenId);
		// A stage saved at -1 is expected to resume with 10 enemies on the field.
		Assert.Equal(10, UserData.NowVirtueQuantityOnField);

		RunUntil(() => Target() != null);
		var enemy = Target();
		Tap(enemy.transform.position);
		// Waits first for the MP gain and then for the defeat effect to stop, so the saved values
		// are final.
		RunUntil(() => UserData.NowVirtueQuantity > 0);
		RunUntil(() => !TrainingInputManager.isDefeatEffectMoving);

		// Unity's == reports a destroyed object as null, so this checks that the tapped enemy is
		// gone.
		Assert.True(enemy == null);
		Assert.Equal(2f, UserData.NowVirtueQuantity);                   // cycle 1: 2 MP a kill
		Assert.Equal(2f, SaveDataManager.Instance.LoadNowVirtue());
		Assert.Equal(2f, SaveDataManager.Instance.LoadTotalVirtue());
		// One kill leaves 9 of the 10 enemies, and 2 MP stays below the quota of 10 that the clear
		// test reaches.
		Assert.Equal(9, UserData.NowVirtueQuantityOnField);
		Assert.False(TrainingManager.Instance.isShowStageClearEffect);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ACaughtVirtueItemAddsMpWithoutTheProteinBonus()
	{
		StartTraining(EmptyField);
		// The protein is bought after the save loads, so it is set only in memory when the item is
		// caught.
		UserData.isBuyProtein = true;
		var field = TrainingManager.Instance.virtueItemParentObj.transform;
		var catcher = new GameObject("ItemCatcher");
		catcher.transform.SetParent(field, false);
		// The catcher sits 585 units below the item's start at 300 and is 1000 wide, so the item
		// falls straight into it.
		catcher.transform.localPosition = new Vector3(0, -285);
		catcher.AddComponent<BoxCollider2D>().size = new Vector2(1000, 100);
		var getEffect = new GameObject("GetEffect");
		getEffect.SetActive(false);
		var catcherBehaviour = catcher.AddComponent<CatcherBehaviour>();
		Set(catcherBehaviour, "getEffect", getEffect);
		Set(catcherBehaviour, "catcherImageObject", new GameObject("CatcherImage"));
		var item = new GameObject("VirtueItem");
		// The item stays inactive while its fields are set, so Unity runs its components' Awake
		// and OnEnable only once everything is in place.
		item.SetActive(false);
		item.transform.SetParent(field, false);
		item.transform.localPosition = new Vector3(0, 300);
		item.AddComponent<BoxCollider2D>().size = new Vector2(50, 50);
		var virtue = item.AddComponent<VirtueItem>();
		foreach (var name in new[] { "goodEffectObject", "veryGoodEffectObject", "hotokeGoodEffectObject", "virtueImageObject", "catcherEffectParent" })
			Set(virtue, name, new GameObject(name));
		Set(virtue, "virtueImage", new GameObject("Image").AddComponent<Image>());
		Set(virtue, "effectObject", new GameObject("Effect").AddComponent<Image>());
		item.SetActive(true);
		// One frame lets the newly active item start before it is dropped.
		Frames(1);

		virtue.Fall();
		RunUntil(() => UserData.NowVirtueQuantity > 0);
		RunUntil(() => item == null);

		Assert.Equal(1f, UserData.NowVirtueQuantity);                   // 1 at cycle 0, protein or not
		Assert.Equal(1f, SaveDataManager.Instance.LoadNowVirtue());
		Assert.Equal(1f, SaveDataManager.Instance.LoadTotalVirtue());
		Assert.True(getEffect.activeSelf);
		// The MP display shows 1 out of the quota of 10.
		Assert.Equal("1 / 10", TrainingManager.Instance.nowVirtueText.text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WelcomeBackFeverSendsFiveWavesWhoseKillsCountWhenTheyEnd()
	{
		StartTraining(() =>
		{
			EmptyField();
			UserData.TotalVirtueQuantity = 100;                         // not a brand-new player
			UserData.LastActiveTime = DateTime.UtcNow.AddHours(-13);    // away 13 h: 10 enemies
		});
		// Thirteen hours away starts the welcome-back fever on resume, queues the 10 enemies as
		// bonus items and uses up the saved inactive-time bonus.
		Assert.True(Button_Fever.isFeverNow);
		Assert.True(Get<GameObject>(TrainingManager.Instance, "okaeriFeverObject").activeSelf);
		Assert.Equal(10, BuddhaPowerUnleashManager.Instance.bonusVirtueItemQuantity);
		Assert.Equal(0, SaveDataManager.Instance.LoadInactiveTimeBonus());

		RunUntil(() => Enemies().Length > 0);
		Assert.Equal(2, Enemies().Length);                             // 10 enemies in 5 waves
		RunUntil(() => Target() != null);
		Tap(Target().transform.position);
		RunUntil(() => !Button_Fever.isFeverNow);
		// The 10 enemies arrive in waves of 2, which makes 5 waves, all counted by the time the
		// fever ends.
		Assert.Equal(5, Button_Fever.nowVirtueCreateCount);
		Assert.False(TrainingManager.Instance.inputGuardObject.activeSelf);
		Assert.Equal(0f, UserData.NowVirtueQuantity);                   // the kill waits for the wave's end

		RunUntil(() => UserData.NowVirtueQuantity > 0);
		Assert.Equal(1f, SaveDataManager.Instance.LoadNowVirtue());
		// The field is empty after the waves, and the single kill pays 1 MP only now; training
		// music is back.
		Assert.Equal(0, UserData.NowVirtueQuantityOnField);
		Assert.Equal(SoundManager.Instance.ConvertStringBgmIdToInt("bgm_traning"), SoundManager.Instance.GetPlayingBGMID());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheVisitingBuddhaLeavesWhenTappedAndStaysAwayForTheDay()
	{
		StartTraining(() =>
		{
			EmptyField();
			// At stage and rank 2, the resumed screen is expected to hold a visiting Buddha.
			UserData.NowStage = UserData.NowRank = 2;
		});
		var buddha = UnityEngine.Object.FindObjectOfType<CollaborationBuddhaBehaviour>();
		RunUntil(() => buddha.transform.position.x > -300);          // walked onto the screen
		Tap(buddha.transform.position);
		RunUntil(() => buddha == null);

		// The touch time is saved as a parsable string whose local date must be today.
		Assert.Equal(DateTime.Now.Date, DateTime.Parse(SaveDataManager.Instance.LoadLastBuddhaTouchTime()).Date);
		Assert.True(SaveDataManager.Instance.LoadIsTutorialShowed()[5]);
		Assert.False(TimeManager.Instance.IsBuddhaAvailable());
		// Asking the manager again on the same day must not spawn a second Buddha.
		BuddhaCollaborationManager.Instance.JudgeAndInstantiateBuddha();
		Assert.Null(UnityEngine.Object.FindObjectOfType<CollaborationBuddhaBehaviour>());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheKillThatMeetsTheQuotaClearsTheStageAndTheClearButtonLeadsToTheBattleStory()
	{
		// With 9 MP saved and 1 MP per kill at cycle 0, the next kill meets the quota of 10.
		StartTraining(() => UserData.NowVirtueQuantity = 9);
		RunUntil(() => Target() != null);
		Tap(Target().transform.position);
		RunUntil(() => TrainingManager.Instance.stageClearObject.activeSelf);

		Assert.Equal(10f, SaveDataManager.Instance.LoadNowVirtue());
		// The clear also saves the next enemy muscle id, the left upper arm.
		Assert.Equal((int)MuscleData.muscleType.LeftUpperArm, SaveDataManager.Instance.LoadNowBattlingEnemyMuscleID());
		var clear = TrainingManager.Instance.stageClearObject.GetComponent<StageClearController>();
		var button = clear.GetComponent<Button>();
		clear.PlaySE();                                                 // the clear animation's event
		// The clear button is built disabled and becomes usable only after the clear sequence
		// enables it; the click then runs the StageClear flow toward Story.
		RunUntil(() => button.enabled);
		button.onClick.Invoke();
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);

		Assert.Equal("UI_Story", ScreenId);
		Assert.False(UserData.IsTrainingFase);
		Assert.Equal(1, UserData.NowStoryMinorID);                      // the story after training at rank 0
		// Entering the story is expected to save enemy HP at its maximum, stamina at full and
		// field MP at -1, the value a new stage starts from.
		Assert.Equal(LevelDesignConst.ENEMY_MAX_HP, SaveDataManager.Instance.LoadNowEnemyHP());
		Assert.Equal(UserData.MaxStamina, SaveDataManager.Instance.LoadNowStamina());
		Assert.Equal(-1, SaveDataManager.Instance.LoadFieldVirtue());
		Assert.Empty(EngineHost.Errors);
	}

	// ---- the game resumed on the Training screen ----

	/// A stage in progress with no enemy on the field and none due.
	static void EmptyField()
	{
		// No enemy is on the field, and a cure timer starting now means none is due, so MP comes
		// only from what a test adds.
		UserData.NowVirtueQuantityOnField = 0;
		UserData.virtueCureStartTime = DateTime.UtcNow;
	}

	/// First run writes a new save; `setup` changes it; the second run resumes on Training.
	void StartTraining(Action setup)
	{
		// The first start only creates the save; the values written after the quit are what the
		// second start resumes on.
		StartGame();
		EngineHost.ApplicationQuit();
		UserData.IsOpeningAlreadyShowed = true;
		UserData.NowVirtueQuantityOnField = -1;     // a new stage, as the story before it leaves it
		setup();
		UserData.SaveAllUserData();
		// The field count is written by its own call, and PlayerPrefs is flushed before the reset.
		SaveDataManager.Instance.SaveFieldVirtue(UserData.NowVirtueQuantityOnField);
		PlayerPrefs.Save();
		EngineHost.Reset();
		// These static flags are returned by hand to their starting values before the second
		// start.
		PopupManager.isPopupCreated = false;
		Button_Fever.isFeverNow = false;
		Button_Fever.timer = 0;
		Button_Fever.isFeverJinglePlaying = false;
		TrainingInputManager.isDefeatEffectMoving = false;
		// The prefabs must exist before StartGame, because the resume loads the training screen
		// from them.
		BuildPrefabs();
		StartGame();
	}

	/// <summary>
	/// Finds every enemy component in the scene. Target filters these down to the first one within
	/// 300 units of the centre horizontally with no other enemy within 100 units, so one tap hits
	/// only that enemy.
	/// </summary>
	static TrainingAnimalBehaviour[] Enemies() => UnityEngine.Object.FindObjectsOfType<TrainingAnimalBehaviour>();

	/// An enemy on the screen with no other under the same finger.
	static TrainingAnimalBehaviour Target() => Enemies().FirstOrDefault(e => Math.Abs(e.transform.position.x) < 300
		&& Enemies().All(o => o == e || Vector2.Distance(o.transform.position, e.transform.position) > 100));

	/// Presses the mouse on a world point for one frame, as a finger would.
	static void Tap(Vector3 world)
	{
		// Turns a world point into a screen point by adding half the screen size, which treats the
		// world origin as the screen centre at one unit per pixel; on an 800 by 600 screen, world
		// (100, -50) becomes (500, 250).
		Input.SetMouse(new Vector3(world.x + Screen.width / 2f, world.y + Screen.height / 2f), true);
		Frames(1);
		// Releasing on the next call makes the press last exactly one frame.
		Input.SetMouse(Vector3.zero, false);
	}

	/// <summary>
	/// Builds the player, particle, enemy, training-screen and visiting-Buddha prefabs that the
	/// resumed training screen loads.
	/// </summary>
	static void BuildPrefabs()
	{
		var player = PlayerCharacterPrefab();
		player.AddComponent<TrainingCharacterBehaviour>();
		Child(player, "kinnikuanime").AddComponent<Animator>();
		Child(player, "IK/Llegtarget");

		var particle = Prefab("Prefabs/Particle/MuscleParticle").AddComponent<MuscleParticleBehaviour>();
		// Each particle gets four child effects.
		Set(particle, "childEffects", Enumerable.Range(0, 4).Select(i => Child(particle.gameObject, "Effect" + i)).ToArray());

		var animal = Prefab("Prefabs/Training/TrainingAnimal");
		animal.AddComponent<BoxCollider2D>();
		var behaviour = animal.AddComponent<TrainingAnimalBehaviour>();
		// An enemy's hit area is its 100 by 100 Collision child, the name stored in
		// collisionObjectName.
		Child(animal, "Collision").AddComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
		var alive = Child(animal, "Body/Alive");
		var dead = Child(animal, "Body/Dead");
		// The dead image starts hidden, so only the alive body shows until a kill.
		dead.SetActive(false);
		Set(behaviour, "collisionObjectName", "Collision");
		Set(behaviour, "trainingAnimalObject", Child(animal, "Body"));
		Set(behaviour, "aliveImageObjects", new[] { alive });
		Set(behaviour, "aliveAnimation", alive.AddComponent<Animator>());
		Set(behaviour, "deadImageObject", dead);
		Set(behaviour, "deadImage", dead.AddComponent<Image>());

		var screen = ScreenPrefab("Training");
		var training = screen.AddComponent<TrainingManager>();
		screen.AddComponent<TrainingInputManager>();
		screen.AddComponent<BuddhaCollaborationManager>();
		screen.AddComponent<StatusInfoController>();
		Set(screen.AddComponent<ParticleManager>(), "particleParentObject", Child(screen, "Particles"));
		training.virtueItemParentObj = Child(screen, "Field");
		training.inputGuardObject = Child(screen, "InputGuard");
		training.chargeButtonObject = Child(screen, "ChargeButton");
		training.chargeButtonObject.AddComponent<Image>();
		training.nowVirtueText = Child(screen, "NowVirtue").AddComponent<Text>();
		training.stageClearObject = Child(screen, "StageClear");
		// The stage-clear object starts hidden; the clear test waits for it to become active when
		// the quota is met.
		training.stageClearObject.SetActive(false);
		// The same enemy prefab fills all five slots, so every spawned type behaves alike.
		Set(training, "trainingAnimalPrefabs", Enumerable.Repeat(animal, 5).ToArray());
		Set(training, "chargeButtonSprites", new[] { new Sprite(), new Sprite() });
		Set(training, "noticeObjects", new[] { Child(screen, "Notice0"), Child(screen, "Notice1") });
		Set(training, "officialHideObjects", new GameObject[0]);
		Set(training, "debugButtonObject", Child(screen, "DebugButton"));
		Set(training, "virtueText", Child(screen, "VirtueText").AddComponent<Text>());
		Set(training, "collectionText", Child(screen, "CollectionText").AddComponent<Text>());
		Set(training, "mainBackgroundImage", Child(screen, "Background").AddComponent<Image>());
		Set(training, "feverEffectObject", Child(screen, "FeverEffect"));
		var okaeri = Child(screen, "OkaeriFever");
		okaeri.SetActive(false);
		Set(training, "okaeriFeverObject", okaeri);
		var clear = training.stageClearObject;
		var tap = Child(clear, "Tap");
		tap.SetActive(false);
		var button = clear.AddComponent<Button>();
		// The button starts disabled, so it can be clicked only after the clear sequence enables
		// it.
		button.enabled = false;
		// The StageClear flow logic targets Story, the screen the clear test expects to reach.
		FlowButton(clear, "FlowLogic_StageClear", "Story");
		var clearController = clear.AddComponent<StageClearController>();
		Set(clearController, "tapObject", tap);
		Set(clearController, "stageClearButton", button);

		var buddha = Prefab("Prefabs/Training/VisitingBuddha");
		var box = buddha.AddComponent<BoxCollider2D>();
		box.size = new Vector2(100, 100);
		// The Buddha's 100 by 100 box is what a tap has to hit.
		Set(buddha.AddComponent<CollaborationBuddhaBehaviour>(), "collider2d", box);
		Set(screen.GetComponent<BuddhaCollaborationManager>(), "buddhaPrefab", buddha);
		Set(training, "intensiveLineObject", Child(screen, "IntensiveLine"));
		// Three numbered children under IntensiveLine fill its children array.
		Set(training, "intensiveLineObjectsChildren", Enumerable.Range(0, 3).Select(i => Child(screen, "IntensiveLine/" + i)).ToArray());
	}
}
