/*
 * Applies a serialized sorting layer name and order to every Renderer on this object, from Awake
 * at run time and from OnValidate in the editor. Both paths go through the property setters, so
 * assigning LayerName or OrderInLayer at run time updates the renderers at once.
 */
using UnityEngine;

[RequireComponent (typeof(Renderer))]
[ExecuteInEditMode]
public class SortingLayer : MonoBehaviour {
	[SerializeField,SortingLayer]
	private string layerName = "Default";
	[SerializeField]
	private int orderInLayer;

	private Renderer _renderer;

	private void Awake () 
	{
		LayerName = layerName ;
		OrderInLayer = orderInLayer ;
	}

	private void OnValidate () 
	{
		LayerName = layerName ;
		OrderInLayer = orderInLayer ;
	}

	public string LayerName {
		get {
			return layerName;
		}
		set {
			layerName = value;

			var renderers = GetComponents<Renderer> ();
			foreach (var item in renderers) {
				item.sortingLayerName = layerName;
			}
		}
	}

	public int OrderInLayer {
		get {
			return orderInLayer;
		}
		set {
			orderInLayer = value;

			var renderers = GetComponents<Renderer> ();
			foreach (var item in renderers) {
				item.sortingOrder = orderInLayer;
			}
		}
	}
}

/// <summary>
/// Marker attribute placed on layerName; it holds no data.
/// </summary>
internal class SortingLayerAttribute : PropertyAttribute {}
