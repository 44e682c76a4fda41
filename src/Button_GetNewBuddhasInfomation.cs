/*
 * Slides the buddha information panel in and out and swaps the visibility of its button set.
 * isBuddhaInformationCreated records whether the panel is shown. The static defaultPos keeps the
 * resting x to return to.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class Button_GetNewBuddhasInfomation : SingletonBehaviour<Button_GetNewBuddhasInfomation> {

    public static bool isBuddhaInformationCreated = false;
    [SerializeField]
    private GameObject[] buttonArray;
    [SerializeField]
    private GameObject dialogObjectParent;

    private static Vector3 defaultPos = new Vector3(0, 0, 0);

    public void ShowBuddhaInformation()
    {
        isBuddhaInformationCreated = true;

        HideButtons();

        var pos = gameObject.transform.localPosition;
        // defaultPos only grows, so it holds the largest x seen. For example, if the first show
        // starts at x 400, it becomes 400. Later shows from -10 leave it alone, and a hide returns
        // to x 400.
        if (pos.x > defaultPos.x)
        {
            defaultPos = new Vector3(pos.x, gameObject.transform.localPosition.y);
        }
        var showPos = new Vector3(-10, 0, 0);

        iTween.MoveTo(gameObject, iTween.Hash("position", showPos, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f, "loopType", iTween.LoopType.none, "islocal", true));
    }

    public void HideBuddhaInformation()
    {
        isBuddhaInformationCreated = false;

        ShowButtons();

        // Only x is tweened back; y keeps its current value.
        iTween.MoveTo(gameObject, iTween.Hash("x", defaultPos.x, "easeType", iTween.EaseType.easeInQuart, "time", 0.2f, "loopType", iTween.LoopType.none, "islocal", true));
    }

    public void HideButtons(bool includeDialogParent = false)
    {
        foreach (var buttonObj in buttonArray)
        {
            buttonObj.SetActive(false);
        }

        if (includeDialogParent)
        {
            dialogObjectParent.SetActive(false);
        }
    }

    public void ShowButtons(bool includeDialogParent = false)
    {
        foreach (var buttonObj in buttonArray)
        {
            // In official mode the object named ShareButton stays hidden.
            if(DebugManager.Instance.IsOfficialMode() && buttonObj.name == "ShareButton")
            {
                continue;
            }
            buttonObj.SetActive(true);
        }

        if (includeDialogParent)
        {
            dialogObjectParent.SetActive(true);
        }
    }
}
