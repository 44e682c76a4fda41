/*
 * Pairs a rank id with its name and gives a readable ToString for logs.
 */
using UnityEngine;

/// <summary>
/// ランクデータ
/// </summary>
public class RankData
{
	public int rankID;
	public string rankName;

	public override string ToString()
	{
		string s = string.Empty;
		s += "rankID:" + rankID;
		s += ", rankName:" + rankName;
		return s;
	}
}
