/*
 * Forwards a button press to DetailViewManager to change the material.
 */
using UnityEngine;

public class Button_ChangeMaterial : MonoBehaviour
{
	public void Change ()
	{
		DetailViewManager.Instance.ChangeMaterial();
	}
}
