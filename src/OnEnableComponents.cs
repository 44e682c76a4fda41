/*
 * Turns on every listed component each time this object is enabled; an unassigned array does
 * nothing.
 */
using UnityEngine;

public class OnEnableComponents : MonoBehaviour {

	public MonoBehaviour[] components;

	/***
	 * 有効になったタイミングで指定のコンポーネントをすべて有効にする.
	 * 最小の実装で 画像アニメやカウントアップを実現する.
	 * 汎用性を求めて コンポーネントの型指定時に該当型が見つからず警告文言が出ていたが、 MonoBehaviourにより警告の抑止に成功した
	 */
	void OnEnable () {

		if (components != null) {
			foreach (MonoBehaviour m in components){
				m.enabled = true;
			}
		}
	
	}
}
