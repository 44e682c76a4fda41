/*
 * Drives the title screen: Start stops the BGM, shows the skip button when DebugManager allows,
 * turns on one balloon picked by transmigration count and opens special dialogs at counts 3 and 6.
 * FinishTitleLogoMove reveals the new-game object, and SkipTitleAnimation jumps the logo to its
 * end and then finishes the same way; isMoveFinished blocks a skip after finishing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour
{
    [SerializeField]
    private GameObject newGameObject;
    [SerializeField]
    private GameObject skipButtonObject;

    private bool isMoveFinished;

    [SerializeField]
    private GameObject shineEffectObject;
    [SerializeField]
    private DelayActive shineEffectDelayActive;
    [SerializeField]
    private Animator titleLogoAnimator;

    [SerializeField]
    private GameObject[] balloonObjects;

    void Awake()
    {
    }

    void Start()
    {
        Init();
    }
    void Update()
    {

    }

    private void Init()
    {
        Dortefen.PageFlow.SoundManager.Instance.StopBGM();

        if (SingletonBehaviour<DebugManager>.Instance.IsSkipAvailable())
        {
            skipButtonObject.SetActive(true);
        }

        // Cycles through the first three balloons: a count of 4 selects index 1; null slots are
        // skipped.
        int transmigrationCountNum = UserData.TransmigrationCount % 3;
        if(balloonObjects[transmigrationCountNum] != null)
        {
            balloonObjects[transmigrationCountNum].SetActive(true);
        }

        ShowSpecialNewGameDialog();
    }

    public void FinishTitleLogoMove()
    {
        isMoveFinished = true;

        Dortefen.PageFlow.SoundManager.Instance.PlaySE("jgl_append2");
        newGameObject.SetActive(true);

        skipButtonObject.SetActive(false);
    }

    public void SkipTitleAnimation()
    {
        if (isMoveFinished)
        {
            return;
        }

        shineEffectDelayActive.enabled = false;
        shineEffectObject.SetActive(true);

        // Plays the state named like the Animator's GameObject on layer 0 at normalized time 1,
        // its last frame.
        titleLogoAnimator.Play(Animator.StringToHash(titleLogoAnimator.name), 0, 1f);

        skipButtonObject.SetActive(false);

        FinishTitleLogoMove();
    }

    private void ShowSpecialNewGameDialog()
    {
        if (UserData.TransmigrationCount == 3)
        {
            SingletonBehaviour<CommonUtil>.Instance.ShowSpecialNewGameDialog();
        }
        if (UserData.TransmigrationCount == 6)
        {
            SingletonBehaviour<CommonUtil>.Instance.ShowGotResetMarathonSpellDialog();
        }
    }
}
