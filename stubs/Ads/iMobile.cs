// Replaces the i-mobile SDK's iMobile bridge (stand-in): prints each call.
using UnityEngine;

public static class iMobile
{
	// Ad view ids are numbered from 0 in the order the views are made.
	static int views;

	public static int createIMobileAdView_Android(int mediaId, int spotId, int left, int top)
	{
		int adViewId = views++;
		Debug.Log("iMobile.createIMobileAdView_Android(" + mediaId + ", " + spotId + ", " + left + ", " + top + ") = " + adViewId);
		return adViewId;
	}

	public static int createIMobileAdIconView_Android(int mediaId, int spotId, int left, int top, int width, int height, iMobileIconParams_Android iconParams)
	{
		int adViewId = views++;
		Debug.Log("iMobile.createIMobileAdIconView_Android(" + mediaId + ", " + spotId + ", " + left + ", " + top + ", " + width + ", " + height + ", " + iconParams + ") = " + adViewId);
		return adViewId;
	}

	public static void showIMobileAdView(int adViewId)
	{
		Debug.Log("iMobile.showIMobileAdView(" + adViewId + ")");
	}

	public static void hideIMobileAdView(int adViewId)
	{
		Debug.Log("iMobile.hideIMobileAdView(" + adViewId + ")");
	}
}
