// Base of the oracle, reward-video, ads, purchase, share, status and login-reward tests (J19-J25):
// builds the prefabs their screens and popups are made from (asset objects from Resources, as the
// page flow and PopupManager load them) and starts the game with inspector values of a given build.
using System;
using System.Linq;
using System.Reflection;
using Dortefen.PageFlow;
using uTools;
using UnityEngine;
using UnityEngine.UI;

public abstract class ServiceJobTest : GameTest, IDisposable
{
	static int assetCount;

	/// Puts back the static state these jobs change, so that later tests start as a new game would.
	public new void Dispose()
	{
		PopupManager.isPopupCreated = false;
		Button_Fever.isFeverNow = false;
		AdfurikunManager.canRequest = true;
		ClearBilling();
		base.Dispose();
	}

	/// The store's static events outlive a scene, and each start adds the game's handlers again.
	protected static void ClearBilling()
	{
		AndroidInAppPurchaseManager.ActionProductPurchased = null;
		AndroidInAppPurchaseManager.ActionProductConsumed = null;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished = null;
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = null;
		InAppPurchaseManager.storeKitInitFlg = false;
		InAppPurchaseManager.closeAfterUnityEvent = null;
	}

	/// Builds the first scene, lets `inspector` change
	/// the managers' inspector values (after their Awake, before their Start) and runs frames until
	/// the first page flow has finished.
	protected void StartGameWith(Action<GameObject> inspector = null, string nextScreenId = "")
	{
		Scene = GameScene.Build("FlowLogic_GameStart", nextScreenId);
		inspector?.Invoke(Scene);
		Frames(3);
		RunUntil(() => !PageFlowManager.Instance.IsPageFlowExecute);
	}

	protected static T Get<T>(object target, string field) => (T)Field(target, field).GetValue(target);

	static FieldInfo Field(object target, string name)
	{
		for (var type = target.GetType(); type != null; type = type.BaseType)
		{
			var f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return f;
		}
		throw new MissingFieldException(name);
	}

	/// A prefab part: an asset object (not in the scene) under `parent`.
	protected static GameObject Asset(string name, GameObject parent)
	{
		var go = (GameObject)Resources.Load("ServiceJobTest/" + ++assetCount + "/" + name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// Adds T to the prefab Resources.Load(path) gives the game, and gives every empty inspector field
	/// of T an object of its own: a child named after the field holding the field's type (five for an
	/// array), or a blank sprite.
	protected static T Prefab<T>(string path) where T : Component => Wire<T>((GameObject)Resources.Load(path));

	protected static T Wire<T>(GameObject prefab) where T : Component
	{
		var component = prefab.AddComponent<T>();
		for (var type = typeof(T); type != typeof(MonoBehaviour); type = type.BaseType)
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				var part = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (f.GetValue(component) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))
					|| !(part == typeof(Sprite) || part == typeof(GameObject) || typeof(Component).IsAssignableFrom(part) && !part.IsAbstract && part.Assembly == typeof(Component).Assembly)) continue;
				var parts = Array.CreateInstance(part, f.FieldType.IsArray ? 5 : 1);
				for (var i = 0; i < parts.Length; i++)
				{
					var name = f.Name + (f.FieldType.IsArray ? i.ToString() : "");
					if (part == typeof(Sprite)) { parts.SetValue(new Sprite { name = name }, i); continue; }
					var child = Asset(name, prefab);
					parts.SetValue(part == typeof(GameObject) ? child : part == typeof(Transform) ? child.transform : child.AddComponent(part), i);
				}
				f.SetValue(component, f.FieldType.IsArray ? parts : parts.GetValue(0));
			}
		return component;
	}

	/// A popup's close button: T on the child, closing `popup` with a short close animation.
	protected static T CloseButton<T>(GameObject popup, GameObject button) where T : Button_PopupCloseAnimation
	{
		var close = button.AddComponent<T>();
		close.closePopupObj = popup;
		close.closeAnimation = popup.AddComponent<uTweener>();
		close.closeAnimation.duration = 0.2f;
		close.closeAnimation.enabled = false;
		return close;
	}

	/// The hero prefab: an Image at every part path ResourceManager skins.
	protected static void PlayerCharacterPrefab()
	{
		var root = (GameObject)Resources.Load("Prefabs/Common/PlayerCharacter");
		foreach (var path in ResourceManager.resourceMusclePositionNameString)
			if (path.Length > 0) Path(root, path).AddComponent<Image>();
		foreach (var path in new[] { "kinnikuanime/Chest/partsR", "kinnikuanime/Chest/partsL", "kinnikuanime/Tail" })
			Path(root, path).AddComponent<Image>();
	}

	static GameObject Path(GameObject root, string path)
	{
		var t = root.transform;
		foreach (var part in path.Split('/')) t = t.Find(part) ?? Asset(part, t.gameObject).transform;
		return t.gameObject;
	}

	/// The status prefab at `path` (the StatusPopup popup or the UI_Status screen) with its stamp,
	/// and the hero prefab it shows.
	protected static StatusPopup StatusPrefab(string path)
	{
		PlayerCharacterPrefab();
		var prefab = (GameObject)Resources.Load(path);
		Wire<StampController>(Asset("Stamp", prefab));
		return Wire<StatusPopup>(prefab);
	}

	/// The DialogPopup prefab.
	protected static DialogPopup DialogPopupPrefab() => Prefab<DialogPopup>("Popup/DialogPopup");

	/// The text of the open dialog.
	protected static string DialogText => Get<Text>(DialogPopup.Instance, "detailTextObj").text;

	/// The OraclePopup prefab, with the tarot sprites by name and T on its close button.
	protected static OracleController OraclePopupPrefab<T>() where T : Button_PopupCloseAnimation
	{
		var popup = (GameObject)Resources.Load("Popup/OraclePopup");
		var oracle = Wire<OracleController>(popup);
		var sprites = new Sprite[14];
		for (var i = 0; i < sprites.Length; i++)
			sprites[i] = new Sprite { name = "Tarot" + BuddhaDataManager.Instance.GetData(i / 2).imageName + DetailViewManager.materialName[i % 2] };
		Set(oracle, "todayMuscleSprites", sprites);
		CloseButton<T>(popup, oracle.closeButton);
		return oracle;
	}
}
