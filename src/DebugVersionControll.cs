using UnityEngine;
using UnityEngine.UI;

public class DebugVersionControll : MonoBehaviour {

    [SerializeField]
    UnityEngine.UI.Text versionText;//debug用のバージョン

	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("Update debug version time text")]
    void UpdateDebugVersionTimeText()
    {
        System.DateTime dt = System.DateTime.Now;
        versionText.text = System.DateTime.Now.ToString();
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            versionText.text = "スゴ得\n" + versionText.text;
        }
    }
}
