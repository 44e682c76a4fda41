using UnityEngine;
using UnityEngine.UI;

public class VirtueBarManager : MonoBehaviour {

	private const float ADD_SPEED = 0.03f;

	private static Slider slider;

	private static float visibleValue;
	private static float nowValue;

	// Use this for initialization
	private void Awake () {
		VirtueBarManager.slider = GameObject.Find("VirtueGauge").GetComponent<Slider>();
		VirtueBarManager.slider.minValue = 0;
		VirtueBarManager.slider.maxValue = 1;
		VirtueBarManager.nowValue = 0;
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
		if (UserData.NowStage >= StageManager.virtueQuota.Length) {
			Debug.LogError ("NowStage Over:" + UserData.NowStage);
			return;
		}
		if (StageManager.virtueQuota [UserData.NowStage] == 0) {
			return;
		}
		VirtueBarManager.visibleValue = UserData.NowVirtueQuantity * 1.0f / StageManager.virtueQuota [UserData.NowStage];
        VirtueBarManager.slider.value = VirtueBarManager.visibleValue;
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
        VirtueBarManager.nowValue = UserData.NowVirtueQuantity * 1.0f / StageManager.virtueQuota[UserData.NowStage];

        if (VirtueBarManager.visibleValue < VirtueBarManager.nowValue)
        {
            VirtueBarManager.visibleValue += ADD_SPEED;
            if (VirtueBarManager.visibleValue > VirtueBarManager.nowValue)
            {
                VirtueBarManager.visibleValue = VirtueBarManager.nowValue;
            }
        }
        if (VirtueBarManager.visibleValue > VirtueBarManager.nowValue)
        {
            VirtueBarManager.visibleValue -= ADD_SPEED;
            if (VirtueBarManager.visibleValue < VirtueBarManager.nowValue)
            {
                VirtueBarManager.visibleValue = VirtueBarManager.nowValue;
            }
        }

        VirtueBarManager.slider.value = VirtueBarManager.visibleValue;
    }


}
