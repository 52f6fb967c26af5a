/*
 * Through Android JNI, takes the Unity player's current activity and calls a static Java method
 * named adcrops on it. The using blocks release both Java references afterwards.
 */
using UnityEngine;

public class adcropsObserver : MonoBehaviour
{
	private void showAdcrops() 
	{
		using(AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = jc1.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				Debug.Log("showAdcrops");
				
				currentActivity.CallStatic("adcrops");
			}
		}
	}
}
