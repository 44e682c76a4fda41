/*
 * At start, shows the ad reward coin range in the label as "min～max", for example 10～50.
 */
using UnityEngine;

using UnityEngine.UI;

public class ViewAdMovie : SingletonBehaviour<ViewAdMovie>
{
	public Text coinLabel;

	private void Start()
	{
		Init ();
	}

	public void Init()
	{
		AdRewardManager.AdRewardData data = AdRewardManager.GetAdRewardData ();
		coinLabel.text = string.Format ("{0}～{1}", data.minRewardCoin, data.maxRewardCoin);
	}
}
