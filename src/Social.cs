/*
 * Handles taps on the LINE and FaceBook buttons. LINE opens its configured URL followed by a
 * URL-escaped share message that ends with the app page from the "lineurl" preference. FaceBook
 * opens its own URL. A button whose URL is empty does nothing.
 */
using UnityEngine;

public class Social : MonoBehaviour {

	[SerializeField]
	URL url;
	string appli_page;

	[System.Serializable]
	public class URL
	{
		public string line;
		public string facebook;								//リンク
	}

	void Start () {
		this.appli_page = PlayerPrefs.GetString("lineurl",string.Empty);
	}

	public void OnButtonUp(GameObject tapobj)
	{
		AudioController.Play("決定音");

		if(tapobj.name == "LINE")
			{
				//アプリのＵＲＬを指定します。
				if(!string.IsNullOrEmpty(this.url.line)){
					string text = "【Newアリスの不思議なクッキー】可愛らしいアリスのアクションパズルゲーム！！！\n" + this.appli_page;
					Application.OpenURL(this.url.line + WWW.EscapeURL(text));
				}
		   	}
		else if(tapobj.name == "FaceBook"){
				if(!string.IsNullOrEmpty(this.url.facebook)){
				    Application.OpenURL(url.facebook);
				}
		}
	}
}
