/*
 * Builds a query-style string from the stored hash, OS, version and retry count, encrypts it with
 * Crypt.Encrypt, and posts it as form field d to a registration URL when transmission is set.
 * Start runs DataCreate by itself when auto is set. Awake must run first so that the bundle
 * segment of the URL is replaced by Constans.Bundle. The device activity indicator is shown around
 * the send and stopped afterwards whether or not the post succeeded.
 */
using UnityEngine;
using System.Collections;

public class DataTransmission : MonoBehaviour 
{
	public Result result;
	public bool transmission;										//送信するかしないか
	public bool auto;												//自動で送るかどうか

	string member_check_url = "http://game-portal.example/bundle/regist_info.php?";
	
	private void Awake()
	{
		member_check_url = member_check_url.Replace( "bundle", Constans.Bundle );
	}
	
	private IEnumerator Start()
	{
		if( auto == true )
		{
			yield return StartCoroutine( "DataCreate" );
		}
	}

	public IEnumerator DataCreate()
	{
		//送信データ作り
		System.Text.StringBuilder data = new System.Text.StringBuilder();
		data.Append( "hash=" );
		// A missing hash falls back to the twelve-zero default, so the payload is built even
		// before any hash has been stored.
		data.Append( PlayerPrefs.GetString( "hash", "000000000000" ) );
		data.Append( "&os=" );
		data.Append( Constans.OS );
		data.Append( "&version=" );
		data.Append( Constans.バージョン );
		data.Append( "&RetryCnt=" );
		data.Append( PlayerPrefs.GetInt( "RetryCnt", 0 ).ToString() );

		Debug.Log( data.ToString() );
		//データを暗号化する
		string data_crypt = Crypt.Encrypt( data.ToString() );
		
		//『クルクル』処理を開始
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		
		//送信するか
		if( transmission )
		{
			//送信
			yield return StartCoroutine( Transmission( data_crypt ) );
		}
		
		//『クルクル』処理を終える
		Handheld.StopActivityIndicator();
		
		yield return null;
	}
	
	/// <summary>
	/// Transmission the specified arg_cryptdata.
	/// データを送信
	/// </summary>
	/// <param name="arg_cryptdata">Arg_cryptdata.</param>
	private IEnumerator Transmission( string arg_cryptdata )
	{
		Debug.Log( "DataTransmission::Transmission" );
		
		//送信データ作り
		WWWForm form = new WWWForm();
		form.AddField("d", arg_cryptdata );
		
		//courutineで送信を行う
		using ( WWW www = new WWW( member_check_url,form ) )
		{
			yield return www;
			
			if ( www.isDone && string.IsNullOrEmpty( www.error ) )
			{
				Debug.Log ( "成功 : " + www.text );
			}
			else
			{
				Debug.LogWarning ( "エラー : " + www.error );
			}
		}
	}
}
