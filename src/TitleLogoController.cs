/*
 * Passes the end of the title logo movement on to the TitleManager assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleLogoController : MonoBehaviour {

	//参照情報
	[SerializeField]
	TitleManager titleManager;

	void Awake(){
		
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CallFinishTitleLogoMove(){
		titleManager.FinishTitleLogoMove ();
	}
}
