/*
 * Signs the player in to the platform's game service (Game Center / Google Play Games) through
 * UnityEngine.Social. While CanRequest is false nothing is sent, and IsAuthenticated is false.
 */
using UnityEngine;

namespace Casual.GameCenter
{
	/// GameCenter(GooglePlayGameServices)へのサインインを管理するクラス
	public class GameCenterServiceManager
	{
		private static GameCenterServiceManager instance;
		private bool canRequest = true;

		public static GameCenterServiceManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameCenterServiceManager();
				}
				return instance;
			}
		}

		/// リクエストを送るか
		public bool CanRequest
		{
			get { return canRequest; }
			set { canRequest = value; }
		}

		/// サインイン済みか
		public bool IsAuthenticated
		{
			get { return canRequest && Social.localUser.authenticated; }
		}

		/// サインインする
		public void Init()
		{
			if (canRequest == false || Social.localUser.authenticated) return;

			Social.localUser.Authenticate(success =>
			{
				Debug.Log("GameCenter Authenticate:" + success);
			});
		}
	}
}
