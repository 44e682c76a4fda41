/*
 * Builds a layered character out of named child Image objects. Each body part under the
 * kinnikuanime hierarchy gets a sprite looked up by name in the Inspector-assigned array for the
 * given character id. ApplyMultiJointCharaImages is the entry point: it fills every part with its
 * same-named sprite, then applies overrides for each character. For the main hero it also lets
 * MuscleDataManager's data pick the sprite for each position, and sets the face last. The two
 * static string tables are indexed by ResourceMuscleName, so both must keep the enum's order, and
 * every FindChild path used must exist under the object passed in.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ResourceManager : SingletonBehaviour<ResourceManager>
{
	/// <summary>
	/// Values double as indexes into resourceMuscleNameString and resourceMusclePositionNameString,
	/// from None = 0 to Lfoot = 17, so both tables need 18 entries in exactly this order.
	/// </summary>
	public enum ResourceMuscleName
	{
		None = 0,
		Neck = 1,
		Head = 2,
		Chest = 3,
		BodyHigh = 4,
		BodyLow = 5,
		Rarm = 6,
		Rforearm = 7,
		Rhand = 8,
		Larm = 9,
		Lforearm = 10,
		Lhand = 11,
		Rleg = 12,
		Rshin = 13,
		Rfoot = 14,
		Lleg = 15,
		Lshin = 16,
		Lfoot = 17
	}

	/// <summary>
	/// Sprite names per part, indexed by ResourceMuscleName; Head maps to character_face rather
	/// than to its enum name, and index 0 holds None, which SetImageToOnotherPosition treats as
	/// hiding the part.
	/// </summary>
	public static string[] resourceMuscleNameString =
	{
		"None",
		"Neck",
		"character_face",
		"Chest", 
		"BodyHigh",
		"BodyLow",
		"Rarm",
		"Rforearm",
		"Rhand",
		"Larm",
		"Lforearm",
		"Lhand",
		"Rleg",
		"Rshin",
		"Rfoot",
		"Lleg",
		"Lshin",
		"Lfoot"
	};

	/// <summary>
	/// Child paths per part, indexed by ResourceMuscleName; index 0 is empty so a None destination
	/// is skipped, Neck and Head sit under Chest, and forearm, hand, shin and foot are nested under
	/// their upper limb.
	/// </summary>
	public static string[] resourceMusclePositionNameString =
	{
		string.Empty,
		"kinnikuanime/Chest/Neck",
		"kinnikuanime/Chest/Head",
		"kinnikuanime/Chest", 
		"kinnikuanime/Body/BodyHigh",
		"kinnikuanime/Body/BodyLow",
		"kinnikuanime/Rarm",
		"kinnikuanime/Rarm/Rlowerarm",
		"kinnikuanime/Rarm/Rlowerarm/Rhand",
		"kinnikuanime/Larm",
		"kinnikuanime/Larm/Llowerarm",
		"kinnikuanime/Larm/Llowerarm/Lhand",
		"kinnikuanime/Rleg",
		"kinnikuanime/Rleg/Rlowerleg",
		"kinnikuanime/Rleg/Rlowerleg/Rfoot",
		"kinnikuanime/Lleg",
		"kinnikuanime/Lleg/Llowerleg",
		"kinnikuanime/Lleg/Llowerleg/Lfoot"
	};

	/// <summary>
	/// Sprite sets searched by GetSpriteFromImageName, one per character id; sprites are matched by
	/// name, so a name repeated within a set resolves to its first occurrence.
	/// </summary>
	[SerializeField]
	public Sprite[] mainHeroWhiteSprites;
	[SerializeField]
	public Sprite[] mainHeroBlackSprites;
	[SerializeField]
	public Sprite[] trainerSprites;
	[SerializeField]
	public Sprite[] bossSprites;
	[SerializeField]
	public Sprite[] bossBlackSprites;
	[SerializeField]
	public Sprite[] bossWhiteSprites;
	[SerializeField]
	private Sprite[] dopedSprites;
	/// <summary>
	/// Face sprites read by GetFaceSprite, indexed directly by face id.
	/// </summary>
	[SerializeField]
	public Sprite[] mainHeroWhiteFaceSprites;
	[SerializeField]
	public Sprite[] mainHeroBlackFaceSprites;

	/// <summary>
	/// Scratch vector reused by SetVector2; each call overwrites it, and since Vector2 is a struct
	/// the caller receives a copy.
	/// </summary>
	private Vector2 tempVec = Vector2.zero;

	/// <summary>
	/// 2次元ベクトルセット
	/// </summary>
	/// <returns>The v.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private Vector2 SetVector2(float x, float y)
	{
		tempVec.x = x;
		tempVec.y = y;
		return tempVec;
	}

	/// <summary>
	/// 各シーンの呼び出し前に初期化等の処理をする.
	/// </summary>
	private void Awake()
	{

	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start()
	{

	}

	/// <summary>
	/// 毎フレームの処理.
	/// </summary>
	private void Update()
	{

	}

	/// <summary>
	/// 画像名から画像を切り替える
	/// </summary>
	/// <returns>The sprite from image name.</returns>
	/// <param name="srcString">Source string.</param>
	public Sprite GetSpriteFromImageName(string srcString, CommonConst.CharacterID id)
	{
		// Picks the sprite set by character id and returns the first sprite whose name equals
		// srcString exactly; no match returns null, and an id without a set here is logged and
		// also returns null.
		if (id == CommonConst.CharacterID.MainHeroWhite)
		{
			foreach (Sprite sprite in mainHeroWhiteSprites)
			{
				if (srcString == sprite.name)
				{
					return sprite;
				}
			}
		}
		else if (id == CommonConst.CharacterID.MainHeroBlack)
		{
			foreach (Sprite sprite in mainHeroBlackSprites)
			{
				if (srcString == sprite.name)
				{
					return sprite;
				}
			}
		}
		else if (id == CommonConst.CharacterID.MainHeroDoped)
		{
			foreach (Sprite sprite in dopedSprites)
			{
				if (srcString == sprite.name)
				{
					return sprite;
				}
			}
		}
		else if (id == CommonConst.CharacterID.Trainer)
		{
			foreach (Sprite sprite in trainerSprites)
			{
				if (srcString == sprite.name)
				{
					return sprite;
				}
			}
		}
		else if (id == CommonConst.CharacterID.Boss)
		{
			foreach (Sprite sprite in bossSprites)
			{
				if (srcString == sprite.name)
				{
					return sprite;
				}
			}
		}
		else if (id == CommonConst.CharacterID.BossBlack)
		{
			foreach (Sprite sprite in bossBlackSprites)
			{
				if (srcString == sprite.name)
				{
					return sprite;
				}
			}
		}
		else if (id == CommonConst.CharacterID.BossWhite)
		{
			foreach (Sprite sprite in bossWhiteSprites)
			{
				if (srcString == sprite.name)
				{
					return sprite;
				}
			}
		}
		else
		{
			Debug.Log("error:" + id);
		}

		return null;
	}

	/// <summary>
	/// 指定した画像名を任意のオブジェクトにセット
	/// </summary>
	/// <param name="srcObj">Source object.</param>
	/// <param name="destPositionName">Destination position name.</param>
	/// <param name="srcMuscleName">Source muscle name.</param>
	public void SetImageToOnotherPosition(GameObject srcObj, string destPositionName, string srcMuscleName, int id)
	{
		// A destination that is empty or exactly None changes nothing, which is how index 0 of the
		// position table is skipped.
		if (destPositionName.Length == 0 || destPositionName.Equals("None"))
		{
			return;
		}

		// An empty source, or any name containing None, hides the part by clearing the sprite and
		// setting alpha 0; other names are looked up for the id and shown at alpha 1, even when
		// the lookup returns null.
		if (srcMuscleName.Length == 0 || srcMuscleName.Contains("None"))
		{
			srcObj.transform.FindChild(destPositionName).GetComponent<Image>().sprite = null;
			srcObj.transform.FindChild(destPositionName).GetComponent<Image>().color = new Color(1, 1, 1, 0);
		}
		else
		{
			srcObj.transform.FindChild(destPositionName).GetComponent<Image>().sprite = GetSpriteFromImageName(srcMuscleName, (CommonConst.CharacterID)id);
			srcObj.transform.FindChild(destPositionName).GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
		// Runs in both branches, so each part takes its size from its sprite's pixel size rather
		// than from the layout.
		srcObj.transform.FindChild(destPositionName).GetComponent<Image>().SetNativeSize();
	}

	/// <summary>
	/// 特殊画像をセット(未取得の顔画像を表示させないためファイル名を直接指定する)
	/// </summary>
	/// <param name="srcObj">The source object.</param>
	/// <param name="destPositionName">Destination position name.</param>
	public void SetSpecialFace(GameObject srcObj, string destPositionName, bool isBlack)
	{
		// Only the sprite and size change here, so the head keeps whatever colour earlier calls
		// gave it; nowFace must be a valid index into the chosen face table.
		if (isBlack)
		{
			srcObj.transform.FindChild(destPositionName).GetComponent<Image>().sprite =
				UserData.faceData.blackFaceColor[(int)UserData.nowFace].sprite;
		}
		else
		{
			srcObj.transform.FindChild(destPositionName).GetComponent<Image>().sprite = 
				UserData.faceData.whiteFaceColor[(int)UserData.nowFace].sprite;
		}
		srcObj.transform.FindChild(destPositionName).GetComponent<Image>().SetNativeSize();
	}
	
	/// <summary>
	/// パーツの指定位置の色を変える.
	/// </summary>
	/// <param name="srcObj">Source object.</param>
	/// <param name="destPositionName">Destination position name.</param>
	/// <param name="srcColor">Source color.</param>
	public void SetPartsImageColor(GameObject srcObj, string destPositionName, Color srcColor)
	{
		// Overwrites the whole colour, alpha included, of the Image at the given child path.
		srcObj.transform.FindChild(destPositionName).GetComponent<Image>().color = srcColor;
	}

	/// <summary>
	/// 指定した画像名を任意のオブジェクトにセット(ResourceMuscle用インターフェース)
	/// </summary>
	/// <param name="srcObj">Source object.</param>
	/// <param name="destPositionName">Destination position name.</param>
	/// <param name="srcMuscleName">Source muscle name.</param>
	public void SetImageToOnotherPosition(GameObject srcObj, ResourceMuscleName destPositionName, ResourceMuscleName srcMuscleName, int id)
	{
		// Turns the enum pair into a path and a sprite name through the two tables; an enum value
		// cast from outside 0 to 17 throws IndexOutOfRangeException.
		SetImageToOnotherPosition(srcObj, resourceMusclePositionNameString[(int)destPositionName], resourceMuscleNameString[(int)srcMuscleName], id);
	}
	
	/// <summary>
	/// マルチジョイントキャラクタの画像設定.
	/// </summary>
	/// <param name="srcObject">Source object.</param>
	/// <param name="id">id.</param>
	public void ApplyMultiJointCharaImages(GameObject srcObject, int id)
	{
		// Every body part first gets the same-named sprite for this id as its default look; Head
		// is handled by the switch below.
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.BodyLow, ResourceMuscleName.BodyLow, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.BodyHigh, ResourceMuscleName.BodyHigh, id);
		
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Rleg, ResourceMuscleName.Rleg, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Rshin, ResourceMuscleName.Rshin, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Rfoot, ResourceMuscleName.Rfoot, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Lleg, ResourceMuscleName.Lleg, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Lshin, ResourceMuscleName.Lshin, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Lfoot, ResourceMuscleName.Lfoot, id);
		
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Rarm, ResourceMuscleName.Rarm, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Rforearm, ResourceMuscleName.Rforearm, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Rhand, ResourceMuscleName.Rhand, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Larm, ResourceMuscleName.Larm, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Lforearm, ResourceMuscleName.Lforearm, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Lhand, ResourceMuscleName.Lhand, id);
		
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Chest, ResourceMuscleName.Chest, id);
		SetImageToOnotherPosition(srcObject, ResourceMuscleName.Neck, ResourceMuscleName.Neck, id);

		// Both boss part objects are hidden for every character and only the boss cases turn them
		// back on, so calling this again with a non-boss id leaves them hidden.
		GameObject partsRObj = srcObject.transform.FindChild("kinnikuanime/Chest/partsR").gameObject;
		partsRObj.SetActive(false);
		GameObject partsLObj = srcObject.transform.FindChild("kinnikuanime/Chest/partsL").gameObject;
		partsLObj.SetActive(false);

		// Ids not listed here keep the default parts and leave Head and Tail as they were.
		switch ((CommonConst.CharacterID) id)
		{
			case CommonConst.CharacterID.MainHeroWhite:
			case CommonConst.CharacterID.MainHeroBlack:
			case CommonConst.CharacterID.MainHeroDoped:
				// 顔は特別
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/Head", "character_face", id);

				srcObject.transform.FindChild("kinnikuanime/Tail").gameObject.SetActive(false);
				// Overrides the defaults position by position from muscle data, which may also
				// replace the head; SetSpecialFace runs after it, so the face sprite always ends
				// up on the head.
				SetMainHeroImageToNowPosition(srcObject, id);

				SetSpecialFace(srcObject, "kinnikuanime/Chest/Head", UserData.isSuntannedProgress);
				break;
			case CommonConst.CharacterID.Trainer:
				// The trainer's face is found by name in trainerSprites, and the trainer is the
				// only case that shows the Tail.
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/Head", "Face_Default", id);
				srcObject.transform.FindChild("kinnikuanime/Tail").gameObject.SetActive(true);
				break;
			case CommonConst.CharacterID.Boss:
			case CommonConst.CharacterID.BossBlack:
				// An empty source name hides the head, then both boss parts get their sprites
				// before being shown again.
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/Head", string.Empty, id);
				srcObject.transform.FindChild("kinnikuanime/Tail").gameObject.SetActive(false);
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/partsR", "character_Boss_parts_0", id);
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/partsL", "character_Boss_parts_1", id);

				partsRObj.SetActive(true);
				partsLObj.SetActive(true);
				break;
			case CommonConst.CharacterID.BossWhite:
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/Head", string.Empty, id);
				srcObject.transform.FindChild("kinnikuanime/Tail").gameObject.SetActive(false);
				// Same steps as Boss, but with the white part sprites looked up in
				// bossWhiteSprites.
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/partsR", "character_Boss_parts_white_0", id);
				SetImageToOnotherPosition(srcObject, "kinnikuanime/Chest/partsL", "character_Boss_parts_white_1", id);

				partsRObj.SetActive(true);
				partsLObj.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// 実際の筋肉に合わせた画像の位置へ設定.
	/// </summary>
	/// <param name="srcObject">Source object.</param>
	private void SetMainHeroImageToNowPosition(GameObject srcObject, int id)
	{
		// Without muscle data nothing changes, so the hero keeps the default same-named sprites.
		if (SingletonBehaviour<MuscleDataManager>.Instance.muscleData == null)
		{
			return;
		}

		// Walks every index, including 0 whose empty path is skipped, so muscleData needs at least
		// 18 entries; the part id read for each position selects the sprite name, e.g. if
		// muscleData[6].GetPartsID() returns 9, the Rarm position gets the Larm sprite.
		for (int dataIndex = 0; dataIndex < ResourceManager.resourceMuscleNameString.Length; dataIndex++)
		{
			// Only MainHeroWhite, MainHeroBlack and MainHeroDoped assign anything: MainHeroWhite reads GetPartsID and MainHeroBlack reads GetBlackPartsID.
			if (id == (int)CommonConst.CharacterID.MainHeroWhite)
			{
				SetImageToOnotherPosition(
					srcObject, 
					ResourceManager.resourceMusclePositionNameString[dataIndex],
					ResourceManager.resourceMuscleNameString[SingletonBehaviour<MuscleDataManager>.Instance.muscleData[dataIndex].GetPartsID()],
					id);
			}

			if (id == (int)CommonConst.CharacterID.MainHeroBlack)
			{
				SetImageToOnotherPosition(
					srcObject, 
					ResourceManager.resourceMusclePositionNameString[dataIndex],
					ResourceManager.resourceMuscleNameString[SingletonBehaviour<MuscleDataManager>.Instance.muscleData[dataIndex].GetBlackPartsID()],
					id);
			}

			if (id == (int)CommonConst.CharacterID.MainHeroDoped)
			{
				string name;
				// Id 4 follows the suntan flag, using black part ids while isSuntannedProgress is
				// set and normal ones otherwise.
				if (UserData.isSuntannedProgress)
				{
					name = ResourceManager.resourceMuscleNameString[SingletonBehaviour<MuscleDataManager>.Instance.muscleData[dataIndex].GetBlackPartsID()];
				}
				else
				{
					name = ResourceManager.resourceMuscleNameString[SingletonBehaviour<MuscleDataManager>.Instance.muscleData[dataIndex].GetPartsID()];
				}
				SetImageToOnotherPosition(
					srcObject, 
					ResourceManager.resourceMusclePositionNameString[dataIndex],
					name,
					id);
			}
		}
	}

	/// <summary>
	/// 顔のスプライトを取得する.
	/// </summary>
	/// <returns>The face sprite.</returns>
	/// <param name="id">Face Index.</param>
	/// <param name="isWhite">If set to <c>true</c> is white.</param>
	public Sprite GetFaceSprite(int id, bool isWhite)
	{
		// id indexes the array directly, so it must be in range for the chosen set.
		if (isWhite)
		{
			return mainHeroWhiteFaceSprites[id];
		}
		else
		{
			return mainHeroBlackFaceSprites[id];
		}
	}
}
