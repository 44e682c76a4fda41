/*
 * Top screen view that holds the current coin count label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewTop : SingletonBehaviour<ViewTop>
{
	public Text nowCoinText;

	void Start()
	{
		Init();
	}

	public void Init()
	{
	}

	public float GetiOSVersion()
	{
		return -1f;
	}
}
