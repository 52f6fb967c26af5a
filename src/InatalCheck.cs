/*
 * Adds a WebViewObject on Awake whose JavaScript callback only logs the message. On Start it
 * builds an access URL with Constans.Bundle and an aid query and loads that URL into the web view.
 * OnDestroy hides the view again.
 */
using UnityEngine;
using System.Text;

public class InatalCheck : MonoBehaviour 
{
	WebViewObject w;// webviewObject;

	void Awake() 
	{	

		//アップデート用ウェブビュー
		w = gameObject.AddComponent<WebViewObject>();
		
		//初期化
		w.Init((msg) => 
		       {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
			return;
		});
	}

	//初期化
	void Start () 
	{
		StringBuilder url = new StringBuilder();
		//チェック先のほげ
		url.Append( "http://game-portal.example/bundle/access_a.php".Replace ( "bundle", Constans.Bundle ) );
		//aidをもたせる
		url.Append( "?aid=" );
		//ストアのAID
		url.Append( "YOUR_STORE_AID" );
		
		Debug.Log( "インストールURL = " + url );
		if (w) 
		{
			w.LoadURLWithData( url.ToString().TrimEnd ( new char[]{',','\n',' ' } ) );
			w.SetMargins(Screen.width, 1, 1, Screen.height);
			w.SetVisibility(true);
		}

	}

	static System.Action<string> cz;
	
	void OnDestroy()
	{
		w.SetVisibility (false);

	}
}
