// Base of the rank-up, collection, detail-view and ending tests (J12-J18): builds the prefabs their
// screens and popups are made from (asset objects from Resources, as the flow and PopupManager load
// them) and runs page flows to the end.
using System;
using System.Reflection;
using Dortefen.Fade;
using Dortefen.PageFlow;
using UnityEngine;

public abstract class ScreenPrefabTest : GameTest
{
	static int assetCount;

	/// Static screen state other tests may leave behind.
	protected ScreenPrefabTest()
	{
		PopupManager.isPopupCreated = false;
		Button_BuddhaInformation.isBuddhaInformationCreated = false;
		CollectionManager.isMuscleComplete = false;
		DetailViewManager.nowBackgroundID = 0;
	}

	protected static T Get<T>(object target, string field)
	{
		return (T)Field(target.GetType(), field).GetValue(target);
	}

	static FieldInfo Field(Type type, string name)
	{
		for (; type != null; type = type.BaseType)
		{
			var f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return f;
		}
		throw new MissingFieldException(name);
	}

	/// A prefab part: an asset object (not in the scene) under the given parent.
	protected static GameObject Asset(string name, GameObject parent = null, bool active = true)
	{
		var go = (GameObject)Resources.Load("ScreenPrefabTest/" + ++assetCount + "/" + name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// The prefab the flow instantiates for screen UI_<id>.
	protected static GameObject ScreenPrefab(string id)
	{
		return (GameObject)Resources.Load(PageFlowConst.UIResourcePathScreenUI + "UI_" + id);
	}

	/// Adds T to a prefab object and gives every empty inspector field of T an object of its own
	/// (a child named after the field, capitalised; arrays get `length` of them; sprites are blank).
	protected static T Wire<T>(GameObject prefab, int length = 6) where T : Component
	{
		var component = prefab.AddComponent<T>();
		for (var type = typeof(T); type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(component) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
				var name = char.ToUpper(f.Name[0]) + f.Name.Substring(1);
				if (IsPart(f.FieldType)) f.SetValue(component, Part(f.FieldType, name, prefab));
				else if (f.FieldType.IsArray && IsPart(f.FieldType.GetElementType()))
				{
					var array = Array.CreateInstance(f.FieldType.GetElementType(), length);
					for (var i = 0; i < length; i++) array.SetValue(Part(f.FieldType.GetElementType(), name + i, prefab), i);
					f.SetValue(component, array);
				}
			}
		}
		return component;
	}

	static bool IsPart(Type type)
	{
		return type == typeof(Sprite) || type == typeof(GameObject)
			|| typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly == typeof(Component).Assembly;
	}

	static object Part(Type type, string name, GameObject parent)
	{
		if (type == typeof(Sprite)) return new Sprite { name = name };
		var part = Asset(name, parent);
		if (type == typeof(GameObject)) return part;
		return type == typeof(Transform) ? part.transform : part.AddComponent(type);
	}

	/// The hero prefab: Animator and an Image at every part path ResourceManager skins.
	protected static void PlayerCharacterPrefab()
	{
		var root = (GameObject)Resources.Load("Prefabs/Common/PlayerCharacter");
		root.AddComponent<Animator>();
		foreach (var path in ResourceManager.resourceMusclePositionNameString)
			if (path.Length > 0) PrefabPath(root, path).AddComponent<UnityEngine.UI.Image>();
		foreach (var path in new[] { "kinnikuanime/Chest/partsR", "kinnikuanime/Chest/partsL", "kinnikuanime/Tail" })
			PrefabPath(root, path).AddComponent<UnityEngine.UI.Image>();
	}

	static GameObject PrefabPath(GameObject root, string path)
	{
		var t = root.transform;
		foreach (var part in path.Split('/')) t = t.Find(part) ?? Asset(part, t.gameObject).transform;
		return t.gameObject;
	}

	/// The DialogPopup prefab; its yes/review buttons run Button_Dialog with the given flow logic.
	protected static void DialogPopupPrefab(string flowLogic = null)
	{
		var popup = (GameObject)Resources.Load("Popup/DialogPopup");
		var dialog = Wire<DialogPopup>(popup);
		foreach (var buttons in new[] { "yesButtonObject", "reviewButtonParentObject", "staffRollReviewButtonParentObject" })
		{
			var button = Get<GameObject>(dialog, buttons).AddComponent<Button_Dialog>();
			button.flowLogic = flowLogic == null ? null : new TextAsset { name = flowLogic };
			button.closePopupObj = popup;
		}
	}

	/// The yes (or review) button shown in the open dialog; Button_Dialog.DetectAndExecute is its handler.
	protected static Button_Dialog DialogYesButton => UnityEngine.Object.FindObjectOfType<Button_Dialog>();

	/// Starts a flow as the game's buttons do, and runs it until screen UI_<id> is up and settled.
	protected static void Flow(string flowLogic, string nextScreenId, string expectedScreen)
	{
		var manager = PageFlowManager.Instance;
		manager.Flow(manager.CreateFlowLogic(flowLogic, nextScreenId, true, true),
			PageFlowConst.PageFlowFadePattern.MenuFade, PageFlowConst.PageFlowPattern.Normal);
		Settle(expectedScreen);
	}

	/// Runs frames until the running page flow has shown screen UI_<id> and finished.
	protected static void Settle(string expectedScreen)
	{
		RunUntil(() => ScreenId == "UI_" + expectedScreen);
		Frames(30);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute && !FadeManager.Instance.IsFade());
	}
}
