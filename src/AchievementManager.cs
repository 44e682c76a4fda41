/*
 * Keeps the achievement list (Resources Achievement/AchievementData: no, title, kind, value) and the
 * numbers of the achievements already released, saved as one comma-separated string through
 * SaveDataManager. An achievement is newly released when it is not released yet and its UserData
 * value has reached its value (kind TotalVirtue: TotalVirtueQuantity, Rank: NowRank,
 * Transmigration: TransmigrationCount); while DebugManager.achieveReleaseMode is on, every one is.
 * Add records one as released and reports it to the platform while the player is signed in.
 */
using Casual;
using Casual.GameCenter;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementManager
{
	public const string DATA_FILE_PATH = "Achievement/AchievementData";	//! CSVファイルパス

	/// アチーブメント
	public class AchievementData
	{
		public int no;			// 番号(プラットフォームのID)
		public string title;	// タイトル
		public string kind;		// 条件の種類
		public int value;		// 条件の値
	}

	private static AchievementManager instance;

	private List<AchievementData> achievementList;
	private List<int> releasedList = new List<int>();

	public static AchievementManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AchievementManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// アチーブメント一覧と解放済みの番号を読み込む
	/// </summary>
	public void LoadAchievementsData()
	{
		achievementList = LoadData(DATA_FILE_PATH);

		releasedList = new List<int>();
		string released = SingletonBehaviour<SaveDataManager>.Instance.LoadReleaseAchievement();
		if (!string.IsNullOrEmpty(released))
		{
			foreach (string no in released.Split(','))
			{
				releasedList.Add(int.Parse(no));
			}
		}
	}

	/// <summary>
	/// 新しく解放されたアチーブメント(AchievementData)の一覧
	/// </summary>
	public ArrayList GetNewReleaseAchievementList()
	{
		if (achievementList == null)
		{
			LoadAchievementsData();
		}

		bool isReleaseAll = SingletonBehaviour<DebugManager>.Instance.achieveReleaseMode;
		ArrayList list = new ArrayList();
		foreach (AchievementData data in achievementList)
		{
			if (!releasedList.Contains(data.no) && (isReleaseAll || IsCleared(data)))
			{
				list.Add(data);
			}
		}
		return list;
	}

	/// <summary>
	/// アチーブメントを解放済みにしてプラットフォームへ送る
	/// </summary>
	public void Add(object achievement)
	{
		AchievementData data = (AchievementData)achievement;
		if (!releasedList.Contains(data.no))
		{
			releasedList.Add(data.no);
			SingletonBehaviour<SaveDataManager>.Instance.SaveReleaseAchievement(string.Join(",", releasedList.ConvertAll(no => no.ToString()).ToArray()));
		}

		if (!GameCenterServiceManager.Instance.IsAuthenticated) return;

		Social.ReportProgress(data.no.ToString(), 100.0, success =>
		{
			Debug.Log("ReportProgress:no=[" + data.no + "], success=[" + success + "]");
		});
	}

	/// <summary>
	/// 解放済みの記録を消す
	/// </summary>
	public void ResetAchievements()
	{
		releasedList.Clear();
		SingletonBehaviour<SaveDataManager>.Instance.DeleteReleaseAchievement();
	}

	private bool IsCleared(AchievementData data)
	{
		switch (data.kind)
		{
			case "TotalVirtue":
				return UserData.TotalVirtueQuantity >= data.value;
			case "Rank":
				return UserData.NowRank >= data.value;
			case "Transmigration":
				return UserData.TransmigrationCount >= data.value;
		}
		return false;
	}

	//! CSVデータを読みこみクラスに保存して返す
	private List<AchievementData> LoadData(string filePath)
	{
		List<AchievementData> data = new List<AchievementData>();

		int line = 0;
		string lineStr = string.Empty;
		try
		{
			List<List<string>> parsedCsvs = CSVReader.ReadCsv(filePath);
			foreach (List<string> parsedCsv in parsedCsvs)
			{
				int i = 0;
				++line;
				lineStr = String.Join(",", parsedCsv.ToArray());
				AchievementData param = new AchievementData();
				param.no = int.Parse(parsedCsv[i++]);
				param.title = parsedCsv[i++];
				param.kind = parsedCsv[i++];
				param.value = int.Parse(parsedCsv[i++]);

				data.Add(param);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("loadData:line=[" + line + "], lineStr=[" + lineStr + "], stackTrace=[" + e.StackTrace + "]");
		}
		return data;
	}
}
