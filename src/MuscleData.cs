/*
 * Data record for one muscle piece: region and part enums, part IDs for the normal and black
 * variants, and display texts. GetPartsID and GetBlackPartsID return the enum values as ints for
 * indexing. CommonUtil loops part indexes from 1 to skip None, and reads originalMuscleName for
 * battle text.
 */
using UnityEngine;

/// <summary>
/// 筋肉データ
/// </summary>
public class MuscleData  {

	// 筋肉の種類
	public enum groupType
	{
		None = 0,
		Neck,
		Chest,
		Body,
		RightArm,
		LeftArm,
		RightLeg,
		LeftLeg
	}

	// パーツの種類 // 足に加えて足先がIDを合わせる必要がある
	public enum muscleType
	{
		/// <summary>
		/// The numbers in the comments follow from None = 0 and declaration order; inserting a
		/// member shifts every later value.
		/// </summary>
		None = 0,
		Neck,
		Face,
		Chest,
		AbdominalMuscle,    // = 4
		GluteusMaximus,     // = 5
		RightUpperArm,      // = 6
		RightForearm,       // = 7
		RightHand,          // = 8
		LeftUpperArm,       // = 9
		LeftForearm,        // = 10
		LeftHand,           // = 11
		RightThigh,         // = 12
		RightCalf,          // = 13
		RightFoot,          // = 14
		LeftThigh,          // = 15
		LeftCalf,           // = 16
		LeftFoot            // = 17
	}

	public groupType  groupID;	// 筋肉の種類
	public muscleType	 positionID;   // 位置パーツの種類
	public bool		 isHandsOrFeet; // 身体による情報取得状況の確認（True：手足）
	public muscleType partsID;    // 身体パーツの一つのみを取得するためや服や顔を分ける用途で使う
	public muscleType blackPartsID;// 黒い部分のID用
	public string originalMuscleName;	// 筋肉の名前
	public string originalSubMuscleName;// 筋肉の補足名（臓器名を必要な時に表示する時に使用する）
	public string storyText;          // ストーリーテキスト
	public string explainText;       // 筋肉の詳細
    public int GetPartsID()
    {
        return (int)partsID;
    }
    public int GetBlackPartsID()
    {
        return (int)blackPartsID;
    }
}
