/*
 * Fires the inspector-assigned UnityEvent every time this object is enabled.
 */
using UnityEngine;

public class OnEnableEvent : MonoBehaviour {

	public UnityEngine.Events.UnityEvent onEnabled;

	void OnEnable () 
	{

		//バックキーの場合はなしにしているので指定可能に
		if (onEnabled!=null){
			onEnabled.Invoke();
		}
	}
}
