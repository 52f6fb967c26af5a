/*
 * Shows a web-view banner sized to this object's tk2d sprite: Awake turns the sprite's untrimmed
 * bounds, scaled by the stored WebDpiRatio, into screen margins, and Start creates the web view
 * with them.
 */
using UnityEngine;

public class AdEscapeBaner : MonoBehaviour {
	private	string	UrlEscapeBanner;

	private	WebViewObject	webViewObjectEscapeBaner;
	private	int			BannerSize_Y;
	private	int			BannerSize_x;

    private void Awake() {
		// Half the leftover width goes to each side, which centres the banner; e.g. a 720-wide
		// screen and a 320-wide sprite at ratio 1.5 give (720-480)*0.5 = 120.
		BannerSize_x = (int)((Screen.width -  this.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * PlayerPrefs.GetFloat("WebDpiRatio")) * 0.5f);
		// The top margin takes all the height above the scaled sprite, and the bottom margin is 0,
		// so the banner sits at the screen's bottom edge.
		BannerSize_Y = (int)(Screen.height - this.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio"));
	}

	void Start(){
			EscapeBanerDisp ();
	}

			private void EscapeBanerDisp (){
					UrlEscapeBanner = "http://banners.example/ap_bana/escape_bana_a.php?aid=YOUR_APP_ID&bkcolor=000000";
					// WebViewの作成
					webViewObjectEscapeBaner = (new GameObject("webViewObjectEscapeBaner")).AddComponent<WebViewObject>();
					webViewObjectEscapeBaner.Init(msg => {
						Debug.Log(string.Format("CallFromJS[{0}]", msg));
					});
					webViewObjectEscapeBaner.LoadURLWithData(UrlEscapeBanner);
					webViewObjectEscapeBaner.SetMargins(BannerSize_x, BannerSize_Y, BannerSize_x, 0);
					webViewObjectEscapeBaner.SetVisibility(true);
			}

	private void VisibilityOn () {
		// Needs the web view made in Start.
		webViewObjectEscapeBaner.SetVisibility(true);
	}
	private void VisibilityOff () {
		webViewObjectEscapeBaner.SetVisibility(false);
	}
}
