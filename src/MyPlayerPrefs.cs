/*
 * Caches preferences in memory in a Hashtable and persists them through Unity's PlayerPrefs only
 * on Flush. Every value is stored as a string. A KeysInfo entry lists each key with a
 * two-character suffix that names its type. The static constructor reads that list back and parses
 * each string into int, float, bool or string. Setters and defaulting getters mark the table as
 * changed, so Flush rewrites the values and KeysInfo. Flush always calls PlayerPrefs.Save. Typed
 * getters cast the boxed value, so reading with the wrong type throws.
 */
using UnityEngine;
using System.Collections;

public static class MyPlayerPrefs
{
	//ハッシュテーブル
	private static Hashtable playerPrefsHashtable;

	//キーの変化
	private static bool hashTableChanged;

	//Enumでキーの種類を分類させるか
	private static string Integer;
	private static string Float;
	private static string Boolean;
	private static string String;
	
	/*--------------------------------------------  */
	static MyPlayerPrefs()
	{
		playerPrefsHashtable = new Hashtable();
		hashTableChanged = false;
	
		// These suffixes are appended to key names in KeysInfo. They must stay two characters long
		// because loading strips exactly two.
		Integer		= "_i";
		Float		= "_f";
		Boolean		= "_b";
		String		= "_s";
	
		//キー情報をロード
		string keyString = PlayerPrefs.GetString("KeysInfo", string.Empty);
	
		// With no KeysInfo the table starts empty; PlayerPrefs values that are not listed there
		// are not loaded.
		if ( keyString != string.Empty)
		{
			string[] keys = keyString.Split(',');
		
			foreach (string element in keys)
			{
				// An entry shorter than two characters throws here. "score_i" gives suffix "_i"
				// and key "score".
				string suffix = element.Substring( element.Length - 2 );
				string key = element.Substring( 0, element.Length - 2 );
			
	            if(suffix == Integer)
	            {
	                // Values are read with GetString because Flush stores every type as text.
	                // Convert.ToInt32 throws if the stored text is not a number.
	                string value = PlayerPrefs.GetString(key,"0");
	                playerPrefsHashtable.Add(key,System.Convert.ToInt32(value));
	            }
	            else if(suffix == Float)
	            {
	                string value = PlayerPrefs.GetString(key,"0.0");
	                playerPrefsHashtable.Add(key,System.Convert.ToSingle(value));
	            }
	            else if(suffix == Boolean)
	            {
	                string value = PlayerPrefs.GetString(key,"False");
	                // Only the exact text True gives true, which matches what bool.ToString writes
	                // in Flush; anything else loads as false.
	                if(value == "True")
	                {
	                    playerPrefsHashtable.Add(key,true);
	                }
	                else
	                {
	                    playerPrefsHashtable.Add(key,false);
	                }
	            }
	            else if(suffix == String)
	            {
	                string value = PlayerPrefs.GetString(key,string.Empty);
	                playerPrefsHashtable.Add(key,value);
	            }
			}
		}
	}
	/*--------------------------------------------  */
	
	/// <summary>
	/// Loads the key.
	/// 鍵が見つかるかどうか
	/// </summary>
	public static bool HasKey(string key)
	{
		return playerPrefsHashtable.ContainsKey(key);
	}
	/*--------------------------------------------  */

	/// <summary>
	/// Sets the string.
	/// ハッシュテーブルに登録する
	/// </summary>
	public static void SetString(string key, string value)
	{
		// Adding a key and overwriting one have the same effect here; nothing reaches PlayerPrefs
		// until Flush.
		if(!playerPrefsHashtable.ContainsKey(key))
		{
			playerPrefsHashtable.Add(key,value);
		}
		else
		{
			playerPrefsHashtable[key] = value;
		}
	
		hashTableChanged = true;
	}
	
