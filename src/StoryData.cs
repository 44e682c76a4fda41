/*
 * Holds one page of the story script: its major, minor and page ids, the text, the speaker images
 * and emotions on both sides, the background, a special effect name, and the text colour and BGM
 * names. IsMatchSpecialType tests the special effect against a SpecialType value, and ToString
 * lists every field for logs.
 */
using UnityEngine;

public class StoryData{
	private enum backgroundSpriteType 
	{
		Park,    	
		BackgroundBlue,    
		BackgroundRed    
	}
	private enum talkerSpriteType
	{
		Bouzu,    	
		Butuzou,
		Girl
	}
	//大分類
	public enum STORY_MAJOR_ID
	{
		/// <summary>
		/// Major ids start at 1, so 0 matches no category.
		/// </summary>
		OPENING = 1,
		TUTORIAL = 2 ,
		STORY = 3 ,
		BUDDHA_STORY = 4 ,
		ENDING = 5,
		OTHER = 6
	}

	/// <summary>
	/// Effects are matched by member name, so renaming a member breaks any script text that uses
	/// the old name.
	/// </summary>
	public enum SpecialType
	{
		Flash,            //!< 画面揺れ
		Share,            //!< シェアボタン
		Review,         //!< レビュー依頼
		WhiteOut,            //!< 白抜け
		WhiteIn,            //!< ホワイトイン
		StaffRoll,
		useEscapeLeft,		//!< アニマル使用（煩悩）左
		useEscapeRight,		//!< アニマル使用（煩悩）右
		useEscapeBoth,		//!< アニマル使用（煩悩）左右
		useTackleLeft,		//!< アニマル使用（守護）左
		useTackleRight,		//!< アニマル使用（守護）右
		useEnterLeft,		//!< アニマル使用（迷い）左
		useEnterRight,		//!< アニマル使用（迷い）右
		useEnterBoth,		//!< アニマル使用（迷い）左右
		PurpleOut,			//!< 紫色暗転
		Encount,			//!< 胸キュン演出
		Tutorial1,			//!< チュートリアル（アニマルボールで操作してみましょう）
		Tutorial2,			//!< チュートリアル（「煩悩」を斬れば、溜まった経験値がコインに交換されます）
		Tutorial3,			//!< チュートリアル（「迷悟」が経験値を消せば、時間も戻ります）
		BoseStore,			//!< 坊主の生活
	}


	public int majorID;
	public int minorID;
	public int pageID;
	public string text;
	public bool isRightTalking;
	public string leftHeadImage;
	public string leftBodyImage;
	public string leftEmotion;
	public string rightHeadImage;
	public string rightBodyImage;
	public string rightEmotion;
	public string backgroundImage;
	/// <summary>
	/// Stored as text; it matches a SpecialType only when it equals the member name exactly.
	/// </summary>
	public string specialType;
	public bool isShout;
	public string textColor;
	public string bgmName;

	public bool IsMatchSpecialType(SpecialType type){
		// The comparison with the member name is case-sensitive, so "Review" matches
		// SpecialType.Review but "review" does not.
		return this.specialType == type.ToString ();
	}
		

	public override string ToString()
	{
		string s = string.Empty;
		s += "majorID:" + majorID;
		s += ", minorID:" + minorID;
		s += ", pageID:" + pageID;
		s += ", text:" + text;
		s += ", isLeftTalking:" + isRightTalking;
		s += ", leftHeadImage:" + leftHeadImage;
		s += ", leftBodyImage:" + leftBodyImage;
		s += ", leftEmotion:" + leftEmotion;
		s += ", rightHeadImage:" + rightHeadImage;
		s += ", rightBodyImage:" + rightBodyImage;
		s += ", rightEmotion:" + rightEmotion;
		s += ", backgroundImage:" + backgroundImage;
		s += ", specialType:" + specialType;
		s += ", isShout:" + isShout;
		s += ", textColor:" + textColor;
		s += ", bgmName:" + bgmName;
		return s;
	}
}
