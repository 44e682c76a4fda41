/*
 * Destroys its GameObject delayTime seconds after Start, which runs on the first frame the object
 * is active.
 */
using UnityEngine;

/// <summary>
/// 指定時間経過後に破棄を行う.
/// </summary>
public class DelayDestroy : MonoBehaviour {

	/// <summary>
	/// 待ち時間
	/// </summary>
	public float delayTime ;

	// Use this for initialization
	void Start () {

		Destroy (this.gameObject, this.delayTime);
	
	}
}
