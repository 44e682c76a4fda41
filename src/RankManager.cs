/*
 * Loads rank rows from a CSV resource into a static list and looks them up by id, and moves the
 * player's progress forward through static UserData fields. GetData loads the list on first use,
 * so nothing has to be loaded beforehand. RankUp and DataUpdateForGetNewBuddha each award one
 * statue from the current stage's block of three ids, wood first and gold once wood is owned, then
 * raise NowRank and NowStage by one. Only DataUpdateForGetNewBuddha saves the user data
 * afterwards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Casual;

public class RankManager : SingletonBehaviour<RankManager>
{
	/**
	*  @fn     void Awake()
	*  @brief  オブジェクト生成時に呼ばれるコールバック関数
	*/
	private void Awake()
	{
	}

	/**
	*  @fn     void Start()
	*  @brief  初回Update直前に呼ばれるコールバック関数
	*/
	void Start()
	{

	}


	/**
	*  @fn     void Update()
	*  @brief  フレーム更新時に呼ばれるコールバック関数
	*/
	void Update()
	{

	}

	public const string DATA_FILE_PATH = "Csv/RankData";
	public const int RANK_MAX = 6;
	public const int RANK_MAX_INCLUDE_ROUND_TIME = 27;

	/// <summary>
	/// Static, so it is shared by every instance and persists until LoadRankData replaces it;
	/// GetData tests it for null to decide whether to load.
	/// </summary>
	private static List<RankData> dataList;
	[SerializeField]
	public Sprite[] bonzeSprites;

	//	 データを取得する。
	public void	LoadRankData()
	{
		dataList = new List<RankData>();

		// Reading again discards any rows loaded before.
		dataList = LoadData(DATA_FILE_PATH);
	}

	//	 データを取得する。
	public RankData  GetData(int id)
	{
		if(null == dataList)
		{
			LoadRankData();
		}

		// The id is clamped rather than rejected: -5 becomes 0, while 30 logs an error and becomes
		// RANK_MAX_INCLUDE_ROUND_TIME (27).
		if(0>id)
		{
			id = 0;
		}

		if(RANK_MAX_INCLUDE_ROUND_TIME < id)
		{
			Debug.LogError("RANK_MAX_INCLUDE_ROUND_TIME id:" + id);
			id = RANK_MAX_INCLUDE_ROUND_TIME;
		}

		RankData ret = null;

		// Linear scan that takes the first row with a matching rankID; the result stays null when
		// no row matches, including when loading failed.
		foreach( RankData data in dataList )
		{
			if( id == data.rankID )
			{
				ret = data;
				break;
			}
		}
		return	ret;
	}

	private List<RankData> LoadData(string filePath)
	{
		List<RankData>	rdata = new List<RankData>();

		int lineNum = 0;
		string lineStr = string.Empty;

		try
		{
			// Each inner list is one CSV row; any parse or index error stops reading, and rows
			// added before it are still returned.
			List<List<string>> csv = Casual.CSVReader.ReadCsv( filePath );
			foreach( var row in csv )
			{
				int column = 0;
				lineNum++;

				lineStr = string.Join(",", row.ToArray());

				RankData		 data   = new RankData();


				// Column 0 is the integer id and column 1 the name; extra columns are ignored.
				data.rankID												= int.Parse(row[column++]);			//	id
				data.rankName											= CommonUtil.ParseLinebreak(row[column++]);			//	RankName

				rdata.Add(data);
			}
		}
		catch( Exception e )
		{
			Debug.LogError("loadData:line=[" + lineNum + "], lineStr=[" + lineStr + "], stackTrace=[" + e.StackTrace + "]");
		}

		return	rdata;
	}





	/**
 * @fn		static void RankUp()
 * @brief	階級上げ処理する
 */
	public static void RankUp()
	{
		int id = 0;
		// Random.Range on ints excludes the upper bound, so NowStage 2 gives 6 to 8; at NowStage 7
		// the range 21 to 23 is clamped to 20.
		id = UnityEngine.Random.Range(UserData.NowStage * 3, UserData.NowStage * 3 + 3);
		id = Mathf.Clamp(id, 0, 20);
		Debug.Log("get:" + id);

		// A statue already owned in wood is upgraded to gold.
		if(UserData.WoodBuddhaQuantity[id] > 0)
		{
			UserData.GoldBuddhaQuantity[id]++;
		}
		else
		{
			UserData.WoodBuddhaQuantity[id]++;
		}
		UserData.NowVirtueQuantityOnField = -1;

		// Uses the rank from before the increment below.
		UserData.NowStoryMinorID = UserData.NowRank;

		UserData.NowRank++;
		UserData.NowStage++;
	}

	public static void	DataUpdateForGetNewBuddha()
	{
		int id = 0;

		// This ending fixes the award to statue 19 in material 0 and skips the random pick.
		if((int)MuscleDataManager.ENDING_ID.NORMALEND2 == UserData.nowEndingID)
		{
			UserData.lastGetStatueID = 19;
			UserData.lastGetStatueMaterialID = 0;
		}
		else
		{

			//初回はガジュマルが登場するように
			List<int> noGetList = new List<int>();
			//まだ取得していない仏像ID抽出
			for(int lp = 0; lp < 3; lp++)
			{
				// Candidates are the current stage's three ids not yet held in gold; on the very
				// first run (no transmigration, rank 0) the first slot is skipped, so NowStage 0
				// yields ids 1 and 2.
				if(0 == UserData.GoldBuddhaQuantity[UserData.NowStage * 3 + lp])
				{
					if(0 == UserData.TransmigrationCount)
					{
						if(0 == UserData.NowRank)
						{
							if(0 == lp)
							{
								Debug.Log("初回id:0は除外");
								continue;
							}
						}
					}
					Debug.Log("NowStage:" + UserData.NowStage + ", i:" + lp);
					noGetList.Add((UserData.NowStage * 3) + lp);
					Debug.Log("add id:" + ((UserData.NowStage * 3) + lp));
				}
			}

			if(0 < noGetList.Count)
			{

				int result;
				result = UnityEngine.Random.Range(0, noGetList.Count);

				id = noGetList[result];

				//鯵ヶ沢出現時、消滅しているなら必ず鯵ヶ沢を出現させる
				bool chkBonz = false;
				foreach(var val in noGetList)
				{
					if(val == 13/*鯵ヶ沢ID*/)
					{
						chkBonz = true;
					}
				}
				// If 13 is a candidate and wood counts 3, 4 and 8 are all zero, 13 replaces the
				// random pick.
				if(chkBonz 
					&& 0 == UserData.WoodBuddhaQuantity[3/*イケメンID*/] 
					&& 0 == UserData.WoodBuddhaQuantity[4/*魚見坊主ID*/] 
					&& 0 == UserData.WoodBuddhaQuantity[8/*まりもIDID*/])
				{
					//消滅しているなら必ず鯵ヶ沢を出現させる
					id = 13;
				}

			}
			else 
			{
				// With every id of the stage already in gold, any of the three is picked, clamped
				// to 20 as in RankUp.
				id = UnityEngine.Random.Range(UserData.NowStage * 3, UserData.NowStage * 3 + 3);
				id = Mathf.Clamp(id, 0, 20);
			}

			UserData.lastGetStatueID = id;
		}
		//石仏とガジュマルは特別措置
		if(19 == UserData.lastGetStatueID || 18 == UserData.lastGetStatueID)
		{
			// Ids 18 and 19 always add wood and leave lastGetStatueMaterialID unchanged.
			UserData.WoodBuddhaQuantity[UserData.lastGetStatueID]++;
		}
		else if(UserData.WoodBuddhaQuantity[UserData.lastGetStatueID] > 0)
		{
			UserData.GoldBuddhaQuantity[UserData.lastGetStatueID]++;
			UserData.lastGetStatueMaterialID = 1;
		}
		else
		{
			UserData.WoodBuddhaQuantity[UserData.lastGetStatueID]++;
			UserData.lastGetStatueMaterialID = 0;
		}

		UserData.NowRank++;
		UserData.NowStage++;

		// Unlike RankUp, the story id is the awarded statue id.
		UserData.NowStoryMinorID = UserData.lastGetStatueID;

		//修行オプション訓練フェイズにする
		UserData.IsTrainingFase = true;

		UserData.SaveAllUserData();
	}
}
