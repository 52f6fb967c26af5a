/*
 * Reads "cpitype" in Start. GameAdButton then opens GameFeat on Android by calling the static show
 * method of its Java controller class with Unity's current activity. The "adcrops" and "wall"
 * branches do nothing.
 */
using UnityEngine;

public class GameAd : MonoBehaviour {

	private string cpitype;

	// Use this for initialization
	void Awake () {
		
		//iTunesで公開しているアプリの場合、ゲームフィードアプリのAppleから払い出されたIDに置き換えてください
		//（Androidのみで配信している場合はIDなしでもかまいません）
	}
	
	public string ios_gamefeat_id = "None";

	// Use this for initialization
	void Start () {
		this.cpitype =PlayerPrefs.GetString("cpitype","gamefeat");
	}

	void GameAdButton()
	{
		// Before Start runs, cpitype is null, so no branch matches.
		if(cpitype=="gamefeat"){
						//１．プログラムからGameFeatを呼び出す
						//１－１．GameAppController.csクラスの呼び出し
						AndroidJavaClass controller = null;
			
						//１－２．GameAppControllerを呼び出し
						controller = new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
			
						//１－３．Unityのアクティビティを取得
						AndroidJavaClass jc 		= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject jo 		= jc.GetStatic<AndroidJavaObject>("currentActivity");

						controller.CallStatic("show", jo);									//２－３　GameFeatを呼び出し
				}else if(cpitype=="adcrops"){
					
				}else if(cpitype=="wall"){
					
				}
	}
}
