/*
 * Serializable sound-effect entry pairing a clip with a 0–1 volume; Length returns the clip's
 * duration in seconds, or 0 when no clip is assigned.
 */
using UnityEngine;

//NOTE: SE用の小クラス
[System.Serializable]
public class SimultaneousSE
{
	//オーディオクリップ
	[SerializeField]private AudioClip clip = null;
	
	//音量
	[MyRange(0f, 1f)]public float volume = 1f;
	
	//プロパティ---------------------------------------
	public AudioClip Clip
	{
		get
		{
			return this.clip;
		}
	}
	
	//Audio長さの取得
	public float Length
	{
		get
		{
			if( this.Clip != null )
			{
				return this.Clip.length;
			} 
			
			return 0;
		}
	}
	//---------------------------------------
}