	/// <summary>
	/// Sets the int.
	/// ハッシュテーブルに登録する
	/// </summary>
	public static void SetInt(string key, int value)
	{
		if(!playerPrefsHashtable.ContainsKey(key))
		{
			playerPrefsHashtable.Add(key,value);
		}
		else
		{
			playerPrefsHashtable[key] = value;
		}
		
		hashTableChanged = true;
	}
	
	/// <summary>
	/// Sets the float.
	/// ハッシュテーブルに登録する
	/// </summary>
	public static void SetFloat(string key, float value)
	{
		if(!playerPrefsHashtable.ContainsKey(key))
		{
			playerPrefsHashtable.Add(key,value);
		}
		else
		{
			playerPrefsHashtable[key] = value;
		}
		
		hashTableChanged = true;
	}
	
	/// <summary>
	/// Sets the boolean.
	/// ハッシュテーブルに登録する
	/// </summary>
	public static void SetBoolean(string key, bool value)
	{
		if(!playerPrefsHashtable.ContainsKey(key))
		{
			playerPrefsHashtable.Add(key,value);
		}
		else
		{
			playerPrefsHashtable[key] = value;
		}
		
		hashTableChanged = true;
	}
	
	/// <summary>
	/// Gets the string.
	/// 
	/// </summary>
	public static string GetString(string key)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			// Any stored type is returned through ToString, so an int 5 gives the string 5. A
			// missing key gives null and is not added.
			return playerPrefsHashtable[key].ToString();
		}
		else
			return null;
	}
	
	/// <summary>
	/// Gets the string.
	/// 
	/// </summary>
	public static string GetString(string key, string defaultValue)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			return playerPrefsHashtable[key].ToString();
		}
		else
		{
			// Unlike the one-argument overload, a missing key is stored with the default and
			// marked as changed, so the next Flush persists it.
			playerPrefsHashtable.Add(key,defaultValue);
			hashTableChanged = true;
			return defaultValue;
		}
	}
	

	/// <summary>
	/// Gets the int.
	/// 
	/// </summary>
	public static int GetInt(string key)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			// The unboxing cast needs the stored object to be an int; a float or a string under
			// this key throws InvalidCastException.
			return (int)playerPrefsHashtable[key];
		}
		else
			return 0;
	}
	
	/// <summary>
	/// Gets the int.
	/// 
	/// </summary>
	public static int GetInt(string key, int defaultValue)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			return (int) playerPrefsHashtable[key];
		}
		else
		{
			playerPrefsHashtable.Add(key,defaultValue);
			hashTableChanged = true;
			return defaultValue;
		}
	}
	
	/// <summary>
	/// Gets the float.
	/// 
	/// </summary>
	public static float GetFloat(string key)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			// A value stored by SetInt cannot be read here, because unboxing an int as float
			// throws.
			return (float)playerPrefsHashtable[key];
		}
		else
			return 0.0f;
	}
	
	/// <summary>
	/// Gets the float.
	/// 
	/// </summary>
	public static float GetFloat(string key, float defaultValue)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			return (float) playerPrefsHashtable[key];
		}
		else
		{
			playerPrefsHashtable.Add(key,defaultValue);
			hashTableChanged = true;
			return defaultValue;
		}
	}
	
	/// <summary>
	/// Gets the boolean.
	/// 
	/// </summary>
	public static bool GetBoolean(string key)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			return (bool)playerPrefsHashtable[key];
		}
		else
			return false;
	}
	
	/// <summary>
	/// Gets the boolean.
	/// 
	/// </summary>
	public static bool GetBoolean(string key, bool defaultValue)
	{
		if(playerPrefsHashtable.ContainsKey(key))
		{
			return (bool) playerPrefsHashtable[key];
		}
		else
		{
			playerPrefsHashtable.Add(key,defaultValue);
			hashTableChanged = true;
			return defaultValue;
		}
	}
		
	/// <summary>
	/// Sets the value.
	/// どんな型でも放り込むだけ
	/// </summary>
	public static void SetValue< Type >( string arg_key, Type arg_value )
	{
		// Any type can be stored. Flush writes values that are not int, float or bool with
		// ToString and tags them as strings, so after a reload they come back as strings.
		if( playerPrefsHashtable.ContainsKey( arg_key ) == false )
		{
			playerPrefsHashtable.Add( arg_key, arg_value );
		}
		else
		{
			playerPrefsHashtable[ arg_key ] = arg_value;
		}
		
		hashTableChanged = true;
	}
	
	/// <summary>
	/// Gets the value.
	/// 
	/// </summary>
	public static Type GetValue< Type >( string arg_key, Type arg_default_value )
	{
		if( playerPrefsHashtable.ContainsKey( arg_key ) == true )
		{
			// The cast must match the stored runtime type. After a reload, values are only int,
			// float, bool or string.
			return (Type)playerPrefsHashtable[ arg_key ];
		}
		else
		{
			playerPrefsHashtable.Add( arg_key, arg_default_value );
			hashTableChanged = true;
			return arg_default_value;
		}
	}

	/// <summary>
	/// Gets the value.
	/// 
	/// </summary>
	public static Type GetValue< Type >( string arg_key )
	{
		if( playerPrefsHashtable.ContainsKey( arg_key ) == true )
		{
			return (Type)playerPrefsHashtable[ arg_key ];
		}
		else
		{
			// A missing key returns default(Type) without being added, unlike the two-argument
			// overload.
			return default( Type );
		}
	}

	/// <summary>
	/// Deletes the key.
	/// 
	/// </summary>
	public static void DeleteKey(string key)
	{
		// Marks the table changed so the next Flush drops the key from KeysInfo.
		playerPrefsHashtable.Remove(key);
		PlayerPrefs.DeleteKey(key);
		hashTableChanged = true;
	}
	
	/// <summary>
	/// Deletes all.
	/// 
	/// </summary>
	public static void DeleteAll()
	{
		Debug.LogWarning( "PlayerPrefs::DeleteAll()" );
		// Both the cache and PlayerPrefs are cleared, KeysInfo included, so the static load finds
		// nothing on the next start.
		playerPrefsHashtable.Clear();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Flush this instance.
	/// 保存が行えるか
	/// </summary>
	public static void Flush()
	{
		if(hashTableChanged)
		{
			string keys = string.Empty;

			// Every cached key is rewritten, not only the changed ones. For example, score=5 and
			// name=abc produce KeysInfo score_i,name_s, in the Hashtable's enumeration order.
			foreach(object key in playerPrefsHashtable.Keys)
			{
				string suffix = string.Empty;

				object ob = playerPrefsHashtable[key];
				// The checks compare exact types, so long, double and other types fall to the
				// string branch and reload as strings.
				if(ob.GetType() == typeof(int))
				{
					PlayerPrefs.SetString(key.ToString(),ob.ToString());
					suffix = Integer;
				}
				else if(ob.GetType() == typeof(float))
				{
					PlayerPrefs.SetString(key.ToString(), ob.ToString());
					suffix = Float;
				}
				else if(ob.GetType() == typeof(bool))
				{
					PlayerPrefs.SetString(key.ToString(), ob.ToString());
					suffix = Boolean;
				}
				else
				{
					PlayerPrefs.SetString(key.ToString(), ob.ToString() );
					suffix = String;
				}
				if (keys == string.Empty)
					keys = keys + key + suffix;
				else
					keys = keys + "," + key + suffix;
        	}
        
			PlayerPrefs.SetString( "KeysInfo", keys );
		}
    
		// Save runs even when nothing changed, which commits direct PlayerPrefs writes such as the
		// one in DeleteKey.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Shows the table.
	/// 
	/// </summary>
	public static void ShowTable()
	{
		foreach( object key in playerPrefsHashtable.Keys )
		{
			Debug.Log( key + " -> " + playerPrefsHashtable[key] );
		}
	}
}
