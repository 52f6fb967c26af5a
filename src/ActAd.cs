/*
 * Decides once in Awake whether an external web-view ad may be shown and keeps the answer in View.
 * An installed package named by the "actadPackage" preference rules the ad out; otherwise a random
 * roll is compared with "actadRate". Display and Close switch the ad frame and the optional web
 * view, and Close also brings back the AdManager banner when "adEnable" is "adon".
 */
using UnityEngine;

public class ActAd : MonoBehaviour {

	public AdManager admanager;
	public GameObject frame;
	public ActWebView actwebview;

	private float delay_time;						//次動画を出し続ける時間
	private int rate;							//広告を出す確率
	private string installed;						//インストール済みのアプリ
	private string adenable;						//広告を一般的に見せるかどうか

	public bool View { get; private set; }						//ビューの表示判定

	void Awake()
	{
		//広告を出す確率取得
		this.rate = PlayerPrefs.GetInt("actadRate",10);
		//インストールされているかチェックするアプリの取得
		this.installed = PlayerPrefs.GetString("actadPackage",string.Empty);
		//広告を常設しているかどうか
		adenable = PlayerPrefs.GetString("adEnable","adoff");
		//外部の広告を出せるかどうかの結果を返す
		View = ableDisplay();
	}
	// Use this for initialization
	void Start () {
	
	}

	bool ableDisplay(){
		Debug.Log("ActAd: =========================================" + PlayerPrefs.GetString("actadPackage","-"));
		InstallCheckPlugin instalchk = this.gameObject.AddComponent<InstallCheckPlugin>();
		if(instalchk.isInstalled(this.installed))
		{
			Debug.LogWarning("ActAd: already installed : package="+this.installed);
			return false;
		}
		// Integer Random.Range excludes its maximum, so the roll is 1 to 9. The default rate of 10
		// always passes, while a rate of 3 passes only on 1 or 2.
		if(Random.Range(1,10) < this.rate)
		{
			Debug.Log("ActAd: Display OK");
			return true;
		}else{
			Debug.Log("ActAd: dont Displayed");
			return false;
		}
	}

	//外部ビュー広告を表示
	public void Display()
	{
		Debug.Log("ActAd:  Display start!!!!!!!");
		if(actwebview!=null){
			actwebview.visible = true;
		}
		frame.SetActive(true);
	}
	//外部ビュー広告を非表示
	public void Close()
	{
		Debug.Log("ActAd:  Close start!!!!!!!");
		if(actwebview!=null){
			actwebview.visible = false;
		}
		frame.SetActive(false);
		if(adenable=="adon"&&admanager!=null){
			admanager.AdShowBanner();
		}
	}
	
}
