/*
 * Completion handler for story scrolling: clears StoryManager's moving flag and restores elastic
 * scrolling.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewController : MonoBehaviour {
	private void OnCompleteHandlerStory()
	{
		StoryManager.isITweenMoving = false;
		SingletonBehaviour<StoryManager>.Instance.SetScrollRectMovementType (ScrollRect.MovementType.Elastic);
	}
}
