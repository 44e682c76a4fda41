/*
 * Each frame, writes the cached Canvas's sortingOrder back to itself.
 */
using UnityEngine;

/// <summary>
/// このクラスは、常にCanvasのsortingOrder を更新する防御プログラムです。
/// </summary>
[RequireComponent(typeof(Canvas))]
public class CanvasLayerUpdater :MonoBehaviour {

	private Canvas canvas;

	void Awake(){
		canvas = GetComponent<Canvas>();
	}

	void Update(){
		
		canvas.sortingOrder = canvas.sortingOrder;

	}
}
