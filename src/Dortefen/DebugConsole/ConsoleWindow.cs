/*
 * Debug log console. EnableLogTracking starts keeping the log messages (the newest LOG_MAX of them);
 * Show and Hide switch the on-screen window that lists them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dortefen.DebugConsole
{
	/// <summary>
	/// デバッグ用ログコンソール
	/// </summary>
	public class ConsoleWindow : MonoBehaviour
	{
		/// <summary>保持するログの最大数</summary>
		private const int LOG_MAX = 100;

		private List<string> logs = new List<string>();
		private bool isTracking = false;
		private bool isVisible = false;
		private GUIStyle style;

		/// <summary>
		/// ログの記録を開始する
		/// </summary>
		public void EnableLogTracking()
		{
			isTracking = true;
			Application.logMessageReceived += HandleLog;
		}

		/// <summary>
		/// コンソールを表示する
		/// </summary>
		public void Show()
		{
			isVisible = true;
		}

		/// <summary>
		/// コンソールを隠す
		/// </summary>
		public void Hide()
		{
			isVisible = false;
		}

		private void HandleLog(string condition, string stackTrace, LogType type)
		{
			if (!isTracking)
			{
				return;
			}
			logs.Add(condition);
			if (logs.Count > LOG_MAX)
			{
				logs.RemoveAt(0);
			}
		}

		void OnGUI()
		{
			if (!isVisible)
			{
				return;
			}
			if (style == null)
			{
				style = new GUIStyle();
				style.fontSize = 20;
				style.wordWrap = true;
				style.alignment = TextAnchor.LowerLeft;
				style.normal.textColor = Color.white;
			}
			Rect rect = new Rect(0, 0, Screen.width, Screen.height);
			GUI.Box(rect, string.Empty);
			GUI.Label(rect, string.Join("\n", logs.ToArray()), style);
		}
	}
}
