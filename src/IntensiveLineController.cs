/*
 * Moves the object to local (-10, -10) on Start, then shakes it in local space by up to 20 units
 * on each axis, looping forever.
 */
using UnityEngine;

public class IntensiveLineController : MonoBehaviour {

	// Use this for initialization
	void Awake () {


	}
	
    void Start()
    {
		this.transform.localPosition = new Vector3 (-10, -10);
        iTween.ShakePosition(this.gameObject, iTween.Hash("x", 20, "y", 20, "loopType", iTween.LoopType.loop, "islocal", true));
	}

    void Update()
    {
        
	}
}
