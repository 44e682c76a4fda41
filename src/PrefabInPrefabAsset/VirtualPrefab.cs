/*
 * On a GameObject whose name lacks the >PrefabInPrefab prefix it logs an error and strips only
 * this component; on one that has it, it destroys the whole GameObject during play and leaves it
 * alone in the editor.
 */
using UnityEngine;

namespace PrefabInPrefabAsset
{
    [ExecuteInEditMode]
    public class VirtualPrefab : MonoBehaviour
    {

        void Awake()
        {
            if (!name.StartsWith(">PrefabInPrefab")) {
                Debug.LogError("This is dummy script.");

                DestroyImmediate(this);
                return;
            }
            if (Application.isPlaying) {
                GameObject.Destroy(gameObject);
            }
        }
    }

}
