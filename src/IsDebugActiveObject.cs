using UnityEngine;

public class IsDebugActiveObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.SetActive (SingletonBehaviour<DebugManager>.Instance.IsDebugMode ());
	}
	
	// Update is called once per frame
	void Update () {
	}
}
