/*
 * Copies a given component onto one of its configured target objects by adding a component of the
 * same runtime type and then copying field values across through reflection. Targets carrying
 * PrefabInPrefab receive the copy on their first child instead.
 */
using UnityEngine;

using System.Reflection;

public class MoveComponentBase : MonoBehaviour {

    [SerializeField]
    GameObject[] targetObj;

    //オブジェクトにコンポーネントを割り当てる関数。
    //このスクリプトを子プレハブゲームオブジェクトにアタッチして
    //インスペクタからMoveComponentスクリプトをコンポーネントとして使います。
    //pos=複数登録した時にどっちに渡すか
    public void moveComponent (Component component, int pos) {

        // A null component or an index at or past the end of targetObj is ignored; with two
        // registered components and one target, index 1 is dropped.
        if (component != null && targetObj.Length > pos)
        {
            System.Type type = component.GetType();
            Component componentCopy = null;

            //割り当てるコンポーネントがネストしたPrefabがあればその子がその子Prefab扱いになるので、
            //ネストしたPrefabがあるかどうか判定して対策する。
            if (targetObj[pos].GetComponent<PrefabInPrefab>() != null)
            {
                if (targetObj[pos].transform.childCount > 0)
                {
                    // Only the first child is used, and the break stops after one copy.
                    foreach (Transform child in targetObj[pos].transform)
                    {
                        componentCopy = child.gameObject.AddComponent (type);
                        break;
                    }
                }
                else
                {
                    componentCopy = targetObj[pos].AddComponent (type);
                }
            }
            else
            {
                componentCopy = targetObj[pos].AddComponent(type);
            }

            //元のコンポーネントから新しいコンポーネントに
            //フィールデータをコピーする
            FieldInfo[] serializedFields = type.GetFields(
                                               BindingFlags.Default |
                                               BindingFlags.Instance |
                                               BindingFlags.Public |
                                               BindingFlags.NonPublic);

            // SetValue assigns the source value as it is, so reference-type fields such as arrays
            // or object links end up shared by both components.
            foreach (FieldInfo serializedField in serializedFields)
            {
                serializedField.SetValue(componentCopy, serializedField.GetValue (component));
            }
        }
    }

}
