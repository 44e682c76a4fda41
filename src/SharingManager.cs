/*
 * Passes share text, and optionally a texture URL with null in between, to SocialConnector.Share.
 */
using UnityEngine;


public static class SharingManager
{
	public static void ShowShareDialog(string sharingMessage)
	{
		SocialConnector.Share(sharingMessage);
	}
	public static void ShowShareDialog(string sharingMessage, string textureUrl)
	{
		SocialConnector.Share(sharingMessage, null, textureUrl);
	}
}
