/*
 * Chooses icon ads from the "icontype" preference. "webview" activates the web-view icon, and
 * "imobile" tags iconobj and finds an AdImobileIcon on the "ImobileIcon" object. The nend icon is
 * activated whenever it is assigned. Show, Hide and OnDestroy then act on each source that is
 * present and active, so nend icons run alongside the chosen type.
 */
using UnityEngine;

public class AdIcon : MonoBehaviour {

	private AdImobileIcon imobile;
	public NendAdIcon nend;
	public WebViewIcon webviewicon;
	public GameObject iconobj;
	private string icontype; 
	private bool imobile_icon_create = false;

	void Awake()
	{
		icontype =PlayerPrefs.GetString("icontype","nend");
		if(icontype=="webview"){
			iconobj.tag = string.Empty;
			if(this.webviewicon!=null){
				this.webviewicon.gameObject.SetActive(true);
			}
		}else if(icontype=="imobile"){
			iconobj.tag = "imobile_icon";
			imobile = PublicMethod.FindGetComponent<AdImobileIcon>("ImobileIcon");
		}
		
		if(this.nend!=null){
			this.nend.gameObject.SetActive(true);
		}
		
	}

	public void Show()
	{
		if(icontype=="webview"&&this.webviewicon!=null&&this.webviewicon.gameObject.activeSelf){
			this.webviewicon.Show();
		}
		if(icontype=="imobile"&&this.imobile!=null) this.imobile.Show();
		if(this.nend!=null&&this.nend.gameObject.activeSelf) this.nend.Show();
	}

	public void Hide()
	{
		if(icontype=="webview" && this.webviewicon!=null&& this.webviewicon.gameObject.activeSelf){
			this.webviewicon.visible = false;
		}
		if(icontype=="imobile"&&this.imobile!=null) this.imobile.Hide();
		if(this.nend!=null&&this.nend.gameObject.activeSelf) this.nend.Hide();
	}

	/// <summary>
	/// Destroying this component hides the icons the same way Hide does.
	/// </summary>
	void OnDestroy () {
		if(icontype=="webview" && this.webviewicon!=null&& this.webviewicon.gameObject.activeSelf){
			this.webviewicon.visible = false;
		}
		if(icontype=="imobile"&&this.imobile!=null) this.imobile.Hide();
		if(this.nend!=null&&this.nend.gameObject.activeSelf) this.nend.Hide();
	}
}
