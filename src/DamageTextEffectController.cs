/*
 * A floating damage label that removes itself. On Start it posts the damage message while the
 * enemy is alive and colours its two texts red and white. It then moves itself up 105 units while
 * fading alpha from 1 to 0 over 0.4 s, and destroys itself when the move ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageTextEffectController : MonoBehaviour
{
	[SerializeField] private Text[] damageTextObjectsText;

	private Vector2 tempVec = Vector2.zero;
	private Color tempColor = new Color();

	Vector2 SetVector2(float x, float y)
	{
		tempVec.x = x;
		tempVec.y = y;

		return tempVec;
	}

	Color SetColor(float r, float g, float b, float a)
	{
		tempColor.r = r;
		tempColor.g = g;
		tempColor.b = b;
		tempColor.a = a;

		return tempColor;
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		this.ShowDamageNumber();
	}

	void Update()
	{

	}

	void ShowDamageNumber()
	{
		if (UserData.nowEnemyHP > 0)
		{
			// The message is posted only while the enemy HP is above 0; the numbers are fixed in
			// the string.
			SingletonBehaviour<BattleTextManager>.Instance.SetBattleWindowMessageText("<enemyName>は29ダメージをうけた！\nボクも29ダメージをうけた！", false);
		}

		float time = 0.4f;

		// Starts at the local origin so the rise ends at local (0, 105).
		this.transform.localPosition = SetVector2(0, 0);

		//赤文字の色
		damageTextObjectsText[0].color = SetColor(1, 0, 0, 1);

		//白文字の色
		damageTextObjectsText[1].color = SetColor(1, 1, 1, 1);

		Vector3 endPosition = SetVector2(0, 105);

		iTween.MoveTo(this.gameObject, iTween.Hash("position", endPosition, "easeType", iTween.EaseType.easeOutCubic, "time", time, "loopType", iTween.LoopType.none, "islocal", true, "oncomplete", "EndDamageNumberMove", "oncompletetarget", this.gameObject));
		// ValueTo calls UpdateAlpha every step with eased values from 1 down to 0, over the same
		// 0.4 s as the move.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", time, "easeType", iTween.EaseType.easeInSine, "onUpdate", "UpdateAlpha"));
	}

	void EndDamageNumberMove()
	{
		// The move's oncomplete callback ends the effect by destroying its own GameObject.
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Keeps each text's RGB and replaces only alpha; the array needs at least two entries.
	/// </summary>
	void UpdateAlpha(float value)
	{
		damageTextObjectsText[0].color = this.SetColor(damageTextObjectsText[0].color.r, damageTextObjectsText[0].color.g, damageTextObjectsText[0].color.b, value);
		damageTextObjectsText[1].color = this.SetColor(damageTextObjectsText[1].color.r, damageTextObjectsText[1].color.g, damageTextObjectsText[1].color.b, value);
	}
}
