/*
 * Runs the ending credits. Every frame it checks each animal that is still alive against a marker
 * height; once an animal reaches it, it is swapped for its dead version and a hit sound plays. It
 * also starts the ending text animation and reports when that animation has finished. The alive
 * and dead arrays are paired by index and each needs at least five entries.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スタッフロールに表示される仏たちの制御.
/// </summary>
public class StaffRollController : SingletonBehaviour<StaffRollController>
{
	/// <summary>
	/// 動物の数.
	/// </summary>
	private const int ANIMAL_LENGTH = 5; 

	/// <summary>
	/// エンディングのアニメーション名.
	/// </summary>
	private const string EndingTextAnimationNameNormal = "EndingText";
	private const string EndingTextAnimationNameTrue = "EndingText_True";

	/// <summary>
	/// The alive animals.
	/// </summary>
	[SerializeField]
	private GameObject[] aliveAnimals;

	/// <summary>
	/// The dead animals.
	/// </summary>
	[SerializeField]
	private GameObject[] deadAnimals;

	/// <summary>
	/// 動物の死んだ位置.
	/// </summary>
	[SerializeField]
	private Transform animalDeadPositionObj;

	/// <summary>
	/// The ending animator.
	/// </summary>
	[SerializeField]
	private Animator endingAnimator;

	/// <summary>
	/// 動物の生存フラグ.
	/// </summary>
	private bool[] isDead = new bool[ANIMAL_LENGTH];

	/// <summary>
	/// 各シーンの呼び出し前に初期化等の処理をする.
	/// </summary>
	private void Awake()
	{
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// 毎フレームの処理.
	/// </summary>
	private void Update()
	{
		// Runs every frame, whether or not the ending has started; animals already marked dead are
		// skipped.
		CheckAnimalsPosition();
	}

	/// <summary>
	/// 動物の位置をチェックして死んだ判定にする.
	/// </summary>
	private void CheckAnimalsPosition()
	{
		// 動物死んだ判定
		float animalPosY = 0.0f;
		// An animal counts as dead once its world y is at or above the marker's y; the flag
		// latches and nothing in this class clears it, so each swap and sound happens once per
		// animal.
		for (int line = 0; line < ANIMAL_LENGTH; line++)
		{
			if (!isDead[line])
			{
				animalPosY = aliveAnimals[line].transform.position.y;
				if (animalDeadPositionObj.position.y <= animalPosY)
				{
					isDead[line] = true;
					aliveAnimals[line].SetActive(false);
					deadAnimals[line].SetActive(true);
					SingletonBehaviour<SoundPlayManager>.Instance.PlaySeAttack();
				}
			}
		}
	}
	
	/// <summary>
	/// エンディングのテキストアニメーションを再生する.
	/// </summary>
	public void PlayEndingAnimation ( bool isTrueEnd )
	{
		// Activates the animator object, then starts the true or normal ending state by name.
		this.endingAnimator.gameObject.SetActive ( true );

		if ( isTrueEnd == true )
		{
			this.endingAnimator.Play ( EndingTextAnimationNameTrue );
		}
		else
		{
			this.endingAnimator.Play ( EndingTextAnimationNameNormal );
		}
	}

	/// <summary>
	/// エンディングのテキストアニメーションを再生中か調べる.
	/// </summary>
	/// <returns><c>true</c>, if play ending animation was ised, <c>false</c> otherwise.</returns>
	public bool IsPlayEndingAnimation ()
	{
		// Checks layer 0 only: normalizedTime is 0.5 halfway through, which returns true, and
		// reaches 1.0 at the end, which returns false.
		return this.endingAnimator.GetCurrentAnimatorStateInfo ( 0 ).normalizedTime < 1.0f;
	}
}
