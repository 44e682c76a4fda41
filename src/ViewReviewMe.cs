/*
 * Shows exactly one of two review request views, chosen by whether this is the first showing.
 */
using UnityEngine;

public class ViewReviewMe : SingletonBehaviour<ViewReviewMe> {
	public GameObject firstView;
	public GameObject secondTimeView;

	public void Init(bool isFirstView)
	{
		firstView.SetActive (isFirstView);
		secondTimeView.SetActive (!isFirstView);
	}
}
