/*
 * Lazily caches three scene objects looked up by name. Each getter calls GameObject.Find only
 * while its field is null, so an object that was destroyed or not yet found is searched for again
 * on the next call.
 */
using UnityEngine;

namespace Casual
{
	/// シーン上の共通オブジェクトを取得・保持するクラス
	public static class GameObjectManager
	{
		private static GameObject transitionObj;
		private static GameObject gameCameraObj;
		private static GameObject mainCameraObj;

		public static GameObject GetTransitionObj()
		{
			if ( transitionObj == null ) {
				transitionObj = GameObject.Find( "TransitionObj" );
			}
			return transitionObj;
		}

		public static GameObject GetGameCameraObj()
		{
			if ( gameCameraObj == null ) {
				gameCameraObj = GameObject.Find( "GameCamera" );
			}
			return gameCameraObj;
		}

		public static GameObject GetMainCameraObj()
		{
			if ( mainCameraObj == null ) {
				mainCameraObj = GameObject.Find( "Main Camera" );
			}
			return mainCameraObj;
		}
	}
}
