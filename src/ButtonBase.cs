/*
 * Base of the page-flow buttons. Start hooks the object's UI Button: a click calls OnThisPress, or
 * OnThisLongPress when IsEnabledLongPress and the press was held for LONG_PRESS_TIME seconds or
 * more. A click while a page flow runs is ignored. CallOnClick taps the button from code.
 */
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;

public class ButtonBase : MonoBehaviour
{
	/// <summary>長押しと判定する時間(秒)</summary>
	private const float LONG_PRESS_TIME = 1.0f;

	/// <summary>押している時間</summary>
	private float pressTime = 0f;

	/// <summary>長押し有効</summary>
	protected bool IsEnabledLongPress { get; set; }

	protected virtual void Start()
	{
		Button button = GetComponent<Button>();
		if (button != null)
		{
			button.onClick.AddListener(OnClick);
		}
	}

	void Update()
	{
		// 押している間だけ時間を数え、離したフレームまで残す
		if (Input.GetMouseButton(0))
		{
			pressTime += Time.deltaTime;
		}
		else if (!Input.GetMouseButtonUp(0))
		{
			pressTime = 0f;
		}
	}

	/// <summary>
	/// コードからボタンを押す
	/// </summary>
	public void CallOnClick()
	{
		OnThisPress();
	}

	private void OnClick()
	{
		// ページ遷移中のタップは無視する
		if (PageFlowManager.Instance.IsPageFlowExecute)
		{
			return;
		}
		if (IsEnabledLongPress && pressTime >= LONG_PRESS_TIME)
		{
			OnThisLongPress();
		}
		else
		{
			OnThisPress();
		}
		pressTime = 0f;
	}

	/// <summary>
	/// ボタン押下時処理
	/// </summary>
	public virtual void OnThisPress()
	{
	}

	/// <summary>
	/// ボタン長押し時処理
	/// </summary>
	protected virtual void OnThisLongPress()
	{
	}
}
