/*
 * Plays a short rising label that fades in, using the very good or the good sprite. ShowEffect
 * starts a move tween and a fade tween, and OnCompleteHandler puts the position back and hides the
 * label. The isTweening and last-result flags are static, so every instance shares them.
 */
using UnityEngine;

using UnityEngine.UI;

public class CatchEffectBehaviour : SingletonBehaviour<CatchEffectBehaviour> {

	private static bool isTweening = false;

	[SerializeField]
	private Sprite veryGoodSprite;

	[SerializeField]
	private Sprite goodSprite;

	[SerializeField]
	private Image effectObject;

	private static bool isLastGetVeryGood = false;

	private float startPosY;

	private const float DEFAULT_POS_Y = 50f;

	void Awake () {
		isTweening = false;
	}

	void Start () {
		startPosY = gameObject.transform.localPosition.y;
	}

	void Update () {

	}

	public void ShowEffect(bool isVeryGood){

		if (isTweening) {
			// Both halves test the same equality, so the whole check is true when the new result
			// equals the last one. A repeat result during a tween is only recorded. A different
			// result stops the tween and restarts it from startPosY.
			if (isLastGetVeryGood == isVeryGood || !isLastGetVeryGood == !isVeryGood) {
				isLastGetVeryGood = isVeryGood;
				return;
			} else {
				iTween.Stop (gameObject);
				gameObject.transform.localPosition = new Vector3 (0,startPosY,0);
			}
		}

		isLastGetVeryGood = isVeryGood;

		if (isVeryGood) {
			effectObject.sprite = veryGoodSprite;
		} else {
			effectObject.sprite = goodSprite;
		}

		isTweening = true;
		iTween.MoveAdd (gameObject, iTween.Hash ("y", 1, "time", 1f, "loopType", iTween.LoopType.none, "islocal", true,"delay",0.01f,"easeType", iTween.EaseType.easeOutCirc, "oncomplete", "OnCompleteHandler", "oncompletetarget", gameObject));
		// The alpha goes from 0 to 1 through UpdateAlpha in 0.2 s, while the rise lasts about 1 s.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0f, "to", 1.0f, "time", 0.2f, "onUpdate", "UpdateAlpha"));
	}


	private void UpdateAlpha(float  value){
		effectObject.color = new Color (1, 1, 1, value);
	}

	private void OnCompleteHandler() {
		gameObject.transform.localPosition = new Vector3 (0,startPosY,0);
		effectObject.color = new Color (1, 1, 1, 0);
		isTweening = false;
	}

}
