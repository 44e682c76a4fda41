/*
 * Registers a close callback in Awake that starts the game once the close tween ends.
 */
using UnityEngine;

public class Button_PopupCloseTutorial : Button_PopupCloseAnimation {
    void Awake()
    {
        callBack += () =>
        {
            MainGameManager.Instance.GameStart();
        };
    }
}
