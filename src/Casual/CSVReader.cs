/*
 * Parses a CSV text resource into rows of string fields and supports quoted fields that contain
 * doubled quotes. Each newline ends a row; the loaders call ReadCsv and index the columns by
 * position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Casual{
	public class CSVReader{

		public static List<List<string>> ReadCsv(string pathStr)
		{
			List < List<string>> results = new List<List<string>>();
			List<string> record = new List<string>();

			// ファイルの読込み
			UnityEngine.Object obj = Resources.Load(pathStr, typeof(TextAsset) );
			TextAsset txt;
			try {
				// Instantiate throws when the resource is missing; that case is logged and yields
				// no rows.
				txt = (TextAsset)UnityEngine.Object.Instantiate (obj);
			} catch (Exception ex) {
				Debug.LogException (ex);
				return results;
			}

			var str = txt.text;

			// Trimming line breaks at both ends prevents an empty last row.
			str = str.Trim(new char[] { '\r', '\n' });

			int length = str.Length;
			int i = 0;
			int start = 0;

			while (true)
			{
				var s = string.Empty;

				// スペースかタブを飛ばす
				while (i < length && (str[i] == ' ' || str[i] == '\t')) { ++i; }

				if (i < length && str[i] == '"')
				{
					// フィールドの最初の文字が"のとき（"で始まる）
					start = i;

					// 閉じる"を探す
					while (true)
					{
						i = str.IndexOf('"', i + 1);
						// An unclosed quote throws out of ReadCsv to the caller.
						if (i < 0) throw new UnityException("\"が不正");
						if (i + 1 == length || str[i + 1] != '"') { break; }
						++i;
					}
					s = str.Substring(start, i - start + 1);
					// Strips the outer quotes and turns each doubled quote into one, so "b""c"
					// gives b"c.
					s = s.Substring(1, s.Length - 2).Replace("\"\"", "\"");
					++i;

					// 次の,か\nも飛ばす
					while (i < length && (str[i] != ',' && str[i] != '\n')) { ++i; }
				}
				else
				{
					// フィールドが最初の文字が"ではないとき
					start = i;

					while (i < length && (str[i] != ',' && str[i] != '\n')) { ++i; }
					s = str.Substring(start, i - start);
					// An empty char array makes TrimEnd trim whitespace, which removes a trailing
					// \r before \n.
					s = s.TrimEnd(new char[] { });
				}
				record.Add(s);

				if (i >= length || str[i] == '\n')
				{
					results.Add(record);
					record = new List<string>(record.Count);
					if (i >= length)
					{
						break;
					}
				}

				++i;
			}

			return results;
		}
	}
}
