/*
 * Rotates the assigned transform two degrees on each axis every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeControl : MonoBehaviour
{
    [SerializeField]
    private Transform objTransform;

    void Update()
    {
        objTransform.Rotate(2, 2, 2);
    }
}
