/*
 * At start, places a top bar below the screen top, leaves room for a banner above or below, sets
 * the web downloader's margins to match, and then hides the bar's parent.
 */
using UnityEngine;

public class DownLoadButton : MonoBehaviour {

	void Awake(){
		topbar = topbar_sprite.transform;
	}

	void Start(){

		float WebDpiRatio = PlayerPrefs.GetFloat("WebDpiRatio");

		// With no stored ratio, GetFloat returns 0, which gives 100 pixels; a ratio of 2 gives
		// 100, and 1 gives 50.
		float rate =  WebDpiRatio <= 0.5f ? 100 : 50 * WebDpiRatio;
		// The bar's height in screen pixels, taken from its renderer bounds.
		int height = Mathf.FloorToInt(camera.WorldToScreenPoint(topbar_sprite.renderer.bounds.max).y - camera.WorldToScreenPoint(topbar_sprite.renderer.bounds.min).y);

		Vector3 pos = camera.ScreenToWorldPoint(new Vector3(Screen.width / 2,Screen.height / 2,0));
		topbar.parent.position = new Vector3(pos.x,0,topbar.parent.position.z);
	
		// For a header banner, the bar sits below the banner and the top margin grows; otherwise
		// the banner space goes to the bottom margin.
		if(PlayerPrefs.GetString("BannerPos") == "header"){
			topbar.position = camera.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height - height - rate,topbar.position.z));
			web_dl.SetMargin(0,height+Mathf.CeilToInt(rate),0,0);
		}//if

		else{
			topbar.position = camera.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height - height ,topbar.position.z));
			web_dl.SetMargin(0,height,0,Mathf.CeilToInt(rate));
		}//if

		topbar.parent.gameObject.SetActive(false);

	}//Start

	Transform topbar;
	public tk2dSprite topbar_sprite;
	public Camera camera;
	public WebDownLoader web_dl;
}//class
