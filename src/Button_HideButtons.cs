/*
 * Forwards Hide and Show to DetailViewManager's button methods.
 */
using UnityEngine;

public class Button_HideButtons : MonoBehaviour {

    public void Hide()
    {
        DetailViewManager.Instance.HideButtons();
    }

    public void Show()
    {
        DetailViewManager.Instance.ShowButtons();
    }
}
