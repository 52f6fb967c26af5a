using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

/// <summary>
/// All loads and saves share this one static map, so every DataFile instance sees the same data.
/// </summary>
public class DataFile : MonoBehaviour
{
	private static Dictionary<string, string> mapinfo = new Dictionary<string, string>(); //マップ情報

	public static void StageDL(TextAsset data_text )
	{
		// Trailing newlines, spaces and commas are stripped first so the last split line is not
		// empty. Every line must hold an '=', or index [1] throws.
		string data = data_text.text.TrimEnd( new char[]{'\n',' ',','} );
		
		string[] Result_split = data.Split ( new char[]{'\n'} );

		for (int i = 0; i < Result_split.Length; i++) 
		{
			string command = Result_split[i].Split('=')[0];
			// Only the text between the first and second '=' is kept, so "a=b=c" stores "b".
			string d =  Result_split[i].Split('=')[1];

			// This overload does not clear the map, so a key already loaded earlier makes Add
			// throw.
			mapinfo.Add (command, d);	
		}
	}

	public static IEnumerator StageDL(string path ,string savepath)
	{
		string data = string.Empty;

		using ( WWW www = new WWW( path ) )
		{
			yield return www;
			
			if ( www.isDone && string.IsNullOrEmpty( www.error ) )
			{
				data = www.text;
			}
			else
			{
				// A failed download leaves the save file as it was.
				Debug.LogWarning ( "エラー : " + www.error );
				yield break;
			}
		}

		//セーブファイルを置いておく
		File.WriteAllText( savepath, data, Encoding.UTF8 );

		yield return null; 
	}	
	
	/// <summary>
	/// Files the exists.
	/// </summary>
	/// <returns><c>true</c>, if exists was filed, <c>false</c> otherwise.</returns>
	/// <param name="path">Path.</param>
	public static bool FileExists( string path )
	{
		return File.Exists( path );
	}
	
	/// <summary>
	/// Load the specified path.
	/// </summary>
	/// <param name="path">Path.</param>
	public static bool Load( string path )
	{
		// Returns before mapinfo is cleared, so a missing PreInstalle.txt leaves the earlier data
		// in place.
		if( !File.Exists( path + "/PreInstalle.txt" ) )
		{
			Debug.Log( "File Not Found" );
			return false;
		}
		
		//マップ情報をクリアしておく
		mapinfo.Clear();
		
		using ( StreamReader sr = new StreamReader( path + "/PreInstalle.txt" , Encoding.UTF8 ) )
		{
			try
			{	
				while( sr.Peek() >=0 )
				{
					string s = sr.ReadLine();
					string command =  s.Split('=')[0];
					string d =  s.Split('=')[1];

					mapinfo.Add (command, d);	
				}
			}
			catch( FileNotFoundException e )
			{
				Debug.LogWarning( e.ToString() );
				return false;
			}
			
		}

		// DownLoad.txt is optional and is read into the same map; a key already loaded is replaced.
		if( File.Exists( path + "/DownLoad.txt" ) )
		{
			using ( StreamReader sr = new StreamReader( path + "/DownLoad.txt" , Encoding.UTF8 ) )
			{
				try
				{	
					while( sr.Peek() >=0 )
					{
						string s = sr.ReadLine();
						string command =  s.Split('=')[0];
						string d =  s.Split('=')[1];
						
						mapinfo[command] = d;	
					}
				}
				catch( FileNotFoundException e )
				{
					Debug.LogWarning( e.ToString() );
					return false;
				}
				
			}
		}

		return true;
	}
	
	/// <summary>
	/// Create the specified path.
	/// </summary>
	/// <param name="path">Path.</param>
	public static void Create( string path ,string package = "")
	{
		try
		{
		
			// The sorted copy makes the output come out in key order and leaves mapinfo untouched.
			SortedDictionary<string,string> betterList = new SortedDictionary<string,string>(mapinfo);

			//ファイル内容
			StringBuilder filedata = new StringBuilder();

			//ファイル名を求める
			string file_name = Path.GetFileName( path );
			//ファイル名の拡張子なしの部分を求める
			string file_name_without_extension = Path.GetFileNameWithoutExtension( path );
			
			//ダウンロードファイルの場合
			if( file_name_without_extension == "Download" )
			{
				//ファイル名作成
				filedata.Append( "PackageName=" + "&" );
				// For a file named "Download" with any extension, the output is one '&'-joined
				// line. With {A=1, Map1=x} and package "p" it is
				// "PackageName=&PackageID=&Package=p&A=1".
				filedata.Append( "PackageID=" + "&" );
				filedata.Append( "Package=" + package + "&" );
				
				//ソートを行い、変更した
				foreach (KeyValuePair<string, string> item in betterList) 
				{
					// Case-sensitive: every key containing "Map" is left out of this line.
					if( item.Key.ToString().Contains("Map") == false )
					{
						filedata.Append( item.Key.ToString() );
						filedata.Append( "=" );
						filedata.Append( item.Value.ToString() );
						filedata.Append( "&" );
					}
				}
				
				//ファイルの最後が『&』なので取り除く
				filedata = new StringBuilder( filedata.ToString().TrimEnd( new char[]{'&'} ) );
				
				Debug.Log( filedata.ToString() );

			}
			else
			{
				//ソートを行い、変更した
				foreach (KeyValuePair<string, string> item in betterList) 
				{
					// One key=value per line, the format Load reads back.
					filedata.Append ( item.Key.ToString() );
					filedata.Append ( "=" );
					filedata.AppendLine ( item.Value.ToString() );
				}
			}

			//フォルダ作る用にディレクトリ名を取り除いたパスを作る
			string folder_path = Path.GetDirectoryName( path );
			
			//ディレクトリがなかったら作っておく
			if ( !Directory.Exists( folder_path ) )
				Directory.CreateDirectory( folder_path );

			//マップ情報を書き込む
			File.WriteAllText( path, filedata.ToString(), Encoding.UTF8 );
		}
		catch( IOException e )
		{
			Debug.Log( e.ToString() );
		}
	}
	
	/// <summary>
	/// Downs the load create.
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="data">Data.</param>
	public static void DownLoadCreate( string path ,string data )
	{
		//マップ情報を書き込む
		File.WriteAllText( path, data , Encoding.UTF8 );
		
		// The text is written exactly as passed, and mapinfo is not changed.
		Debug.Log( data.ToString() );
	}
	
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="command">Command.</param>
	public static string GetData(string command)
	{
		//もしもキーが存在したなら
		if( mapinfo.ContainsKey( command ) )
		{
			//キーで検索して値を取得
			return mapinfo[command].ToString();
		}
		
		// A missing key gives an empty string, never null.
		return string.Empty;
	}
	
	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name="command">Command.</param>
	/// <param name="data">Data.</param>
	public static void SetData( string command , string data )
	{
		// Adds or overwrites, so a repeated key never throws here.
		if( !mapinfo.ContainsKey( command ) )
		{	
			//登録する
			mapinfo.Add( command , data );
		}
		else
		{
			//上書きする
			mapinfo[ command ] = data;
		}
	}

	/// <summary>
	/// Lasts the delete.
	/// </summary>
	public void LastDelete(){}
}
