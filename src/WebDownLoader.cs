/*
 * Hosts a WebViewObject and turns messages from its page into stage downloads, one at a time.
 * StageDownLoad records the package id, value and name in PlayerPrefs and merges the remaining
 * key=value pairs into DataFile and DownLoad.txt. It then refreshes the stage select, hides the
 * view, and shows a confirmation with cycling dots for about two seconds while the listed buttons
 * are disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class WebDownLoader : MonoBehaviour
{
	private WebViewObject w;
	public StageSelect stageselect;
	public Camera caemra;
	public GameObject downloadok;
	public tk2dTextMesh dot;
	public string url;
	bool now_dl = false;

	/// <summary>
	/// Holds the requested visibility; the setter forwards it to w once Awake has created the view.
	/// </summary>
	private bool _visible;
	public bool withInfo = true;
	public bool autoVisible = true;

	[SerializeField]
	UIButton[] button;

	public bool visible
	{
		get {
			return _visible;
		}
		set {
			_visible = value;
			if (w) {
				w.SetVisibility(_visible);
			}
		}
	}

	void Awake() {
		this.w = gameObject.AddComponent<WebViewObject>();
		w.Init(
			
			cb: (msg) => {
				readFromStageSelect(msg);
			}
		);
		// When PackageID is exactly "100" and "101err" is missing or "true", PackageID is cleared.
		// Setting "101err" to "false" stops this from running on later starts.
		if( PlayerPrefs.GetString( "PackageID" ) == "100" && PlayerPrefs.GetString( "101err", "true" ) == "true" )
		{
			PlayerPrefs.SetString( "PackageID", string.Empty );
			PlayerPrefs.SetString( "101err", "false" );
		}
	}

	private void readFromStageSelect(string text)
	{
		// now_dl drops messages that arrive while a download is in progress.
		if (!this.now_dl) {
				this.now_dl = true;
			Debug.Log("kitayo---------!!!!!!!!!");
			AudioController.Play("決定音");
			StartCoroutine(this.StageDownLoad(text));
		}
	}

	IEnumerator StageDownLoad(string text)
	{
		// Parts are '&'-separated key=value pairs. Part 0 gives the package value, 1 the id and 2
		// the name, and parts from 3 on are data entries. For example, "p=X&id=7&n=Y&a=1" gives id
		// "7" and the entry a=1. Only the text up to a second '=' is kept as the value.
		string[] data = text.Split('&');
		//投降しているステージの番号
		string packageid = PlayerPrefs.GetString( "PackageID", string.Empty );
		Debug.Log ("DownLoad-------->packageid = " + packageid);
		// A new id is added and the list is re-sorted as numbers, e.g. "3,12" plus "7" gives
		// "3,7,12". An id that is not an integer is dropped from the list.
		if(System.Array.IndexOf( packageid.Split( ',' ), data[1].Split('=')[1] ) < 0)
		{
			// An id already in the list skips this whole block, so its Package_ and PackageName_
			// values stay as they were.
			PlayerPrefs.SetString( "PackageID", packageid == string.Empty ? data[1].Split('=')[1] : packageid + "," + data[1].Split('=')[1] );
			PlayerPrefs.SetString( "Package_"+data[1].Split('=')[1], data[0].Split('=')[1] );
			PlayerPrefs.SetString( "PackageName_"+data[1].Split('=')[1], data[2].Split('=')[1] );
			string[] packageids = PlayerPrefs.GetString( "PackageID" ).Split( ',' );
			List <int> temp = new List<int>();
			int n;
			for( int i = 0; i < packageids.Length; ++ i )
				if( int.TryParse( packageids[ i ], out n ) ) temp.Add( n );
			temp.Sort();
			for( int i = 0; i < temp.Count; ++ i )
							Debug.Log( temp[ i ] );
			StringBuilder ids = new StringBuilder();
			for( int i = 0; i < temp.Count; ++ i )
			{
				ids.Append( temp[ i ] );
				ids.Append( "," );
			}
			string id = ids.ToString().TrimEnd( ',' );
			PlayerPrefs.SetString( "PackageID", id );
		}
		yield return null;
		List<string> tempdata = new List<string>();
		string plitext = string.Empty;
		string path = Application.persistentDataPath + "/DownLoad.txt";
		StringBuilder plidata = new StringBuilder();
		// With no existing file, plitext stays empty and every entry is written as a new line.
		if(DataFile.FileExists(path))
		{
			using(StreamReader reader = new StreamReader(path, Encoding.UTF8))
			{
				try
				{
					// File lines whose key matches an incoming key are replaced; other lines are
					// kept. The matched keys are not appended again below.
					while (reader.Peek() >= 0) 
					{
						string buff = reader.ReadLine();
						for( int i = 3; i < data.Length; ++ i )
						{
							string key = data[ i ].Split('=')[ 0 ];
							string value = data[ i ].Split('=')[ 1 ];
							string pli_key = buff.Split('=')[ 0 ];
							if( pli_key == key )
							{
								tempdata.Add( key );
								buff = key + "=" + value;
							}
						}
						plidata.AppendLine( buff );
						plitext = plidata.ToString().TrimEnd( ',' );
					}
				}
				catch(FileNotFoundException e)
				{
					Debug.LogWarning(e.ToString());
					yield break;
				}
			}
		}
		StringBuilder adddata = new StringBuilder();
		string addtext = string.Empty;
		for( int i = 3; i < data.Length; ++ i )
		{
			string key = data[ i ].Split('=')[ 0 ];
			string value = data[ i ].Split('=')[ 1 ];
			// Every entry reaches DataFile.SetData, whether it replaced a file line or is new.
			DataFile.SetData( key, value );
			if( tempdata.Contains( key ) )
				continue;
			adddata.Append( key );
			adddata.Append( "=" );
			adddata.AppendLine( value );
		}
		addtext = adddata.ToString().TrimEnd( ',' );
		// Merged file lines come first, then the new entries. A file holding "a=1" plus incoming
		// a=2 and b=5 becomes "a=2" followed by "b=5".
		string newdata = plitext + addtext;
		DataFile.DownLoadCreate( path, newdata );
		yield return null;
		stageselect.OnDownLoadPage();
		this.Hide();
		stageselect.NewStageCreate();
		yield return null;
		this.downloadok.SetActive( true );
		for( int i = 0; i < this.button.Length; ++ i )
			this.button[ i ].isEnabled = false;
		yield return null;
		float addtime = 0;
		int frame = 0;
		// Loops until more than 2 seconds of scaled time have passed. Every fifth frame adds a
		// dot, and a fourth dot clears the text, so starting empty it cycles through one to three
		// dots.
		while( addtime <= 2.0f )
	{
			addtime += Time.deltaTime;
			++ frame;
			if( frame % 5 == 0 )
			{
				this.dot.text += ".";
				if( this.dot.text.Length >= 4 )
					this.dot.text = string.Empty;
			}
			yield return null;
		}
		yield return null;
		for( int i = 0; i < this.button.Length; ++ i )
			this.button[ i ].isEnabled = true;
		this.downloadok.SetActive( false );
		yield return null;
		// Only now can the next page message start a download.
		this.now_dl = false;
		yield return null;
	}
	
	void Start() {
	}
	public void SetMargin(int left, int top, int right, int bottom)
	{
		w.SetMargins(left, top, right, bottom);
	}
	
	/// <summary>
	/// The view is made visible either way, but a page loads only for non-empty data, so Show()
	/// alone reveals the current page.
	/// </summary>
	public void Show(string data = "")
	{
		visible = true;
		Debug.Log (url + data);
		//一旦サーバーからデータ取ってくる
		if(data !=string.Empty)
			this.w.LoadURLWithData( url + data );
	}
	
	public void Hide()
	{
		visible = false;
	}
}
