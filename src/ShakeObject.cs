/*
 * Shakes the object with iTween by magnitude on both axes for shakeTime, starting on enable unless
 * the flag is set.
 */
using UnityEngine;

public class ShakeObject : MonoBehaviour {

	public float shakeTime = 0.5f;

	public float magnitude = 0.1f;

	public bool onEnabled = true;

	private bool enabledFlg;

	//二回生成してしまわないように Enableが戻ったあとで処理を走らせる. 
	void Awake () {
		// With onEnabled false, the first enable skips the shake; OnDisable clears the flag, so
		// later enables do shake.
		enabledFlg = !onEnabled;

	}

	void OnEnable(){
		if(!enabledFlg){
			Shake();
		}
	}

	void OnDisable() {
		//onDisable後に処理が自動実行されるように.
		enabledFlg = false;
	}
	
	public void Shake () {

		iTween.ShakePosition(this.gameObject,iTween.Hash("x",this.magnitude,"y",this.magnitude,"time",this.shakeTime));
			enabledFlg = true;
	}
}
