using UnityEngine;

/// <summary>
/// 筋肉顔データを格納するクラス
/// </summary>
public class FaceData : MonoBehaviour
{
	// ###### 顔の柄数を記載 ##########
	public const int FACE_PATTERN_NUM = 8;
	#region 顔の種類
	// 喜
	// 怒
	// 無
	// 鬼気迫る表情
	// 不安げな表情
	// 優しげな表情
	// 汗かいてる時
	// 疲れた時
	#endregion
	// 顔の柄ID
	public enum FacePattern
	{
		TypeA  ,
		TypeB  ,
		TypeC  ,
		TypeD  ,
		TypeE  ,
		TypeF  ,
		TypeG  ,
		TypeH
 	}
	// それぞれごとのパーツが肌色用と黒肌用作る
	public class FaceColor
	{
		public int id;
		public Sprite sprite;
	}

	public FaceColor[] whiteFaceColor;  // 肌色顔
	public FaceColor[] blackFaceColor;  // 黒肌色顔
	public bool[] isAdded;              // true:すでに受け取っている

	void Awake()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
	}

	//--------------------
	// 新たに取れた顔の登録
	//--------------------
	public void DockingNewFace(FacePattern pattern)
	{
		// 新たにデータを更新取得ができるようにするためにTrueへ
		isAdded[(int)pattern] = true;

	}
}
