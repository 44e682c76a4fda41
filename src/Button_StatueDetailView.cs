/*
 * Stores the chosen statue id in DetailViewManager, where the info panel reads it, and then
 * switches the game state to DetailView.
 */
using UnityEngine;

public class Button_StatueDetailView : MonoBehaviour {
    public void ViewStatueDetail(int id) {
        DetailViewManager.nowStatueID = id;
        MainGameManager.NowGameState = MainGameManager.GameState.DetailView;
    }
}
