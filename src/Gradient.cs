/*
 * Tints each UI vertex between bottomColor and topColor according to its height within the
 * element. The first pass finds the lowest and highest vertex y; the second maps each y to a 0 to
 * 1 fraction for Color32.Lerp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient: BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;

	public override void ModifyVertices(List<UIVertex> vertexList)
	{
		if (!IsActive() || vertexList.Count == 0)
		{
			return;
		}

		var count = vertexList.Count;

		var bottomY = vertexList [0].position.y;
		var topY = vertexList [0].position.y;

		for (var i = 1; i < count; i++)
		{
			var y = vertexList[i].position.y;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}

		var uiElementHeight = topY-bottomY;

		for (var i = 0; i < count; i++) {
			UIVertex uiVertex = vertexList [i];
			// E.g. with a bottom of -10 and a top of 30, a vertex at y 10 gets fraction 0.5,
			// halfway between the two colors.
			uiVertex.color = Color32.Lerp (bottomColor, topColor, ((uiVertex.position.y - bottomY) / uiElementHeight));
			vertexList [i] = uiVertex;
		}
	}
}
