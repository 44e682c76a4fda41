/*
 * At Start, in edit mode as well as in play, hands each registered component to the
 * MoveComponentBase on the same GameObject, with its array index choosing the target; without a
 * MoveComponentBase nothing happens.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MoveComponent : MonoBehaviour {


    //インスペクタからコンポーネントを登録し、
    //コンポーネントを子PrefabGameObjectに渡します。
    [SerializeField]
    public Component[] moveComponents;

	// Use this for initialization
	void Start () {

        MoveComponentBase m = GetComponent<MoveComponentBase>();

        if (m != null)
        {
            for (int i = 0; i < moveComponents.Length; i++)
            {
                GetComponent<MoveComponentBase>().moveComponent(moveComponents[i], i);
            }
        }
	}

}
