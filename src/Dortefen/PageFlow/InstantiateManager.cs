/*
 * Creates a copy of a prefab at the parent's position and rotation, then reparents it while
 * keeping its local values. It zeroes its local position and gives it the prefab's name.
 */
using UnityEngine;

namespace Dortefen.PageFlow
{
	/// <summary>
	/// オブジェクト生成の共通処理クラス
	/// </summary>
	public static class InstantiateManager
	{
		/// <summary>
		/// 親にオブジェクトをぶら下げて位置がずれないように生成を行う
		/// </summary>
		/// <param name="parentObj">生成するオブジェクトの親オブジェクト</param>
		/// <param name="createObj">生成するオブジェクト</param>
		/// <returns>生成されたオブジェクト</returns>
		public static GameObject Instantiate(GameObject parentObj, GameObject createObj)
		{
			if (parentObj == null)
			{
				Debug.Log("parentObj null");
			}
			if (createObj == null)
			{
				Debug.Log("createObj null");
			}
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(createObj, parentObj.transform.position, parentObj.transform.rotation);
			if (obj == null)
			{
				Debug.Log("new null");
			}
			obj.transform.SetParent(parentObj.transform, false);
			obj.transform.localPosition = Vector3.zero;
			// Unity appends "(Clone)" to instantiated names. Resetting the name lets screens be
			// found by id, so "UI_Home" is found instead of "UI_Home(Clone)".
			obj.name = createObj.name;


			return obj;
		}
	}
}
