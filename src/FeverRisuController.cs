using UnityEngine;

public class FeverRisuController : MonoBehaviour
{
	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void PlaySERoar()
	{
		Dortefen.PageFlow.SoundManager.Instance.PlaySE("se_roar1");
	}
}
