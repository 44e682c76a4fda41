/*
 * Animates a stamp landing on one of the preset slots. PushStamp moves this object to the chosen
 * slot at 4x scale, shrinks it to 1x, then grows it to 2x while fading the image out. When the
 * shrink finishes, SmallerEnd switches that stamp on in StatusPopup and plays a sound.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

public class StampController : SingletonBehaviour<StampController>{

	const float START_SCALE = 4.0f;
	const float FINAL_SCALE = 2.0f;

	[SerializeField]
	private Image stampImage;

	[SerializeField]
	private Transform[] stampTransforms;

	void Awake () {

	}

	//	 Use this for initialization
	void Start () {

	}

	//	 Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// stampID indexes stampTransforms and, through SmallerEnd, StatusPopup's stamp objects, so
	/// both need that index.
	/// </summary>
	public void PushStamp(int stampID) {

		GameObject stampObj = gameObject;

		//明るさリセット
		stampImage.color = new Color(1, 1, 1, 1);

		//強さにあわせて初期位置に配置する
		stampObj.transform.localPosition = new Vector3(stampTransforms[stampID].localPosition.x, stampTransforms[stampID].localPosition.y);

		// Timeline: shrink from 4x to 1x over 0-0.5 s, then grow from 1x to 2x while alpha falls
		// from 1 to 0 over 0.5-1 s.
		stampObj.transform.localScale = new Vector3(START_SCALE, START_SCALE);

		//モコっとしてから小さく
		iTween.ScaleTo(stampObj, iTween.Hash("scale", new Vector3(FINAL_SCALE / 2, FINAL_SCALE / 2), "easeType", iTween.EaseType.easeInOutQuad, "time", 0.5f, "loopType", iTween.LoopType.none, "islocal", true, "onComplete", "SmallerEnd", "oncompleteparams", stampID));
	
		//でかく
		iTween.ScaleTo(stampObj, iTween.Hash("scale", new Vector3(FINAL_SCALE, FINAL_SCALE), "easeType", iTween.EaseType.easeInOutQuad, "delay", 0.5f, "time", 0.5f, "loopType", iTween.LoopType.none, "islocal", true));
	

		//直後は黒い
		iTween.ValueTo(stampObj, iTween.Hash("from", 1f, "to", 0f, "delay", 0.5f, "time", 0.5f, "onUpdate", "UpdateStampAlpha", "onComplete", "EndStamp"));
	}

	/// <summary>
	/// onUpdate target for the fade; colour stays white, only alpha changes.
	/// </summary>
	private void UpdateStampAlpha(float value) {
		stampImage.color = new Color(1, 1, 1, value);
	}

	/// <summary>
	/// Receives stampID through oncompleteparams.
	/// </summary>
	private void SmallerEnd(int stampID) {
		StatusPopup.Instance.SetStampActive(stampID, true);
		
		SoundPlayManager.Instance.PlaySeTokuCatchJika();
	
	}

	private void EndStamp() {
	}
}
