// Replaces the i-mobile SdkAds plugin's IMobileSdkAdsUnityPlugin (stand-in): prints each call; no ad is shown and no callback comes.
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public static void addObserver(string gameObjectName)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.addObserver(" + gameObjectName + ")");
	}

	public static void register(string publisherId, string mediaId, string spotId)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.register(" + publisherId + ", " + mediaId + ", " + spotId + ")");
	}

	public static void start(string spotId)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.start(" + spotId + ")");
	}

	public static void show(string spotId)
	{
		Debug.Log("IMobileSdkAdsUnityPlugin.show(" + spotId + ")");
	}
}
