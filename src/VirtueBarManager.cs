/*
 * Drives the slider found under the name "VirtueGauge" to show current virtue against the current
 * stage's quota. Start sets it directly; after that, each frame eases it toward the target, and
 * the update pauses while a defeat effect is playing. The state is static and shared by every
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class VirtueBarManager : MonoBehaviour {

	private const float ADD_SPEED = 0.03f;

	private static Slider slider;

	private static float visibleValue;
	private static float nowValue;

	// Use this for initialization
	private void Awake () {
		slider = GameObject.Find("VirtueGauge").GetComponent<Slider>();
		slider.minValue = 0;
		slider.maxValue = 1;
		nowValue = 0;
	}

	// Use this for initialization
	void Start () {
		ApplyGaugeValueImmediately();
		StatusInfoController.Instance.UpdateVirtueText();
		StatusInfoController.Instance.UpdateRankNameText();
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (TrainingInputManager.isDefeatEffectMoving)
        {
			return;
		}
        ApplyGaugeValueSmoothly();
		StatusInfoController.Instance.UpdateVirtueText();
	}

	//ゲージ更新
	void ApplyGaugeValueImmediately()
    {
		// When the stage index falls outside the quota table, or the quota is zero, the slider
		// keeps its last value.
		if (UserData.NowStage >= StageManager.virtueQuota.Length) {
			Debug.LogError ("NowStage Over:" + UserData.NowStage);
			return;
		}
		if (StageManager.virtueQuota [UserData.NowStage] == 0) {
			return;
		}
		visibleValue = UserData.NowVirtueQuantity / StageManager.virtueQuota [UserData.NowStage];
        slider.value = visibleValue;
	}

	void ApplyGaugeValueSmoothly()
    {
		if (UserData.NowStage >= StageManager.virtueQuota.Length) {
			Debug.LogError ("NowStage Over:" + UserData.NowStage);
			return;
		}
		if (StageManager.virtueQuota [UserData.NowStage] == 0) {
			return;
		}
        nowValue = UserData.NowVirtueQuantity / StageManager.virtueQuota[UserData.NowStage];

        if (visibleValue < nowValue)
        {
            // Moves 0.03 per frame toward the target. For example, 0.10 heading to 0.20 goes 0.13,
            // 0.16, 0.19, and then 0.22 is clamped to 0.20.
            visibleValue += ADD_SPEED;
            if (visibleValue > nowValue)
            {
                visibleValue = nowValue;
            }
        }
        if (visibleValue > nowValue)
        {
            visibleValue -= ADD_SPEED;
            if (visibleValue < nowValue)
            {
                visibleValue = nowValue;
            }
        }

        slider.value = visibleValue;
    }


}
