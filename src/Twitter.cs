/*
 * Builds a tweet for the share button. Start rewrites the message URL with Constans.Bundle and,
 * when the current map is recorded as cleared, formats its stored clear time. OnTwitter then posts
 * a form to the server and opens a Twitter intent with the returned text. Shere captures a
 * screenshot and passes the server text and image to SocialConnector instead. OnButton reads the
 * mapname, clearflag and cleartime that Start sets, so Start must run first.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class Twitter : MonoBehaviour
{
	private string mapname;
	private string get_message_url = "http://game-server.example/bundle/twitter/str.php";
	private string cleartime = "03:00";

	
	private string shareurl;
	private string sheretext;

	private bool clearflag = false;
	
	
	void Start ()
	{
		//get_message_urlで無かったら取得できない
		if (get_message_url == "None") {
			Debug.LogWarning ("TwitterURL Err!!!");
			if (collider != null) {
				collider.enabled = false;
			}
			return;
		}
		
		// Every occurrence of "bundle" in the URL is replaced, including the one in the path
		// segment.
		get_message_url = get_message_url.Replace ("bundle", Constans.Bundle);
		//sessionで持ってきてあるので変更する
		mapname = Session.GetString("MapName","NoData");
		//プレイしているステージの名前が一致すれば
		if (PlayerPrefs.GetString ("ClearStage", string.Empty).Contains (mapname)) {
			clearflag = true;
			Debug.Log ("Twitter" + mapname );
			//クリアしていた場合呼び出す
			int time = PlayerPrefs.GetInt (mapname + "ClearTime", 0);
			StringBuilder timebuilder = new StringBuilder ();
			// Turns seconds into "0M:SS"; for example, 125 gives minute 2, second1 0 and second2
			// 5, which makes "02:05".
			int minute = time / 60;
			int second1 = time % 60 == 0 ? 0 : time%60 / 10;
			int second2 = time % 60 == 0 ? 0 : time%60 - second1 *10;
			timebuilder.Append ("0");
			timebuilder.Append (minute);
			timebuilder.Append (":");
			timebuilder.Append (second1);
			timebuilder.Append (second2);
			cleartime = timebuilder.ToString ();
		}
	}


	public void OnTwitter () {
		StartCoroutine("OnButton");
	}

	IEnumerator OnButton()
	{
		AudioController.Play ("決定音");
		
		WWWForm form = new WWWForm();
		// Only a cleared map on Result sends com=1 with the map and time. Scenes not listed here
		// send no com field.
		if(Application.loadedLevelName == "Result")
		{
			if(clearflag)
			{
				form.AddField("com", 1);
				form.AddField("mapname", mapname);
				form.AddField("cleartime", cleartime);
			}
			else form.AddField("com", 0);
		
		}
		else if(Application.loadedLevelName == "StageSelect" || Application.loadedLevelName == "Title")
		{
			form.AddField("com", 0);
		}
		WWW www = new WWW(get_message_url, form);
		
		yield return www;

		// The server's reply becomes the tweet text after URL escaping. On failure only the error
		// is logged.
		if (www.isDone && string.IsNullOrEmpty(www.error))
		{
			Debug.Log (www.text);	
			
			//スキーム
			string format = "https://twitter.com/intent/tweet?&text={0}";
		
			//URLエンコードしたものを元の文字列に結合する
			string url = string.Format( format, WWW.EscapeURL(www.text) );
			
			//URLを開く
			Application.OpenURL( url );
		
		}
		else
		{
			Debug.Log(www.error);
		}
	}

	void OnDestroy () {

	}

	IEnumerator Shere()
	{
		// The screenshot is later shared from persistentDataPath under the same file name.
		Application.CaptureScreenshot("image.png");
		
		WWWForm form = new WWWForm();
		if(Application.loadedLevelName == "Result")
		{
			form.AddField("com", 1);
		}
		else if(Application.loadedLevelName == "Title")
		{
			form.AddField("com", 0);
		}
		using (WWW www = new WWW(get_message_url, form))
		{
			yield return www;

			if (www.isDone && string.IsNullOrEmpty(www.error))
			{
				
				SocialConnector.Check();
				Debug.Log("Flag = " + SocialConnector.Flag);
				Debug.Log("www.text = " + www.text);	
				
				SocialConnector.Share(www.text, string.Empty, (Application.persistentDataPath + "/image.png"));
			}
		}
		
	
	}
}
