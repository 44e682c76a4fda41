/*
 * Polls the left mouse button every frame. While it is held and no popup or story is active, it
 * converts the pointer to world space and taps every animal or Buddha collider under it. Holding
 * re-taps each frame, and each animal's own isDead guard stops repeats. On release, positions
 * reset to the (-1,-1) sentinel.
 */
using UnityEngine;

public class TrainingInputManager : MonoBehaviour
{
	public static Vector2 TapPoint { get; set; }
	public static bool IsDragNow { get; set; }
	public static bool isDefeatEffectMoving = false;
	public static Vector2 lastMousePosition { get; set; }
	void Awake()
	{

	}

	void Start()
	{
	}

	void Update()
	{
		//マウスでタップしてたらライン移動
		if (Input.GetMouseButton(0) && !PopupManager.isPopupCreated && SingletonBehaviour<StoryManager>.Instance == null)
		{
			IsDragNow = true;
			//マウスのスクリーン座標(左下が0, 0、右上が1, 1)を取得して、それをワールド座標に変換
			TapPoint = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
			//タッチしているキャラクターを探す
			var col = Physics2D.OverlapPointAll(TapPoint);
			// Animals and Buddhas under the pointer are all hit in one frame, and any other
			// collider is ignored.
			if (col.Length > 0)
			{
				foreach (var c in col)
				{
					var obj = c.transform.gameObject;
					if (obj.GetComponent<TrainingAnimalBehaviour>() != null)
					{
						obj.GetComponent<TrainingAnimalBehaviour>().Tapped();
						isDefeatEffectMoving = true;
					}
					else if (obj.GetComponent<CollaborationBuddhaBehaviour>() != null)
					{
						obj.GetComponent<CollaborationBuddhaBehaviour>().Tapped();
					}
				}
			}
		}
		else
		{
			IsDragNow = false;
			TapPoint = new Vector2(-1, -1);
		}
		// (-1,-1) means no press; lastMousePosition follows TapPoint while held.
		if (TapPoint.x == -1 && TapPoint.y == -1)
		{
			lastMousePosition = new Vector2(-1, -1);
		}
		else
		{
			if (lastMousePosition.x == -1 && lastMousePosition.y == -1)
			{
				lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
			}
			lastMousePosition = new Vector2(TapPoint.x, TapPoint.y);
		}
	}


}
