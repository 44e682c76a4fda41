/*
 * Draws a two-point line from a fixed spot, set by srcPosID, to the scene object of the muscle
 * part whose index is targetID. Start finds that object by name and sets the line once. Every
 * frame after that, the static CollectionManager.isLineRenderActive either hides the line or moves
 * its end onto the part's current position.
 */
using UnityEngine;

public class CollectionLineRenderer : MonoBehaviour {

    [SerializeField]
    private Transform srcTransform;
    private Vector3 srcPosition;
    private Transform destTransform;
    private Vector3 destPosition;
    [SerializeField]
    private int targetID;

    [SerializeField]
    private int srcPosID;

    private LineRenderer renderer;

    /// <summary>
    /// Shared scratch vector. Vector3 is a struct, so SetVector3 returns a copy, and values stored
    /// from it don't change on later calls.
    /// </summary>
    private Vector3 tempVec = Vector3.zero;
    static bool isEnable = true;
    private Vector3 SetVector3(float x, float y, float z) {
        tempVec.x = x;
        tempVec.y = y;
        tempVec.z = z;
        return tempVec;
    }

    void Awake () {

    }

    // Use this for initialization
    void Start () {
        Init();
    }

    // Update is called once per frame
    void Update ()
    {
        if (CollectionManager.isLineRenderActive)
        {
            renderer.enabled = true;

            renderer.SetPosition(0, srcPosition);
            // The target is read again each frame so the line follows the part if it moves; z is
            // forced to 0 to keep the line flat.
            destPosition = SetVector3(destTransform.position.x, destTransform.position.y, 0f);
            renderer.SetPosition(1, destPosition);
        }
        else
        {
            renderer.enabled = false;
        }

    }

    private void Init()
    {
        renderer = gameObject.GetComponent<LineRenderer>();
        // GameObject.Find needs an active object with exactly this name, taken from the position
        // name table at targetID, to exist when Start runs.
        destTransform = GameObject.Find(ResourceManager.resourceMusclePositionNameString[targetID]).transform;
        renderer.SetWidth(0.05f, 0.05f);
        renderer.SetVertexCount(2);
        // Source points sit at x 0.6 and step down 1.325 per id from y 7.5; for example srcPosID 1
        // gives y 7.5 and srcPosID 3 gives 7.5 − 2.65 = 4.85.
        srcPosition = SetVector3(0.6f, 7.5f - 1.325f * (srcPosID-1), 0f);
        destPosition = SetVector3(destTransform.position.x, destTransform.position.y, 0f);
        renderer.SetPosition(0, srcPosition);
        renderer.SetPosition(1, destPosition);
    }
}
