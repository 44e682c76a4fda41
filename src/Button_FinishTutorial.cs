/*
 * Ends the tutorial shown in the UI_Story overlay. It saves the right "already shown" flags and
 * then destroys that overlay.
 */
using UnityEngine;

public class Button_FinishTutorial : MonoBehaviour {

    public void FinishTutorial()
    {
        // The first call ends the training tutorial and saves the opening, the training tutorial
        // and the training phase as true. Later calls outside the training phase mark the
        // sculpture tutorial instead.
        if(!UserData.IsTrainingTutorialAlreadyShowed)
        {
            UserData.IsTrainingTutorialAlreadyShowed = true;
            SaveDataManager.Instance.SaveIsOpeningAlreadyShowed(true);
            SaveDataManager.Instance.SaveIsTrainingTutorialAlreadyShowed(true);
            SaveDataManager.Instance.SaveIsTrainingFase(true);
        }
        else if (!UserData.IsSculptureTutorialAlreadyShowed && !UserData.IsTrainingFase)
        {
            UserData.IsSculptureTutorialAlreadyShowed = true;
            SaveDataManager.Instance.SaveIsSculptureTutorialAlreadyShowed(true);
        }
        DestroyUIStory();
    }

    private void DestroyUIStory()
    {
        // Needs an object named UI_Story. The children are destroyed first, then the root.
        foreach (Transform n in GameObject.Find("UI_Story").transform)
        {
            Destroy(n.gameObject);
        }
        Destroy(GameObject.Find("UI_Story").gameObject);
        Debug.Log("IsTutorialAlreadyShowed true");
    }
}
