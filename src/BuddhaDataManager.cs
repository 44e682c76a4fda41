/*
 * Loads statue records from a CSV resource, looks them up by id, and finds detail and name sprites
 * by image name. dataList is static, so every instance shares the last loaded list, and
 * LoadBuddhaData must run before GetData.
 */
using Casual;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuddhaDataManager : SingletonBehaviour<BuddhaDataManager> 
{
	public const string DATA_FILE_PATH = "Csv/BuddhaData";	//! CSVファイルパス

	static List<BuddhaData> dataList;

	[SerializeField]
	private Sprite[] detailStatueSprites;			//! 各仏のサムネの詳細の画像

	[SerializeField]
	private Sprite[] budddhaNameSprites;			//! 仏様の名前の画像


	/// <summary>
	/// 初期化
	/// </summary>
	public void LoadBuddhaData()
	{
		dataList = new List<BuddhaData>();
		dataList = LoadData(DATA_FILE_PATH);
	}

	/// <summary>
	/// IDからデータ取得
	/// </summary>
	public BuddhaData GetData(int id)
	{
		// ID0でエラー出る件対策
		if (id < 0)
		{
			// Negative ids fall back to id 0, and an id with no matching row returns null.
			id = 0;
		}
		BuddhaData data = null;
		foreach (BuddhaData d in dataList)
		{
			if (id == d.id)
			{
				data = d;
				break;
			}
		}
		return data;
	}

	//! CSVデータを読みこみクラスに保存して返す
	private List<BuddhaData> LoadData(string filePath)
	{
		List<BuddhaData> data = new List<BuddhaData>();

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
				BuddhaData param  = new BuddhaData();
				// Columns are read in a fixed order: id, image name, name, spelling, benefit and
				// explanation. A missing column throws.
				param.id = int.Parse(parsedCsv[i++]);
				param.imageName = CommonUtil.ParseLinebreak(parsedCsv[i++]);
				param.name = CommonUtil.ParseLinebreak(parsedCsv[i++]);
				param.spelling = CommonUtil.ParseLinebreak(parsedCsv[i++]);
				param.benefit = CommonUtil.ParseLinebreak(parsedCsv[i++]);
				param.explain = CommonUtil.ParseLinebreak(parsedCsv[i++]);

				data.Add(param);
			}
		}
		catch (Exception e) 
		{
			// On any parse failure the rows read so far are kept and returned, and the log names
			// the failing row number.
			Debug.LogError("loadData:line=[" + line + "], lineStr=[" + lineStr + "], stackTrace=[" + e.StackTrace + "]");
		}
		return data;
	}

	/// <summary>
	/// 画像名から仏様の画像を取得
	/// </summary>
	public Sprite GetDetailStatueSpriteFromImageName(string srcString){
		foreach (Sprite e in detailStatueSprites) {
			if (srcString == e.name) {
				return e;
			}
		}
		return null;
	}

	/// <summary>
	/// 画像名から仏様の名前の画像を取得
	/// </summary>
	public Sprite GetBuddhaNameSpriteFromImageName(string srcString){
		//不動明王の「動」だけ違う
		if (srcString == "GetNewBuddha_name20") {
			foreach (Sprite e in budddhaNameSprites) {
				if (e != null && "GetNewBuddha_name08" == e.name) {
					return e;
				}
			}
		}
		foreach (Sprite e in budddhaNameSprites) {
			// Null sprite slots are skipped.
			if (e != null && srcString == e.name) {
				return e;
			}
		}
		return null;
	}

}
