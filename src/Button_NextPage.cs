/*
 * Advances the story one page through StoryManager.
 */
using UnityEngine;

public class Button_NextPage : MonoBehaviour {


    public void ProgressNextPage()
    {
        StoryManager.Instance.ProgressPage();
    }
}
