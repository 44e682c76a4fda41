// J28 (store review request) and J29 (cross-promotion store page): both are DialogPopup dialogs
// whose store button (Button_Dialog.DetectAndExecute) opens a store page.
using System;
using System.Collections.Generic;
using Dortefen.PageFlow;
using uTools;
using UnityEngine;
using Xunit;

public class J28_ReviewTests : GameTest
{
	/// <summary>
	/// Both URLs are compared with what the OpenURL log lines report. The package names are
	/// placeholders.
	/// </summary>
	const string ReviewUrl = "https://play.google.com/store/apps/details?id=com.example.pumpup";
	const string BoseUrl = "https://play.google.com/store/apps/details?id=com.example.bose";

	/// <summary>
	/// Collects every URL logged through OpenURL during one test. xUnit creates a new instance for
	/// each test, so the list starts empty each time.
	/// </summary>
	readonly List<string> urls = new List<string>();

	public J28_ReviewTests()
	{
		// Subscribing in the constructor captures URLs from the very first action of each test.
		Application.logMessageReceived += OnLog;
	}

	void OnLog(string text, string stack, LogType type)
	{
		// "OpenURL: " is 9 characters long, so Substring(9) keeps only the URL.
		if (text.StartsWith("OpenURL: ")) urls.Add(text.Substring(9));
	}

	public override void Dispose()
	{
		// Unsubscribing before the base disposal keeps this instance's list from receiving logs
		// from later tests.
		Application.logMessageReceived -= OnLog;
		base.Dispose();
	}

	// The DialogPopup prefab as Resources gives it: every inspector field filled with a child of its
	// kind; the review buttons and the store button carry Button_Dialog, closing the popup.
	static void BuildDialogPrefab()
	{
		var prefab = Prefab("Popup/DialogPopup");
		var tween = prefab.AddComponent<uTweener>();
		// The tween is disabled, so closing through Button_Dialog does not wait on a running
		// animation.
		tween.enabled = false;
		Wire<DialogPopup>(prefab, 1);
		foreach (var name in new[] { "reviewButtonParentObject/Review", "reviewButtonParentObject/Later", "reviewButtonParentObject/Never", "googlePlayStoreButtonObject/Store" })
		{
			var button = Child(prefab, name).AddComponent<Button_Dialog>();
			// Each button closes the prefab root, so a press removes the whole DialogPopup and
			// Popup becomes null.
			button.closePopupObj = prefab;
			button.closeAnimation = tween;
		}
		SingletonBehaviour<ResourceManager>.Instance.trainerSprites = new[] { new Sprite { name = "Face_Joy" } };
	}

	/// <summary>
	/// Returns null once the dialog is gone, which is what the tests wait for or assert.
	/// </summary>
	static Transform Popup => GameObjectManager.GetUiPopupParentObj().transform.Find("DialogPopup");

	static Button_Dialog ButtonOf(string path) => Popup.Find(path).GetComponent<Button_Dialog>();

	[Fact]
	public void ReviewDialogOpensTheStorePageAndIsNeverShownAgain()
	{
		StartGame();
		Assert.False(UserData.neverShowReviewDialog);
		UserData.IsOpeningAlreadyShowed = true;
		UserData.SaveAllUserData();
		BuildDialogPrefab();
		SingletonBehaviour<CommonUtil>.Instance.ShowReviewDialog();
		Assert.True(Popup.Find("reviewButtonParentObject").gameObject.activeSelf);
		// The review dialog shows its three review buttons and hides the plain close button.
		Assert.False(Popup.Find("closeButton").gameObject.activeSelf);

		// Review opens the store page and saves the never-show flag. The restart then confirms the
		// flag is read back from the save.
		ButtonOf("reviewButtonParentObject/Review").DetectAndExecute();
		Frames(1);
		Assert.Null(Popup);
		Assert.Equal(new[] { ReviewUrl }, urls);
		Assert.True(SaveDataManager.Instance.LoadNeverShowReviewDialog());

		EngineHost.Reset();
		StartGame();
		Assert.True(UserData.neverShowReviewDialog);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData("Later", false)]
	[InlineData("Never", true)]
	public void ReviewLaterOnlyClosesNeverReviewAlsoSavesTheFlag(string button, bool neverAgain)
	{
		StartGame();
		BuildDialogPrefab();
		SingletonBehaviour<CommonUtil>.Instance.ShowReviewDialog();
		var dialog = ButtonOf("reviewButtonParentObject/" + button);
		// Later and Never both close the dialog without opening any URL. Only Never sets and saves
		// the flag.
		if (neverAgain) dialog.NeverReview(); else dialog.ReviewLater();
		RunUntil(() => Popup == null);
		Assert.Empty(urls);
		Assert.Equal(neverAgain, UserData.neverShowReviewDialog);
		Assert.Equal(neverAgain, SaveDataManager.Instance.LoadNeverShowReviewDialog());
	}

	[Fact]
	public void J29_BoseStoreDialogOpensTheOtherGamesStorePage()
	{
		StartGame();
		BuildDialogPrefab();
		SingletonBehaviour<CommonUtil>.Instance.ShowBoseStoreDialog();
		Assert.Equal(DialogPopup.DialogFunctionKind.BoseStore, DialogPopup.nowDialogFunctionKind);
		// Unlike the review dialog, the store dialog shows both the store button and the close
		// button.
		Assert.True(Popup.Find("googlePlayStoreButtonObject").gameObject.activeSelf);
		Assert.True(Popup.Find("closeButton").gameObject.activeSelf);

		ButtonOf("googlePlayStoreButtonObject/Store").DetectAndExecute();
		Frames(1);
		Assert.Null(Popup);
		Assert.Equal(new[] { BoseUrl }, urls);
		// Opening the other game's store page leaves the review flag unsaved.
		Assert.False(SaveDataManager.Instance.LoadNeverShowReviewDialog());
		Assert.Empty(EngineHost.Errors);
	}
}
