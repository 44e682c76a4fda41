/*
 * Loads the sample CSV resource into a list through Init and returns the row for a given level.
 * Each row is read as name, level and a float, in that column order.
 */
using Casual;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SampleCsvDataReader : SingletonBehaviour<SampleCsvDataReader>
{
	public const string DATA_FILE_PATH = "Csv/sample_csv_data";				//require

	private List<SampleCsvData> dataList = new List<SampleCsvData>();

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(){
		dataList = LoadData();
	}

	/// <summary>
	/// レベルからデータ取得
	/// </summary>
	public SampleCsvData GetData(int level){
		// The first row with the level wins; an unknown level returns null.
		SampleCsvData data = null;
		foreach (SampleCsvData d in dataList){
			if (level == d.level){
				data = d;
				break;
			}
		}
		return data;
	}

	///CSVデータを読みこみクラスに保存して返す
	List<SampleCsvData> LoadData()
	{
		List<SampleCsvData> data = new List<SampleCsvData>();

		int line = 0;
		string lineStr = string.Empty;
		try {
			List < List<string>> parsedCsvs = CSVReader.ReadCsv(DATA_FILE_PATH);
			foreach (List<string> parsedCsv in parsedCsvs)
			{
				int i = 0;
				++line;
				lineStr = String.Join(",",parsedCsv.ToArray());
				SampleCsvData param  = new SampleCsvData();
				param.name = parsedCsv[i++];
				param.level = int.Parse(parsedCsv[i++]);
				// The CSV writes a dot as the decimal separator, whatever the device locale.
				param.fast = float.Parse(parsedCsv[i++], System.Globalization.CultureInfo.InvariantCulture);

				data.Add(param);
			}
		}
		catch (Exception e) 
		{
			// A failing row stops loading; earlier rows are kept, and the log gives the row
			// number.
			Debug.LogError("loadData:line=[" + line + "], lineStr=[" + lineStr + "], stackTrace=[" + e.StackTrace + "]");
		}
		return data;

	}


}
