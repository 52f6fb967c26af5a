/*
 * Reads "bannertype" once in Awake, switches on either the nend or the web-view banner object, and
 * sends Show and Hide to that same banner. Any value other than "webview", including a missing
 * key, falls back to nend.
 */
using UnityEngine;

public class AdBanner : MonoBehaviour {

	public NendAdBanner nend;
	public WebViewAd webview;
	private string bannertype;

	void Awake()
	{
		bannertype =PlayerPrefs.GetString("bannertype","nend");
		Debug.Log("AdBanner============================"+bannertype);
		if(bannertype=="nend"){
			Debug.Log("nend_bananer=============");
			if(this.nend!=null){
				this.nend.gameObject.SetActive(true);
			}
		}else if(bannertype=="webview"){
			Debug.Log("WebView=============");
			if(this.webview!=null){
				this.webview.gameObject.SetActive(true);
			}
		}else{
			Debug.Log("nend_bananer=============");
			if(this.nend!=null){
				this.nend.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Unlike Awake, this makes no null check, so the chosen banner field must be assigned.
	/// </summary>
	public void Show()
	{
		if(bannertype=="nend"){
			this.nend.Show();
		}else if(bannertype=="webview"){
			this.webview.Show();
	       }else{
			this.nend.Show();
		}
	}

	public void Hide()
	{
		if(bannertype=="nend"){
			this.nend.Hide();
		}else if(bannertype=="webview"){
			this.webview.VisibilityOff();
	       }else{
			this.nend.Hide();
		}
	}

	void OnDestroy () {

	}
}
