/*
 * Holds the text image slots and the sprite sets for the welcome-back, new-year and thanks
 * messages, all assigned in the inspector; the class has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 仏様の力を開放するコントローラ
/// </summary>
public class BuddhaPowerUnleashController : SingletonBehaviour<BuddhaPowerUnleashController>
{
	[SerializeField]
	public Image[] textImages;		//! 画像
	[SerializeField]
	public Sprite[] welcomBackSprites; //! おかえりテキストの画像
	[SerializeField]
	public Sprite[] newYearSprites;    //! 新年テキストの画像
	[SerializeField]
	public Sprite[] thanksSprites;	   //! お疲れ様テキストの画像

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
