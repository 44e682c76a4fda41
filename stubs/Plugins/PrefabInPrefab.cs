// Stands in for PrefabInPrefab, the nested-prefab plugin's component: only a marker that
// MoveComponentBase looks for on an object.
using UnityEngine;

public class PrefabInPrefab : MonoBehaviour
{
}
