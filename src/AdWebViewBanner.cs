/*
 * Builds a web view banner for a named tk2d sprite base. WebViewBannerDisp reads the DpiRatio,
 * WebDpiRatio and Device preferences and looks up the base. It builds a request URL with the
 * bundle name, device, OS and loaded level name, and loads it. It then sets margins from the
 * chosen size and position and shows the view if automaticDisplay is set. VisibilityOn and
 * VisibilityOff act on the view made by the last call.
 */
using UnityEngine;
using System;

public class AdWebViewBanner : MonoBehaviour {

	[SerializeField] BannerSize bannersize;
	[SerializeField] DisplayPosition displayposition;

	public bool automaticDisplay;

	public string UrlAdWebViewBanner;

	WebViewObject webViewObjectBanner;

	int BannerSize_Y,BannerSize_x,left,top,right,bottom;
	private GameObject AdWebViewBannerBase;

	enum BannerSize{
		SIZE_320x50 = 0,
		SIZE_300x250 = 1,
}
	
	enum DisplayPosition{
		Top_Center = 0,
		Bottom_Center = 1,
		Custom = 2,
		
	}
	void Awake() {
		
	}

	// Use this for initialization
	void Start () {

	}

	public void WebViewBannerDisp (string TargetBannerBaseName) {
		
		
		float BannerDpiRatio = PlayerPrefs.GetFloat("DpiRatio");
		float BannerWebDpiRatio = PlayerPrefs.GetFloat("WebDpiRatio");
	string BannerDevice = PlayerPrefs.GetString("Device");
		
		if(GameObject.Find(TargetBannerBaseName) != null)
		{
			Debug.Log("AdWebViewBanner"+TargetBannerBaseName+" == Found");
			// The base is looked up by name. The size and margin code below reads
			// AdWebViewBannerBase, so without it no banner is made.
			AdWebViewBannerBase = GameObject.Find(TargetBannerBaseName);
		}else{
			Debug.Log("AdWebViewBanner"+TargetBannerBaseName+" == NotFound");
			return;
		}
		

		// Half the sprite's untrimmed height, scaled by WebDpiRatio, is the banner height, so top
		// is the space above a bottom-anchored strip; e.g. a screen of 1136, a size.y of 200 and a
		// ratio of 1 give 1136 − 100 = 1036.
		top = (int)(Screen.height - AdWebViewBannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * 0.5f * BannerWebDpiRatio);
		// Centres horizontally: the banner width is half the untrimmed width times WebDpiRatio,
		// and left is half of the space left over; e.g. a screen of 640, a size.x of 400 and a
		// ratio of 1 give (640 − 200) × 0.5 = 220.
		left = (int)((Screen.width - AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * 0.5f * BannerWebDpiRatio) * 0.5f);



		UrlAdWebViewBanner = 	UrlAdWebViewBanner.Replace("bundle",Constans.Bundle);
		UrlAdWebViewBanner = 	UrlAdWebViewBanner+"?aid=10109"+"&device="+BannerDevice+"&os="+Constans.OS+"&sean="+Application.loadedLevelName;
		Debug.Log ("UrlAdWebViewBanner == "+UrlAdWebViewBanner);
		
		webViewObjectBanner = (new GameObject("webViewObjectBanner")).AddComponent<WebViewObject>();
		webViewObjectBanner.Init(
			(string msg) => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		}
		);
		

		//ページ送信
		webViewObjectBanner.LoadURLWithData(UrlAdWebViewBanner
		                              );
		
// Top and bottom centring are the same for both sizes; the size only changes how Custom computes
// left.
switch(bannersize)
		{
		case BannerSize.SIZE_320x50:
switch(displayposition)
			{
			case DisplayPosition.Top_Center:
				// The precomputed top becomes the bottom margin and top becomes 0, so the banner
				// keeps the same height but sits against the screen's top edge.
				bottom = top;
				top = 0;
				right = left;
				webViewObjectBanner.SetMargins (left, top, right, bottom);
				break;
			case DisplayPosition.Bottom_Center:
				right = left;
				// Bottom keeps its field value, which is 0 unless an earlier call set it.
				webViewObjectBanner.SetMargins (left, top, right, bottom);
				break;
			case DisplayPosition.Custom:

				left = (int)Camera.main.WorldToScreenPoint (new Vector3(AdWebViewBannerBase.renderer.bounds.min.x,0,0)).x;       
				top = (int)(Screen.height - Camera.main.WorldToScreenPoint (new Vector3(0,AdWebViewBannerBase.renderer.bounds.max.y,0)).y) ;
				// Right and bottom are whatever remains of the screen once the scaled sprite size
				// is laid out from left and top.
				right = Screen.width - (left + (int)(AdWebViewBannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * 0.5 * BannerWebDpiRatio ));
				bottom = Screen.height - (top + (int)(AdWebViewBannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * 0.5 * BannerWebDpiRatio));
				webViewObjectBanner.SetMargins (left, top, right, bottom);
				break;
			}
			break;
		case BannerSize.SIZE_300x250:
			switch(displayposition)
			{
			case DisplayPosition.Top_Center:
				bottom = top;
				top = 0;
				right = left;
				webViewObjectBanner.SetMargins (left, top, right, bottom);
				break;
			case DisplayPosition.Bottom_Center:
				right = left;
				webViewObjectBanner.SetMargins (left, top, right, bottom);
				break;
			case DisplayPosition.Custom:
				left = (int)((Screen.width - AdWebViewBannerBase.GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * 0.5 * BannerWebDpiRatio) * 0.5);
				top = (int)(Screen.height - Camera.main.WorldToScreenPoint (new Vector3(0,AdWebViewBannerBase.renderer.bounds.max.y,0)).y);

				right = Screen.width - (left + (int)(AdWebViewBannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * 0.5 * BannerWebDpiRatio ));
				bottom = Screen.height - (top + (int)(AdWebViewBannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * 0.5 * BannerWebDpiRatio));
				webViewObjectBanner.SetMargins (left, top, right, bottom);
				break;
			}
			break;
		}

		
		if(automaticDisplay) 
		{
			webViewObjectBanner.SetVisibility(true);
		}
	}
	
	public void VisibilityOn()
	{
		webViewObjectBanner.SetVisibility(true);
	}
	public void VisibilityOff()
	{
		webViewObjectBanner.SetVisibility(false);
	}
}
