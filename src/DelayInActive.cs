/*
 * Deactivates its GameObject delayTime seconds after each enable. The flag blocks a second timer,
 * and OnDisable resets it so the next enable starts a new one.
 */
using UnityEngine;
using System.Collections;

public class DelayInActive : MonoBehaviour {

	public float delayTime;

	private bool enabledFlg;

	void OnEnable(){
		if(!enabledFlg){
			StartCoroutine(delayInactive());
			enabledFlg = true;

		}
	}

	public IEnumerator delayInactive(){

		yield return new WaitForSeconds(delayTime);

		this.gameObject.SetActive(false);
	
	}

	void OnDisable(){
		enabledFlg = false;
	}
}
