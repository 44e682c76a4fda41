/*
 * Shows a frame-rate reading and the local time on this object's GUIText, using one static string
 * that Update rewrites every frame and that the static helpers append to. DrowFlg switches the
 * shared display flag and the GUIText and BG child of the object named DebugText.
 */
using System;
using UnityEngine;

public class DebugText : MonoBehaviour
{
	private static readonly float UPDATE_INTERVAL = 1;	//更新間隔(秒)
	private static bool	m_useFlg	= true;				//表示フラグ
	private static string m_string;						//表示文字列
	private float m_fAccumulated;						//経過時間計測用
	private float m_fTimeUntilNaxtInterval;				//埋め合わせ計測用
	private int	 m_nCntFram;							//フレーム数


	// Use this for initialization
	void Start ()
	{
		//初期化
		m_string = string.Empty;
		m_nCntFram = 0;
		m_fAccumulated = 0;
		m_fTimeUntilNaxtInterval = UPDATE_INTERVAL;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_useFlg) {
			// Text appended through SetString since the last frame is displayed here and then
			// discarded when the string is rebuilt below.
			GetComponent<GUIText>().text = m_string;

			//次のインターバルまでの時間を更新
			m_fTimeUntilNaxtInterval -= UnityEngine.Time.deltaTime;

			//経過時間を計測
			m_fAccumulated += UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
			//フレーム数を計測
			m_nCntFram ++;

			//1秒間のフレーム数を算出
			float fFps = m_fAccumulated / m_nCntFram;

			//決められた経過時間をプラスしていきます
			if( m_fTimeUntilNaxtInterval <= 0 ) {
				//デフォルト値にもどす
				m_fTimeUntilNaxtInterval = UPDATE_INTERVAL;
				// The average is taken before this reset, so each frame shows the mean of
				// timeScale / deltaTime over the current one-second window; a steady 0.02 s frame
				// at scale 1 gives 50.00 FPS.
				m_fAccumulated = 0;
				m_nCntFram = 0;
			}

			m_string = string.Format( "{0:F2} FPS ", fFps );
			DateTimeOffset tmNow = DateTimeOffset.UtcNow;
			SetStringNewLine(tmNow.ToLocalTime().ToString());
		}
	}

	//表示文字列を設定
	public static void SetString(string text){
		if (m_useFlg) {
			m_string += text;
		}
	}

	//表示文字列を設定
	public static void SetStringNewLine(string text){
		if (m_useFlg) {
			SetString(text + System.Environment.NewLine);
		}
	}

	public static void DrowFlg(bool flg){
		m_useFlg = flg;
		GameObject parentObj = GameObject.Find ("DebugText");
		if (parentObj != null) {
			parentObj.GetComponent<GUIText> ().enabled = flg;
			GameObject bgObj = parentObj.transform.FindChild ("BG").gameObject;
			bgObj.SetActive (flg);
		}
	}
}
