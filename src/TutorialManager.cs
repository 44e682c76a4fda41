using UnityEngine;
using Dortefen.PageFlow;


public class TutorialManager : SingletonBehaviour<TutorialManager>
{
    // チュートリアルのストーリー番号 (isTutorialShowedの添字)
    public enum TUTO { NEXT_BUDDHA_STEP = 3, MEMORY_CHARGE = 4 }

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// チュートリアル用のストーリー遷移を行う
    /// </summary>
    /// <param name="minorId">ストーリー番号</param>
    public void StartTutorial(int minorId)
    {
        Debug.Log("チュートリアル:" + minorId);
        UserData.NowStoryMajorID = (int)StoryData.STORY_MAJOR_ID.TUTORIAL;       //ここにチュートリアルいれとく
        UserData.NowStoryMinorID = minorId;

        GameObject uiStoryPrefab = (GameObject)Resources.Load("Screen/UI/UI_Story");

        if (uiStoryPrefab != null)
        {
            InstantiateManager.Instantiate(GameObjectManager.GetUiScreenParentObj(), uiStoryPrefab);
        }
        UserData.isTutorialShowed[minorId] = true;
        SingletonBehaviour<SaveDataManager>.Instance.SaveIsTutorialShowed(UserData.isTutorialShowed);
    }

}
