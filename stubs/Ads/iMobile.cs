// Replaces the i-mobile SDK's iMobile bridge (stand-in): prints each call and keeps whether each ad view is shown.
using System.Collections.Generic;
using UnityEngine;

public static class iMobile
{
	// Shown state by ad view id; a view is shown when it is made.
	static List<bool> views = new List<bool>();

	public static int createIMobileAdView_Android(int mediaId, int spotId, int left, int top)
	{
		views.Add(true);
		int adViewId = views.Count - 1;
		Debug.Log("iMobile.createIMobileAdView_Android(" + mediaId + ", " + spotId + ", " + left + ", " + top + ") = " + adViewId);
		return adViewId;
	}

	public static int createIMobileAdIconView_Android(int mediaId, int spotId, int left, int top, int width, int height, iMobileIconParams_Android iconParams)
	{
		views.Add(true);
		int adViewId = views.Count - 1;
		Debug.Log("iMobile.createIMobileAdIconView_Android(" + mediaId + ", " + spotId + ", " + left + ", " + top + ", " + width + ", " + height + ", " + iconParams + ") = " + adViewId);
		return adViewId;
	}

	public static void showIMobileAdView(int adViewId)
	{
		Debug.Log("iMobile.showIMobileAdView(" + adViewId + ")");
		SetShown(adViewId, true);
	}

	public static void hideIMobileAdView(int adViewId)
	{
		Debug.Log("iMobile.hideIMobileAdView(" + adViewId + ")");
		SetShown(adViewId, false);
	}

	public static bool IsShown(int adViewId)
	{
		return adViewId >= 0 && adViewId < views.Count && views[adViewId];
	}

	static void SetShown(int adViewId, bool shown)
	{
		if (adViewId >= 0 && adViewId < views.Count)
		{
			views[adViewId] = shown;
		}
	}
}
