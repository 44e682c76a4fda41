/*
 * A serializable pair of per-platform ad app ID strings, iPhone and Android.
 */
using System;

[Serializable]
public class AdfurikunMovieRewardAdConfig
{
	public string iPhoneAppID;

	public string androidAppID;
}
