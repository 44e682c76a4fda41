/*
 * Drives a 0 to 1 slider that shows either player stamina or enemy HP as a fraction of its
 * maximum, chosen by isPlayerValue. Start sets the slider at once; Update then moves the shown
 * value toward the live fraction by at most ADD_SPEED per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaGaugeManager : MonoBehaviour 
{
	
	[SerializeField] private Slider slider;
	
	private float visibleValue;
	private float nowValue;
	
	/// <summary>
	/// The step is per frame, not per second. A full sweep from 0 to 1 takes 34 frames (1 / 0.03 ≈
	/// 33.3).
	/// </summary>
	private const float ADD_SPEED = 0.03f;
	
	[SerializeField] private bool isPlayerValue = true;	// プレイヤー状態を見せるものか。削り進捗を見せる機能が必要になったので、改めて。

	
	void Awake()
	{
		slider.minValue = 0.0f;
		slider.maxValue = 1.0f;
		nowValue = 0.0f;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(isPlayerValue){
			ApplyGaugeValueImmediately(UserData.NowStamina, UserData.MaxStamina);
			SingletonBehaviour<StatusInfoController>.Instance.UpdateStaminaText();
			SingletonBehaviour<StatusInfoController>.Instance.UpdateRankNameText();
		}else{
			ApplyGaugeValueImmediately(UserData.nowEnemyHP, LevelDesignConst.ENEMY_MAX_HP);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isPlayerValue){
			ApplyGaugeValueSmoothly(UserData.NowStamina, UserData.MaxStamina);
		}else{
			ApplyGaugeValueSmoothly( UserData.nowEnemyHP, LevelDesignConst.ENEMY_MAX_HP);
		}
	}
	
	private void ApplyGaugeValueImmediately(float nowValue, float maxValue)
	{
		// A zero maximum would make the division meaningless, so the slider keeps its previous
		// value.
		if(maxValue == 0.0f){
			return;
		}
		visibleValue = nowValue/maxValue;
		slider.value = visibleValue;
	}
	
	/// <summary>
	/// ゲージが一気に増減してしまあないよう、表示をスムーズに制御
	/// </summary>
	private void ApplyGaugeValueSmoothly(float nowSrcValue,float maxValue)
	{
		if(maxValue == 0.0f){
			return;
		}
		float nowDestValue = nowSrcValue/maxValue;
		
		// Example: shown 0.50 with target 0.52 gives 0.53, which is clamped to 0.52, so the gauge
		// never overshoots. The falling branch works the same way.
		if(visibleValue < nowDestValue){
			visibleValue += ADD_SPEED;
			
			if(visibleValue > nowDestValue){
				visibleValue = nowDestValue;
			}
		}
		
		if(visibleValue > nowDestValue){
			visibleValue -= ADD_SPEED;
			
			if(visibleValue < nowDestValue){
				visibleValue = nowDestValue;
			}
		}
		
		slider.value = visibleValue;
		
	}
}
