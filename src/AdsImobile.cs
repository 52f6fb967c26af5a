using UnityEngine;
#if UNITY_ANDROID || UNITY_IOS
#endif

public class AdsImobile : MonoBehaviour {
	
	private string gameobjectName;
	public string publisherId;
	public string mediaid;
	public string spotid;
	
	private bool ShowFlg=false;
	
	void Awake() {
		gameobjectName = this.gameObject.name;               
		IMobileSdkAdsUnityPlugin.addObserver(gameobjectName); 
		IMobileSdkAdsUnityPlugin.register(publisherId, mediaid, spotid);
		IMobileSdkAdsUnityPlugin.start(spotid);

                 
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void Disp(){
		Debug.Log("IMobileSdkAdsUnityPlugin.show==ID=="+spotid);
		IMobileSdkAdsUnityPlugin.show(spotid);
		Debug.Log("IMobileSdkAdsUnityPlugin.show!!!");

	}
	
	void OnApplicationPause(bool Pause ){
	}
	
	////
	////コールバック
	////
	///-----imobileSdkAdsDidReadyWithValueメソッドが実行された時
	void imobileSdkAdsDidReadyWithValue(string value){
		Debug.Log("imobileSdkAdsSpotDidReady:" + value);
	}
	
	///-----imobileSdkAdsSpotDidFailWithValueメソッドが実行された時
	void imobileSdkAdsSpotDidFailWithValue(string value){
		Debug.Log("imobileSdkAdsSpotDidFail:" + value);
	}
	
	///-----imobileSdkAdsSpotIsNotReadyメソッドが実行された時
	void imobileSdkAdsSpotIsNotReady(string value){
		Debug.Log("imobileSdkAdsSpotIsNotReady:" + value);
	}
	
	///-----imobileSdkAdsSpotDidClickメソッドが実行された時
	void imobileSdkAdsSpotDidClick(string value){
		Debug.Log("imobileSdkAdsSpotDidClick:" + value);
	}
	
	///-----imobileSdkAdsSpotDidCloseメソッドが実行された時
	void imobileSdkAdsSpotDidClose(string value){
		Debug.Log("dev_imobileSdkAdsSpotDidClose:" + value);
	}
}
