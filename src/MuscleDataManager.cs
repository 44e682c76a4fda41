/*
 * Tracks which muscle sits on each body position of the player, keeping two parallel sets of IDs:
 * partsID for the normal route and blackPartsID for the suntan route, chosen everywhere by
 * UserData.isSuntannedProgress. Init rebuilds the slot array and reloads the CSV catalog, and Load
 * then fills the slots from SaveDataManager, so Init must run before Load and before anything that
 * indexes muscleData. DecideBattleEnemyType picks an empty position and a muscle that is not yet
 * used, stores both in UserData and saves them. AddNewMuscleToPlayer later writes that muscle into
 * the chosen slot.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 筋肉データを管理するクラス
/// </summary>
public class MuscleDataManager : SingletonBehaviour<MuscleDataManager>
{
	/// <summary>
	/// Sizes both ID arrays that are saved and loaded; Load reads exactly this many entries from
	/// each saved array.
	/// </summary>
	public const int PARTS_NUM = 18;

	// エンディングID (NON: 未選択)
	public enum ENDING_ID { NON = -1, TRUEEND = 3, NORMALEND2 = 4 }

	/// <summary>
	/// Passed to Casual.CSVReader.ReadCsv by LoadMuscleData.
	/// </summary>
	public const string DATA_FILE_PATH = "Csv/MuscleData";

	/// <summary>
	/// Indexed by the numeric position value: slot i has positionID (muscleType)i, and its partsID
	/// and blackPartsID hold the muscle currently placed there, with None meaning the position is
	/// empty.
	/// </summary>
	public MuscleData[] muscleData;

	// GetUnusedRandomMuscleTypeが最後に選んだ候補の数
	int unusedMuscleCandidateCount;

	/// <summary>
	/// Static, so it is shared by every instance; each LoadMuscleData call replaces it, and GetData
	/// searches it.
	/// </summary>
	private static List<MuscleData> loadedDataList;

	#region MonoBehaviour Functions

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	#endregion

	#region Muscle Info Functions

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// The CSV catalog is reloaded on every Init, so resetting the body also refreshes the
		// catalog data.
		LoadMuscleData();

		// A new array drops all earlier slot state, so any IDs must be restored by Load or set
		// again after this.
		muscleData = new MuscleData[PARTS_NUM];

		// The bound is the number of muscleType names, not PARTS_NUM, and each index is also used
		// as that slot's position value.
		for (int i = 0; i < Enum.GetNames(typeof(MuscleData.muscleType)).Length; ++i)
		{
			muscleData[i] = new MuscleData();

			muscleData[i].positionID = (MuscleData.muscleType)i;
			muscleData[i].partsID = MuscleData.muscleType.None;
			muscleData[i].blackPartsID = MuscleData.muscleType.None;
			// Both flags are computed once from the position, so later code can read
			// muscleData[pos].isHandsOrFeet and groupID directly.
			muscleData[i].isHandsOrFeet = IsHandsOrFeet(muscleData[i].positionID);
			muscleData[i].groupID = DetectGroupID(muscleData[i].positionID);
		}
	}


	/// <summary>
	/// プレイヤーに備わっている筋肉
	/// </summary>
	public void FirstInit()
	{
		Init();
		// A fresh body is all empty except the Chest slot, which holds Chest in the normal route.
		muscleData[(int)MuscleData.muscleType.Chest].partsID = MuscleData.muscleType.Chest;

		// Both arrays are saved so that a later Load restores this starting body.
		SingletonBehaviour<SaveDataManager>.Instance.SaveMusclePartsID(GetPartsIDArray());
		SingletonBehaviour<SaveDataManager>.Instance.SaveBlackMusclePartsID(GetBlackPartsIDArray());
	}

	/// <summary>
	/// エンディング用の筋肉初期化
	/// </summary>
	public void InitForAfterEnding()
	{
		Init();
		// Init must come first: it rebuilds the array, and Load then writes the saved IDs into it;
		// in the reverse order the loaded IDs would be wiped.
		Load();

		// 日焼けルートの場合は日焼けしてない筋肉は削除
		if (UserData.isSuntannedProgress)
		{
			// Only suntan IDs at indices 1 to 17 are cleared, then Chest is put back into the
			// Chest slot's suntan ID; normal-route IDs are left as loaded.
			DeleteAllMusclePartsFromBody(true);
			muscleData[(int)MuscleData.muscleType.Chest].blackPartsID = MuscleData.muscleType.Chest;

			SingletonBehaviour<SaveDataManager>.Instance.SaveMusclePartsID(GetPartsIDArray());
			SingletonBehaviour<SaveDataManager>.Instance.SaveBlackMusclePartsID(GetBlackPartsIDArray());
		}
	}

	/// <summary>
	/// 筋肉IDを読み込み
	/// </summary>
	public void Load()
	{
		int[] iLoadData = new int[PARTS_NUM];
		// The freshly allocated array is replaced by the one returned, and the loop below expects
		// at least PARTS_NUM entries in each returned array.
		iLoadData = SingletonBehaviour<SaveDataManager>.Instance.LoadMusclePartsID();

		int[] iBlackLoadData = new int[PARTS_NUM];
		iBlackLoadData = SingletonBehaviour<SaveDataManager>.Instance.LoadBlackMusclePartsID();

		for (int i = 0; i < PARTS_NUM; ++i)
		{
			// Saved ints are cast straight to muscleType with no range check.
			muscleData[i].partsID = (MuscleData.muscleType)iLoadData[i];
			muscleData[i].blackPartsID = (MuscleData.muscleType)iBlackLoadData[i];
		}
	}

	/// <summary>
	/// ポジションの筋肉が手足部分かどうか？
	/// </summary>
	/// <returns><c>true</c>, if hands or feet, <c>false</c> otherwise.</returns>
	/// <param name="srcID">Source I.</param>
	public bool IsHandsOrFeet(MuscleData.muscleType srcID)
	{
		// These four positions make up the extremities, and the result picks which candidate pool
		// GetUnusedRandomMuscleType draws from.
		switch (srcID)
		{
			case MuscleData.muscleType.RightHand:
			case MuscleData.muscleType.LeftHand:
			case MuscleData.muscleType.RightFoot:
			case MuscleData.muscleType.LeftFoot:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// ポジションの筋肉のグループを判定する
	/// </summary>
	/// <returns>The group I.</returns>
	/// <param name="srcID">Source I.</param>
	MuscleData.groupType DetectGroupID(MuscleData.muscleType srcID)
	{
		// Neck and Face share the Neck group; Chest and any value not listed fall through to None.
		switch (srcID)
		{
			case MuscleData.muscleType.None:
				return MuscleData.groupType.None;

			case MuscleData.muscleType.Neck:
			case MuscleData.muscleType.Face:
				return MuscleData.groupType.Neck;

			case MuscleData.muscleType.AbdominalMuscle:
			case MuscleData.muscleType.GluteusMaximus:
				return MuscleData.groupType.Body;

			case MuscleData.muscleType.RightUpperArm:
			case MuscleData.muscleType.RightForearm:
			case MuscleData.muscleType.RightHand:
				return MuscleData.groupType.RightArm;

			case MuscleData.muscleType.LeftUpperArm:
			case MuscleData.muscleType.LeftForearm:
			case MuscleData.muscleType.LeftHand:
				return MuscleData.groupType.LeftArm;

			case MuscleData.muscleType.RightThigh:
			case MuscleData.muscleType.RightCalf:
			case MuscleData.muscleType.RightFoot:
				return MuscleData.groupType.RightLeg;

			case MuscleData.muscleType.LeftThigh:
			case MuscleData.muscleType.LeftCalf:
			case MuscleData.muscleType.LeftFoot:
				return MuscleData.groupType.LeftLeg;
		}
		return MuscleData.groupType.None;
	}


	/// <summary>
	/// 転生回数・階数によってバトル内容を決めます
	/// </summary>
	public void DecideBattleEnemyType()
	{
		// Picks the position to fill (nowBattlingMusclePositionID) and the muscle the enemy
		// carries (nowBattlingEnemyMuscleID), both checked against the active route.
		MuscleData.muscleType musclePos = MuscleData.muscleType.None;

		bool hasBodyParts = false;

		// Leg groups below are only counted as missing once both body positions are filled.
		if (IsAnyPartsExist(MuscleData.muscleType.AbdominalMuscle) && IsAnyPartsExist(MuscleData.muscleType.GluteusMaximus))
		{
			hasBodyParts = true;
		}

		// A group is listed when any of its positions is empty; the Neck group checks only the
		// Neck position, not Face. Example: Neck filled, AbdominalMuscle empty, left forearm
		// empty, right arm full gives [Body, LeftArm], and legs are skipped because the body is
		// incomplete.
		List<MuscleData.groupType> noneExistPartsList = new List<MuscleData.groupType>();

		// どこが欠けているか数える
		if (IsAnyPartsExist(MuscleData.muscleType.Neck) == false)
		{
			noneExistPartsList.Add(MuscleData.groupType.Neck);
		}

		if (IsAnyPartsExist(MuscleData.muscleType.AbdominalMuscle) == false || IsAnyPartsExist(MuscleData.muscleType.GluteusMaximus) == false)
		{
			noneExistPartsList.Add(MuscleData.groupType.Body);
		}

		if (IsAnyPartsExist(MuscleData.muscleType.RightUpperArm) == false || IsAnyPartsExist(MuscleData.muscleType.RightForearm) == false || IsAnyPartsExist(MuscleData.muscleType.RightHand) == false)
		{
			noneExistPartsList.Add(MuscleData.groupType.RightArm);
		}

		if (IsAnyPartsExist(MuscleData.muscleType.LeftUpperArm) == false || IsAnyPartsExist(MuscleData.muscleType.LeftForearm) == false || IsAnyPartsExist(MuscleData.muscleType.LeftHand) == false)
		{
			noneExistPartsList.Add(MuscleData.groupType.LeftArm);
		}

		if (hasBodyParts)
		{
			if (IsAnyPartsExist(MuscleData.muscleType.RightThigh) == false || IsAnyPartsExist(MuscleData.muscleType.RightCalf) == false || IsAnyPartsExist(MuscleData.muscleType.RightFoot) == false)
			{
				noneExistPartsList.Add(MuscleData.groupType.RightLeg);
			}

			if (IsAnyPartsExist(MuscleData.muscleType.LeftThigh) == false || IsAnyPartsExist(MuscleData.muscleType.LeftCalf) == false || IsAnyPartsExist(MuscleData.muscleType.LeftFoot) == false)
			{
				noneExistPartsList.Add(MuscleData.groupType.LeftLeg);
			}
		}

		Debug.Log("TransmigrationCount:" + UserData.TransmigrationCount + ", NowStage:" + UserData.NowStage + ", NowRank:" + UserData.NowRank);

		// 周期超え（六周目以降）の敵決定
		if (UserData.TransmigrationCount >= 6)
		{
			// The branches are tried in order and the first match wins, so from the sixth
			// transmigration on the choice is always random.
			DefaultRandomDecideBattleEnemy(noneExistPartsList);
		}
		// 一周目
		else if (UserData.TransmigrationCount == 0 && UserData.NowStage == 0)
		{
			// On the very first run at stage 0 the slot is the first empty left-arm position and
			// the enemy muscle is fixed to LeftUpperArm.
			UserData.nowBattlingMusclePositionID = (int)GetSmallestMuscleTypeFromGroup(MuscleData.groupType.LeftArm);
			UserData.nowBattlingEnemyMuscleID = (int)MuscleData.muscleType.LeftUpperArm;
		}
		// 腕の付け根が取られてない場合は腕
		else if (IsAnyPartsExist(MuscleData.muscleType.LeftUpperArm) == false && UserData.TransmigrationCount > 1 && UserData.NowStage == 0)
		{
			UserData.nowBattlingMusclePositionID = (int)GetSmallestMuscleTypeFromGroup(MuscleData.groupType.LeftArm);

			// Rerolls while AbdominalMuscle is drawn and more than one candidate was available; if
			// it is the only candidate it is accepted, which ends the loop.
			do
			{
				musclePos = GetUnusedRandomMuscleType(muscleData[UserData.nowBattlingMusclePositionID].isHandsOrFeet);
			} while (musclePos == MuscleData.muscleType.AbdominalMuscle && unusedMuscleCandidateCount > 1);

			Debug.Log("" + musclePos);
			UserData.nowBattlingEnemyMuscleID = (int)musclePos;
		}
		// 腹筋が取られてない場合は腹筋
		else if (IsPartsUsed(MuscleData.muscleType.AbdominalMuscle, UserData.isSuntannedProgress) == false && UserData.NowStage == 1)
		{
			// 他に欠けている所がある時だけ、胴体以外に付ける
			if (noneExistPartsList.Count > 1)
			{
				// Body is dropped only when another group is also missing. Example: [Body,
				// RightArm] becomes [RightArm], so the slot is the first empty right-arm position.
				noneExistPartsList.Remove(MuscleData.groupType.Body);
			}
			int rand = UnityEngine.Random.Range(0, noneExistPartsList.Count);

			UserData.nowBattlingMusclePositionID = (int)GetSmallestMuscleTypeFromGroup(noneExistPartsList[rand]);
			UserData.nowBattlingEnemyMuscleID = (int)MuscleData.muscleType.AbdominalMuscle;
		}

		else
		{
			DefaultRandomDecideBattleEnemy(noneExistPartsList);
		}

		Debug.Log("MusclePositionID:" + (MuscleData.muscleType)UserData.nowBattlingMusclePositionID + ", EnemyMuscleID:" + (MuscleData.muscleType)UserData.nowBattlingEnemyMuscleID);

		// Both chosen IDs are saved so the pending battle survives a reload.
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowBattlingMusclePositionID(UserData.nowBattlingMusclePositionID);
		SingletonBehaviour<SaveDataManager>.Instance.SaveNowBattlingEnemyMuscleID(UserData.nowBattlingEnemyMuscleID);
	}

	/// <summary>
	/// Picks a random missing group, takes its first empty position, then draws an unused muscle
	/// from the hands/feet pool or the other pool to match that position; an empty list sets both
	/// IDs to 0.
	/// </summary>
	void DefaultRandomDecideBattleEnemy(List<MuscleData.groupType> groupTypeList)
	{
		if (groupTypeList.Count == 0)
		{
			UserData.nowBattlingMusclePositionID = 0;
			UserData.nowBattlingEnemyMuscleID = 0;
			return;
		}

		int rand = UnityEngine.Random.Range(0, groupTypeList.Count);
		UserData.nowBattlingMusclePositionID = (int)GetSmallestMuscleTypeFromGroup(groupTypeList[rand]);
		// If no candidate remains this yields None, which AddNewMuscleToPlayer treats as nothing
		// to add.
		UserData.nowBattlingEnemyMuscleID = (int)GetUnusedRandomMuscleType(muscleData[UserData.nowBattlingMusclePositionID].isHandsOrFeet);
	}

	/// <summary>
	/// 身体のパーツが存在するかどうか判定
	/// </summary>
	bool IsAnyPartsExist(MuscleData.muscleType srcMusclePartsType)
	{
		// Tests whether the slot at this position is filled in the active route, unlike
		// IsPartsUsed, which looks for a muscle type anywhere on the body.
		if (UserData.isSuntannedProgress)
		{
			if (muscleData[(int)srcMusclePartsType].blackPartsID != MuscleData.muscleType.None)
			{
				return true;
			}
		}
		else
		{
			if (muscleData[(int)srcMusclePartsType].partsID != MuscleData.muscleType.None)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scans every slot and returns true if this muscle type sits on any position, whatever
	/// position that is.
	/// </summary>
	public bool IsPartsUsed(MuscleData.muscleType srcMusclePartsType, bool checkForSuntan = false)
	{
		if (checkForSuntan)
		{
			foreach (MuscleData data in muscleData)
			{
				if (data.blackPartsID == srcMusclePartsType)
				{
					return true;
				}
			}
		}
		else
		{
			foreach (MuscleData data in muscleData)
			{
				if (data.partsID == srcMusclePartsType)
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool IsPartsUsed(int srcMusclePartsType, bool checkForSuntan = false)
	{
		return IsPartsUsed((MuscleData.muscleType)srcMusclePartsType, checkForSuntan);
	}

	/// <summary>
	/// Returns the first empty position of a group, going from root to tip (upper arm, forearm,
	/// hand). Example: LeftUpperArm filled and LeftForearm empty gives LeftForearm. Only the first
	/// two positions are tested, so a group with both filled returns its last position.
	/// </summary>
	MuscleData.muscleType GetSmallestMuscleTypeFromGroup(MuscleData.groupType srcGroupType)
	{
		switch (srcGroupType)
		{
			case MuscleData.groupType.Neck:
				return MuscleData.muscleType.Neck;

			// Gives GluteusMaximus whenever AbdominalMuscle is filled, without testing
			// GluteusMaximus.
			case MuscleData.groupType.Body:
				if (IsAnyPartsExist(MuscleData.muscleType.AbdominalMuscle))
				{
					return MuscleData.muscleType.GluteusMaximus;
				}
				else
				{
					return MuscleData.muscleType.AbdominalMuscle;	// 無条件で腹筋。
				}

			case MuscleData.groupType.RightArm:
				if (IsAnyPartsExist(MuscleData.muscleType.RightUpperArm))
				{
					if (IsAnyPartsExist(MuscleData.muscleType.RightForearm))
					{
						return MuscleData.muscleType.RightHand;
					}
					else
					{
						return MuscleData.muscleType.RightForearm;
					}
				}
				else
				{
					return MuscleData.muscleType.RightUpperArm;
				}

			case MuscleData.groupType.LeftArm:
				if (IsAnyPartsExist(MuscleData.muscleType.LeftUpperArm))
				{
					if (IsAnyPartsExist(MuscleData.muscleType.LeftForearm))
					{
						return MuscleData.muscleType.LeftHand;
					}
					else
					{
						return MuscleData.muscleType.LeftForearm;
					}
				}
				else
				{
					return MuscleData.muscleType.LeftUpperArm;
				}

			case MuscleData.groupType.RightLeg:
				if (IsAnyPartsExist(MuscleData.muscleType.RightThigh))
				{
					if (IsAnyPartsExist(MuscleData.muscleType.RightCalf))
					{
						return MuscleData.muscleType.RightFoot;
					}
					else
					{
						return MuscleData.muscleType.RightCalf;
					}
				}
				else
				{
					return MuscleData.muscleType.RightThigh;
				}

			case MuscleData.groupType.LeftLeg:
				if (IsAnyPartsExist(MuscleData.muscleType.LeftThigh))
				{
					if (IsAnyPartsExist(MuscleData.muscleType.LeftCalf))
					{
						return MuscleData.muscleType.LeftFoot;
					}
					else
					{
						return MuscleData.muscleType.LeftCalf;
					}
				}
				else
				{
					return MuscleData.muscleType.LeftThigh;
				}
		}
		// Reached for groups not listed, such as None.
		return MuscleData.muscleType.None;
	}

	/// <summary>
	/// Builds one of two pools of muscles not yet used in the active route: the four hands and
	/// feet, or eleven others (Neck, AbdominalMuscle, GluteusMaximus, upper arms, forearms, thighs,
	/// calves). Face and Chest are never candidates.
	/// </summary>
	MuscleData.muscleType GetUnusedRandomMuscleType(bool isHandsOrFeet)
	{
		List<MuscleData.muscleType> muscleList = new List<MuscleData.muscleType>();

		// 検索対象を取得
		if (isHandsOrFeet)
		{
			if (IsPartsUsed(MuscleData.muscleType.RightHand, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.RightHand);
			}
			if (IsPartsUsed(MuscleData.muscleType.LeftHand, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.LeftHand);
			}
			if (IsPartsUsed(MuscleData.muscleType.RightFoot, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.RightFoot);
			}
			if (IsPartsUsed(MuscleData.muscleType.LeftFoot, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.LeftFoot);
			}
		}
		else
		{
			if (IsPartsUsed(MuscleData.muscleType.Neck, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.Neck);
			}
			if (IsPartsUsed(MuscleData.muscleType.AbdominalMuscle, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.AbdominalMuscle);
			}
			if (IsPartsUsed(MuscleData.muscleType.GluteusMaximus, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.GluteusMaximus);
			}
			if (IsPartsUsed(MuscleData.muscleType.RightUpperArm, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.RightUpperArm);
			}
			if (IsPartsUsed(MuscleData.muscleType.RightForearm, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.RightForearm);
			}
			if (IsPartsUsed(MuscleData.muscleType.LeftUpperArm, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.LeftUpperArm);
			}
			if (IsPartsUsed(MuscleData.muscleType.LeftForearm, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.LeftForearm);
			}
			if (IsPartsUsed(MuscleData.muscleType.RightThigh, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.RightThigh);
			}
			if (IsPartsUsed(MuscleData.muscleType.RightCalf, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.RightCalf);
			}
			if (IsPartsUsed(MuscleData.muscleType.LeftThigh, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.LeftThigh);
			}
			if (IsPartsUsed(MuscleData.muscleType.LeftCalf, UserData.isSuntannedProgress) == false)
			{
				muscleList.Add(MuscleData.muscleType.LeftCalf);
			}
		}

		// 結果をランダムで取得（候補がなければNone）
		unusedMuscleCandidateCount = muscleList.Count;
		// The pool size is stored in unusedMuscleCandidateCount just before this, which the reroll
		// loop in DecideBattleEnemyType reads.
		if (muscleList.Count == 0)
		{
			return MuscleData.muscleType.None;
		}
		// The int Random.Range excludes its upper bound, so the index always falls within the
		// list.
		int rand = UnityEngine.Random.Range(0, muscleList.Count);
		return muscleList[rand];
	}


	/// <summary>
	/// 筋肉をプレイヤーに追加
	/// </summary>
	public void AddNewMuscleToPlayer()
	{
		// A None enemy means there is no muscle to add, and the pending IDs are left unchanged.
		if (UserData.nowBattlingEnemyMuscleID == (int)MuscleData.muscleType.None)
		{
			return;
		}

		// Whatever is already in the position's slot for the active route is overwritten.
		if (UserData.isSuntannedProgress)
		{
			muscleData[UserData.nowBattlingMusclePositionID].blackPartsID = (MuscleData.muscleType)UserData.nowBattlingEnemyMuscleID;
		}
		else
		{
			muscleData[UserData.nowBattlingMusclePositionID].partsID = (MuscleData.muscleType)UserData.nowBattlingEnemyMuscleID;
		}

		// Clears the pending battle choice in memory only; nothing is saved here.
		UserData.nowBattlingEnemyMuscleID = 0;
		UserData.nowBattlingMusclePositionID = 0;

	}

	/// <summary>
	/// Runs Init on demand if the array was never built, then copies partsID as ints in index
	/// order, the same layout Load reads back.
	/// </summary>
	public int[] GetPartsIDArray()
	{
		if (muscleData == null)
		{
			Init();
		}

		int[] iLoadData = new int[PARTS_NUM];

		for (int i = 0; i < PARTS_NUM; ++i)
		{
			iLoadData[i] = (int)muscleData[i].partsID;
		}

		return iLoadData;
	}

	/// <summary>
	/// Same as GetPartsIDArray but for the suntan IDs.
	/// </summary>
	public int[] GetBlackPartsIDArray()
	{
		if (muscleData == null)
		{
			Init();
		}

		int[] iLoadData = new int[PARTS_NUM];

		for (int i = 0; i < PARTS_NUM; ++i)
		{
			iLoadData[i] = (int)muscleData[i].blackPartsID;
		}

		return iLoadData;
	}
	#endregion
	#region CSV読み込み

	/// <summary>
	/// 一覧用データ読み込み
	/// </summary>
	public void LoadMuscleData()
	{
		loadedDataList = new List<MuscleData>();
		// The empty list created above is replaced at once; LoadData always returns a list, so
		// loadedDataList is non-null afterwards.
		loadedDataList = LoadData(DATA_FILE_PATH);
	}

	/// <summary>
	/// Each row holds the position int, two name columns, a story text and an explain text, with
	/// line breaks parsed in the texts. On any exception it logs the row number and contents and
	/// returns only the rows parsed before the failure.
	/// </summary>
	private List<MuscleData> LoadData(string filePath)
	{
		int lineNo = 0;
		string lineStr = string.Empty;

		var dataList = new List<MuscleData>();
		try
		{
			var csvList = Casual.CSVReader.ReadCsv(filePath);
			foreach (var csvData in csvList)
			{
				int count = 0;
				lineNo++;
				// The row is joined before parsing so the error log can show the row that failed.
				lineStr = string.Join(",", csvData.ToArray());

				var data = new MuscleData();
				data.positionID = (MuscleData.muscleType)int.Parse(csvData[count++]);
				// partsID is set equal to the position, and GetData matches on it.
				data.partsID = data.positionID;
				data.originalMuscleName = csvData[count++];
				data.originalSubMuscleName = csvData[count++];
				data.storyText = CommonUtil.ParseLinebreak(csvData[count++]);
				data.explainText = CommonUtil.ParseLinebreak(csvData[count++]);

				dataList.Add(data);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("loadData:line=[" + lineNo + "], lineStr=[" + lineStr + "], stackTrace=[" + e.StackTrace + "]");
		}

		return dataList;
	}

	/// <summary>
	/// CSVからロードしたデータを取得
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public MuscleData GetData(MuscleData.muscleType id)
	{
		// Negative ids are mapped to None before the search. The loop needs LoadMuscleData to have
		// run, and it returns the first matching catalog entry or null.
		if (id < 0)
		{
			id = MuscleData.muscleType.None;
		}

		MuscleData findData = null;

		foreach (var data in loadedDataList)
		{
			if (id == data.partsID)
			{
				findData = data;
				break;
			}
		}

		return findData;
	}

	/// <summary>
	/// CSVからロードしたデータを取得
	/// </summary>
	public MuscleData GetData(int id)
	{
		return GetData((MuscleData.muscleType)id);
	}
	#endregion

	/// <summary>
	/// 体の筋肉全消去(日焼けルート終了後用)
	/// </summary>
	void DeleteAllMusclePartsFromBody(bool isBlack)
	{
		// Only indices 1 to 17 are cleared, so slot 0 keeps its value.
		if (isBlack)
		{
			for (int i = 1; i <= 17; i++)
			{
				muscleData[i].blackPartsID = MuscleData.muscleType.None;
			}
		}
		else
		{
			for (int i = 1; i <= 17; i++)
			{
				muscleData[i].partsID = MuscleData.muscleType.None;
			}
		}
	}

	/// <summary>
	/// Clears the position's slot in the active route only and does not save.
	/// </summary>
	public void DeleteMuscleFromPlayer(MuscleData.muscleType srcPosition)
	{
		if (UserData.isSuntannedProgress)
		{
			muscleData[(int)srcPosition].blackPartsID = MuscleData.muscleType.None;
		}
		else
		{
			muscleData[(int)srcPosition].partsID = MuscleData.muscleType.None;
		}
	}

	/// <summary>
	/// Candidates are patterns 1 up to FACE_PATTERN_NUM minus 1 that are not yet added, so pattern
	/// 0 is never returned; once all are added, every pattern becomes a candidate again.
	/// </summary>
	public FaceData.FacePattern GetRandomFaceParts()
	{
		List<FaceData.FacePattern> faceList = new List<FaceData.FacePattern>();
		for (int i = 1; i < FaceData.FACE_PATTERN_NUM; ++i)
		{
			if (UserData.faceData.isAdded[i] == false)
			{
				faceList.Add((FaceData.FacePattern)i);
			}
		}

		if (faceList.Count == 0)
		{
			for (int i = 1; i < FaceData.FACE_PATTERN_NUM; ++i)
			{
				faceList.Add((FaceData.FacePattern)i);
			}
		}

		int rand = UnityEngine.Random.Range(0, faceList.Count);
		return faceList[rand];
	}

	/// <summary>
	/// Counts added face patterns, leaving out pattern 0.
	/// </summary>
	public int GetSpecialFaceAddedCount()
	{
		int count = 0;

		for (int i = 1; i < FaceData.FACE_PATTERN_NUM; ++i)
		{
			if (UserData.faceData.isAdded[i])
			{
				++count;
			}
		}

		return count;
	}

	/// <summary>
	/// Checks muscle types 1 to 17 in both routes, so a type placed in both the normal and the
	/// suntan body counts twice. Example: only Chest on the normal body gives 1.
	/// </summary>
	public int GetMuscleAddedCount()
	{
		int count = 0;

		for (int i = 1; i < PARTS_NUM; ++i)
		{
			if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, false))
			{
				++count;
			}

			if (SingletonBehaviour<MuscleDataManager>.Instance.IsPartsUsed((MuscleData.muscleType)i, true))
			{
				++count;
			}
		}

		return count;
	}
}
