/*
 * SetText, run from the editor context menu, splits text on any line ending and gives line i to
 * the i-th child Text in GetComponentsInChildren order. Extra Text objects get empty strings, and
 * extra lines are dropped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スタッフロールの編集用スクリプト
/// </summary>
public class StaffRollTextEdit : MonoBehaviour {


	[TextArea(10,50)]
	public string text;


	[ContextMenu("SetText")]
	public void SetText(){

		//スタッフロールのテキストを改行で取得して配列にする
		string[] splitText = text.Split (new string[]{ "\r\n", "\r", "\n" }, System.StringSplitOptions.None);

		//子のオブジェクトを取得して一つずつ文字をセットしていく
		int i = 0;
		Text[] texts = transform.GetComponentsInChildren<Text> ();
		foreach (Text t in texts) {
			string setText = string.Empty;
			if (i < splitText.Length) {
				setText = splitText [i];
			} 
			t.text = setText;
			i++;
		}
	}

}
