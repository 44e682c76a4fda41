using UnityEngine;

public class Button_NameVisible : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Show()
    {
        DetailViewManager.Instance.ShowName();
    }
}
