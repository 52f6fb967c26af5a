/*
 * Puts a web view ad on this GameObject and fits it to the screen rectangle covered by the
 * object's own renderer. Awake creates and initializes the view first. Start then loads the page,
 * with or without extra data depending on withInfo, sets the margins, and shows the view if
 * autoVisible is set.
 */
using UnityEngine;
using System;

public class ActWebView : MonoBehaviour {
	
	string url = "http://adserver.example/bundle/adview.php";
	
	public bool withInfo = true;
	public bool autoVisible;
	
	WebViewObject w;
	
	public bool visible{
		get {
			return _visible;
		}
		set {
			_visible = value;
			// The setter forwards to the view only once it exists; before Awake runs, the value is
			// stored but not applied.
			if (w) {
				w.SetVisibility(_visible);
			}
		}
	}
	bool _visible;
	
	
	
	void Awake () {
		url = url.Replace("bundle",Constans.Bundle);
		
		w = gameObject.AddComponent<WebViewObject> ();
		w.Init (
			(string msg) => {
				Debug.Log (string.Format ("CallFromJS[{0}]", msg));
			}
);
	}
	
	// Use this for initialization
	void Start () {
		//アドビューページ読み込みとデータ送信
		if(withInfo){
			w.LoadURLWithData(url);
		}else{
			w.LoadURL(url);
		}
		
		//webview位置補正
		int left = (int)Camera.main.WorldToScreenPoint (new Vector3(renderer.bounds.min.x,0,0)).x;       
		int bottom = (int)Camera.main.WorldToScreenPoint (new Vector3(0,renderer.bounds.min.y,0)).y;
		int right = Screen.width-(int)Camera.main.WorldToScreenPoint(new Vector3(renderer.bounds.max.x,0,0)).x;
		int top = Screen.height-(int)Camera.main.WorldToScreenPoint (new Vector3(0,renderer.bounds.max.y,0)).y;
		Debug.Log("============ l="+left+"/_top="+top+"/_right="+right+"/bottom="+bottom);
		w.SetMargins (left, top, right, bottom);
		
		//アドビューページ表示
		if(autoVisible){
			Show();
		}
		
	}
	
	//表示をオンにする
	public void Show(){
		visible = true;
	}
}
