/*
 * Hides its GameObject at Start and shows it again delayTime seconds later. The wait runs on
 * DelayActiveBase, because a hidden object cannot run coroutines; disabling this component before
 * then cancels the showing.
 */
using UnityEngine;
using System.Collections;

public class DelayActive : MonoBehaviour {

	public float delayTime;

	void Start(){
		this.gameObject.SetActive(false);
		DelayActiveBase.Instance.wakeUp(this);
	}

	public IEnumerator delayWakeUp(){

		yield return new WaitForSeconds(delayTime);

		if(this.enabled){
			this.gameObject.SetActive(true);
		}
	}
}
