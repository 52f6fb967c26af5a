/*
 * Reads the Android display metrics once through the Java bridge and caches the results in
 * PlayerPrefs: the density bucket under "Dpi", two scale factors derived from it, and a "Device"
 * label of Tablet or Mobile chosen from the physical screen diagonal. DispCheck uses the presence
 * of the "Dpi" key as its guard.
 */
using UnityEngine;
public class AdGetReady : MonoBehaviour {

	/**
	 * 画面の解像度とdpi
	 * 下の表はあくまでも指標であることを忘れずに
	 * **/
	void DispCheck (){
		// 最初の一回のみチェック
		if (PlayerPrefs.HasKey ("Dpi") == false){
			// GetDispInfo writes "Dpi" only inside its success branch, so until the metrics have
			// been read once, every DispCheck call repeats the lookup.
			GetDispInfo ();
		}
	}
	
	void GetDispInfo (){
		float dpiratio;
		float webdpiratio;
		
		AndroidJavaObject metrics = new AndroidJavaObject ("android.util.DisplayMetrics");
		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject aso_Activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		if (aso_Activity == null) 
		{
			Debug.Log ("aso_Activity object no found!");
		}
		AndroidJavaObject aso_Window_Manager = aso_Activity.Call<AndroidJavaObject>("getWindowManager");
		if(aso_Window_Manager == null) {
			Debug.Log("aso_Window Manager object not found!");
		}
		
		AndroidJavaObject aso_Display = aso_Window_Manager.Call<AndroidJavaObject>("getDefaultDisplay");
		if(aso_Display == null) 
		{
			Debug.Log("aso_Display object not found!");
		}
		if (aso_Activity != null && aso_Window_Manager != null && aso_Display != null)
		{
			aso_Display.Call ("getMetrics", metrics);
			int densityDpi = metrics.Get<int> ("densityDpi");
			// dpiratio is about 160 divided by the density and webdpiratio is density divided by
			// 160; for example, 240 gives 0.666 and 1.5. Densities not listed fall back to 1 and
			// 1.
			switch (densityDpi) 
			{
			case 120: 
				dpiratio = 1.333f; // 拡大縮小比
				webdpiratio = 0.75f;
				break;
			case 160: 
				dpiratio = 1f; // 拡大縮小比
				webdpiratio = 1f;
				break;
			case 240: 
				dpiratio = 0.666f; // 拡大縮小比
				webdpiratio = 1.5f;
				break;
			case 320: 
				dpiratio = 0.5f; // 拡大縮小比
				webdpiratio = 2f;
				break;
			case 480: 
				dpiratio = 0.333f; // 拡大縮小比
				webdpiratio = 3f;
				break;
			default:
				dpiratio = 1f; // 拡大縮小比
				webdpiratio = 1f;
				break;
			}
			PlayerPrefs.SetInt ("Dpi", densityDpi);
			PlayerPrefs.SetFloat ("DpiRatio", dpiratio);
			PlayerPrefs.SetFloat ("WebDpiRatio", webdpiratio);
			
			int real_width = metrics.Get<int> ("widthPixels");
			int real_height = metrics.Get<int> ("heightPixels");
			float xdpi = metrics.Get<float> ("xdpi");
			float ydpi = metrics.Get<float> ("ydpi");
			// Pixels divided by pixels per inch gives inches on each axis. For example, 1080x1920
			// at 440 dpi gives 2.45 by 4.36, which is a diagonal of about 5.0, so the device is
			// saved as Mobile.
			float width = real_width / xdpi;
			float height = real_height / ydpi;
			double ScreenSize = Mathf.Sqrt (width * width + height * height);
			if (ScreenSize > 6.5) // 6.5インチで判別　タブレットはある程度移行だと仮定するがこの方法が確実というわけではない
			{
				PlayerPrefs.SetString ("Device", "Tablet"); // タブレットとして保存
			} else {
				PlayerPrefs.SetString ("Device", "Mobile"); // モバイルとして保存
			}
		}
	}
}
