/*
 * Builds a Collection screen and checks how owned parts, the New markers, the detail popup and the
 * suntan view appear on it. Buttons exist only for parts that convert to themselves, so a left
 * part is shown through its right-side button. The test first enters the screen, then opens the
 * detail popup twice, and finally switches to the suntan view, closing each popup before the next
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Part = MuscleData.muscleType;

public class J14_CollectionTests : ScreenPrefabTest
{
	/// The Collection screen: one button (label, Right/Left halves) per right-side or middle part.
	static void CollectionScreenPrefab()
	{
		var screen = ScreenPrefab("Collection");
		var collection = Wire<CollectionManager>(screen, 2);
		var buttons = new GameObject[MuscleDataManager.PARTS_NUM];
		// Index 0 gets no button; it and every left-side index stay null in the array handed to
		// the manager.
		for (var i = 1; i < buttons.Length; i++)
		{
			if (CollectionManager.ConvertLeftMuscleTypeToRightMuscleType(i) != (Part)i) continue;
			buttons[i] = Asset("MuscleButton" + i, screen);
			buttons[i].AddComponent<Button>();
			Asset("Label", buttons[i]).AddComponent<Text>();
			Asset("Right", buttons[i]).AddComponent<Image>();
			Asset("Left", buttons[i]).AddComponent<Image>();
		}
		Set(collection, "buttons", buttons);

		var popup = Prefab("Popup/MuscleDetailPopup");
		var detail = Wire<MuscleDetailManager>(popup, 6);
		Get<GameObject>(detail, "descriptionTabObject").AddComponent<Button>();
		CloseButton<Button_PopupCloseAnimation>(popup, detail.closeButton);
		PlayerCharacterPrefab().AddComponent<Animator>();
	}

	[Fact]
	public void CollectionShowsOwnedMusclesAndTheirDetailsAndTheSuntanView()
	{
		CollectionScreenPrefab();
		StartGame();
		var muscles = MuscleDataManager.Instance.muscleData;
		muscles[(int)Part.LeftUpperArm].partsID = Part.LeftUpperArm;
		// Only the suntan ID is set for the right thigh, and its button still shows a New marker.
		muscles[(int)Part.RightThigh].blackPartsID = Part.RightThigh;
		UserData.NowVirtueQuantityOnField = 7;

		Flow("FlowLogic_ToCollection", "Collection", "Collection");
		var collection = CollectionManager.Instance;
		var buttons = Get<GameObject[]>(collection, "buttons");
		// The owned left upper arm is looked up through the right upper arm button.
		var upperArm = buttons[(int)Part.RightUpperArm];
		Assert.Equal("UpperArm", upperArm.GetComponentInChildren<Text>().text);
		// The right half keeps the empty sprite because only the left arm is owned.
		Assert.Same(Get<Sprite>(collection, "nothingButtonSprite"), upperArm.transform.Find("Right").GetComponent<Image>().sprite);
		Assert.True(upperArm.transform.Find("New").gameObject.activeSelf);
		Assert.True(buttons[(int)Part.RightThigh].transform.Find("New").gameObject.activeSelf);
		Assert.True(Get<GameObject>(collection, "burnButtonObject").activeSelf);
		Assert.Equal("3/41", Get<Text>(collection, "collectionText").text);
		Assert.Equal(7, SaveDataManager.Instance.LoadFieldVirtue());

		// The upper-arm button: the detail popup opens on the owned left arm and marks it seen.
		collection.ShowMuscleDetail((int)Part.RightUpperArm);
		Frames(2);
		var detail = Object.FindObjectOfType<MuscleDetailManager>();
		Assert.Equal("Story of LeftUpperArm.", Get<Text>(detail, "descriptionText").text);
		// The right-side arrow stays off because the right upper arm is not owned.
		Assert.False(Get<Button>(detail, "rightButton").interactable);
		Assert.True(SaveDataManager.Instance.LoadIsMuscleInformationShowed()[(int)Part.LeftUpperArm]);
		detail.closeButton.GetComponent<Button_PopupCloseAnimation>().Close();
		RunUntil(() => Object.FindObjectOfType<MuscleDetailManager>() == null);
		// Seeing the detail clears the button's New marker once the popup has closed.
		Assert.False(upperArm.transform.Find("New").gameObject.activeSelf);

		// Both forearms: the left one opens upside down, the right one is shown upright.
		muscles[(int)Part.LeftForearm].partsID = Part.LeftForearm;
		muscles[(int)Part.RightForearm].partsID = Part.RightForearm;
		collection.ShowMuscleDetail((int)Part.RightForearm);
		Frames(2);
		detail = Object.FindObjectOfType<MuscleDetailManager>();
		var muscleImage = Get<Image>(detail, "muscleImage").transform;
		// Angles are compared to three decimal places.
		Assert.Equal(180f, muscleImage.eulerAngles.z, 3);
		detail.ShowRightMuscle();
		Assert.Equal(0f, muscleImage.eulerAngles.z, 3);
		detail.closeButton.GetComponent<Button_PopupCloseAnimation>().Close();
		RunUntil(() => Object.FindObjectOfType<MuscleDetailManager>() == null);

		collection.OnclickBurnButton();
		// The burn button switches the view into suntan mode, and the head then shows the black
		// face sprite.
		Assert.True(collection.IsNowSuntan);
		Assert.Equal("face_black_0", GameObject.Find("Head").GetComponent<Image>().sprite.name);
		Assert.Empty(EngineHost.Errors);
	}
}
