// Replaces the SocialConnector plug-in (stand-in): prints each call; Check finds no sharing app, so Flag stays false.
using UnityEngine;

public static class SocialConnector
{
	public static bool Flag { get; private set; }

	public static void Check()
	{
		Debug.Log("SocialConnector.Check");
		Flag = false;
	}

	public static void Share(string text, string url, string textureUrl)
	{
		Debug.Log("SocialConnector.Share(" + text + ", " + url + ", " + textureUrl + ")");
	}
}
