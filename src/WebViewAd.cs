/*
 * Shows a web-view banner sized from this object's tk2dSprite. Awake creates the WebViewObject and
 * derives the margins. Show loads url and makes the view visible, and Start calls it when autoShow
 * is set. Destroying the object hides the banner.
 */
using UnityEngine;

public class WebViewAd : MonoBehaviour {
    public string url;
	private WebViewObject webViewObjectBanner;

	private int BannerSize_x;
	private int BannerSize_Y;
	public bool autoShow;

	// Use this for initialization
	void Awake() {
		webViewObjectBanner = gameObject.AddComponent<WebViewObject>();
		webViewObjectBanner.Init (
            cb: (msg) =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            }
            );

		// The sprite's untrimmed size times WebDpiRatio gives the banner size in pixels. For a
		// 1080 by 1920 screen, a 300 by 100 sprite and ratio 2: top margin is 1920 - 200 = 1720
		// and each side is (1080 - 600) / 2 = 240. With bottom 0, the banner sits centred at the
		// bottom.
		BannerSize_Y = (int)(Screen.height - GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * PlayerPrefs.GetFloat("WebDpiRatio"));
		BannerSize_x = (int)((Screen.width -  GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * PlayerPrefs.GetFloat("WebDpiRatio")) * 0.5f);
	}

	void Start () {
		if (autoShow) {
			Show();
		}
	}

    public void Show()
    {
		webViewObjectBanner.LoadURLWithData(url);
        webViewObjectBanner.SetMargins(BannerSize_x, BannerSize_Y, BannerSize_x, 0);
        webViewObjectBanner.SetVisibility(true);
    }

    public void VisibilityOn() {
        webViewObjectBanner.SetVisibility(true);
    }

    public void VisibilityOff() {
        webViewObjectBanner.SetVisibility(false);
    }

	void OnDestroy() {
		VisibilityOff();
	}
}
