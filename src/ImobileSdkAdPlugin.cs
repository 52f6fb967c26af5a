/*
 * Places a native Android banner through a Java plugin object, with margins worked out from the
 * screen size or from a scene sprite. ImobileBannerCreate swaps in the tablet ids unless Device is
 * Mobile. It picks margins by the GameObject's own name (imobileAdBanner for 320×50,
 * imobileAdBigBanner for 300×250) and by the chosen position. It then creates the plugin, sets the
 * margins and optionally shows the banner. Show, SetMargins, SetVisibility and OnDestroy do
 * nothing until Init has made the plugin.
 */
using UnityEngine;

public class ImobileSdkAdPlugin : MonoBehaviour {
	/**
	 * 表示位置指定
	 */
	enum DisplayPosition{
		Top_Center = 0,
		Top_Right = 1,
		Top_Left = 2,
		Bottom_Center = 3,
		Bottom_Right = 4,
		Bottom_Left = 5,
		Custom = 6,
		
	}

	[SerializeField] DisplayPosition displayposition;

	public string publisher_id;
	
	public string media_id;
	public string spot_id;
	
	public string media_id_Tab;
	public string spot_id_Tab;
	
	private int x;
	private int y;
	private int left ;       
	private int top ;
	private int right;
	private int bottom;
	//自動表示
	public bool automaticDisplay;           
	
	
	/// <summary>
	/// Created by Init and null until then, which the guard in each call relies on.
	/// </summary>
	AndroidJavaObject plugin;
	
	void Start()
	{
	}
	
	//==================================================
	//表示位置を取得し広告表示
	//==================================================
	//端末判別
	public void ImobileBannerCreate (string TargetBannerBaseName) {
		
		
		float BannerDpiRatio = PlayerPrefs.GetFloat("DpiRatio");
		float BannerWebDpiRatio = PlayerPrefs.GetFloat("WebDpiRatio");
		
		string BannerDevice = PlayerPrefs.GetString("Device");
		
		
		// Any Device value other than Mobile selects the tablet ids, and the phone ids on this
		// instance are overwritten.
		if(BannerDevice != "Mobile")
		{
			media_id = media_id_Tab;
			spot_id = spot_id_Tab;
		}
		
		if(transform.name == "imobileAdBanner")
		{
		switch(displayposition)
			{
				case DisplayPosition.Top_Center:
					// The banner width is 320 scaled by WebDpiRatio, and left centres it; e.g. a
					// width of 720 and a ratio of 2 give (720 − 640) × 0.5 = 40.
					left = (int)((Screen.width - 320 * BannerWebDpiRatio) * 0.5f);
					break;
				case DisplayPosition.Top_Right:
					left = (int)(Screen.width - 320 * BannerWebDpiRatio );
					break;
				// Top_Left sets nothing, so the margins keep their field values, which are 0
				// unless an earlier call set them.
				case DisplayPosition.Top_Left:
					break;
				case DisplayPosition.Bottom_Center:
					// Bottom rows put the top margin one scaled 50-pixel banner height above the
					// screen bottom, e.g. 1280 − 100 = 1180 at a ratio of 2.
					top = (int)(Screen.height - 50 * BannerWebDpiRatio);
					left = (int)((Screen.width - 320 * BannerWebDpiRatio) * 0.5f);
					break;
				case DisplayPosition.Bottom_Right:
					top = (int)(Screen.height - 50 * BannerWebDpiRatio);
					left = (int)(Screen.width - 320 * BannerWebDpiRatio );
					break;
				case DisplayPosition.Bottom_Left:
					top = (int)(Screen.height - 50 * BannerWebDpiRatio);
					break;
				case DisplayPosition.Custom:
					
					if(GameObject.Find(TargetBannerBaseName) != null)
					{
						Debug.Log(TargetBannerBaseName+"== Found");
						GameObject BannerBase = GameObject.Find(TargetBannerBaseName);
						
						left = (int)Camera.main.WorldToScreenPoint (new Vector3(BannerBase.renderer.bounds.min.x,0,0)).x;       
						top = (int)(Screen.height - Camera.main.WorldToScreenPoint (new Vector3(0,BannerBase.renderer.bounds.max.y,0)).y) ;
						// Right and bottom leave room for half the sprite's untrimmed size, scaled
						// by WebDpiRatio, measured from left and top.
						right = Screen.width - (left + (int)(BannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.x * 0.5 * BannerWebDpiRatio ));
						bottom = Screen.height - (top + (int)(BannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * 0.5 * BannerWebDpiRatio));
						
						
						Debug.Log(TargetBannerBaseName+"== CreateOK");
					}else{
						Debug.Log(TargetBannerBaseName+" == NotFound");
					}
					break;
			}
		}else if(transform.name == "imobileAdBigBanner"){
			// Only Top_Center, Bottom_Center and Custom are handled for the big banner; any other
			// position leaves the margins unchanged.
			switch(displayposition)
			{
				case DisplayPosition.Top_Center:
					left = (int)((Screen.width -  300 * BannerWebDpiRatio) * 0.5f);
				break;
			case DisplayPosition.Bottom_Center:
				top = (int)(Screen.height - 250 * BannerWebDpiRatio);
				left = (int)((Screen.width -  300 * BannerWebDpiRatio) * 0.5f);
			break;
			case DisplayPosition.Custom:
					if(GameObject.Find(TargetBannerBaseName) != null)
					{
						Debug.Log(TargetBannerBaseName+"== Found");
						GameObject BannerBase = GameObject.Find(TargetBannerBaseName);
						
						left = (int)((Screen.width -  300 * BannerWebDpiRatio) * 0.5f);
						// Top comes from the sprite's top edge in bottom-up screen y and is
						// flipped below into a distance from the top edge; right is not assigned
						// in this branch.
						top = (int)Camera.main.WorldToScreenPoint (new Vector3(0,BannerBase.renderer.bounds.max.y,0)).y;
						
						top = (Screen.height - top );
						
						
						

						bottom = Screen.height - (top + (int)(BannerBase .GetComponent<tk2dSprite>().GetUntrimmedBounds().size.y * 0.5 * BannerWebDpiRatio));
					
						
						Debug.Log(TargetBannerBaseName+"== CreateOK");
					}else{
						Debug.Log(TargetBannerBaseName+" == NotFound");
					}
				break;
				
			}
		}
		// Init must come before SetMargins, which returns without effect while plugin is null.
		Init();
		SetMargins (left, top,right, bottom);
		//広告表示
		if(automaticDisplay){
			//Showすると不安定なので0.01秒遅延
			Invoke("Show",0.01f);
		}
	}
	
	//==================================================
	//アンドロイド呼び出し
	//==================================================	
	public void Init(){
		
		plugin = new AndroidJavaObject("com.nra.unityplugin.ad.imobilesdk.imobilePlugin");
		// Arguments go in publisher, spot, media order, and each call creates a new Java object.
		plugin.Call ("Init", publisher_id, spot_id, media_id);
	}
	
	public void OnDestroy(){
		if(plugin == null)
			return;
		
		plugin.Call("Destroy");
	}
	
	public void Show() {
		if (plugin == null)
			return;
		
		plugin.Call("Show");
	}
	
	public void SetMargins (int left,int top,int right,int bottom) {
		if (plugin == null)
			return;
		plugin.Call("SetMargins" , left, top, right, bottom);
	}
	
	public void SetVisibility(bool v) {
		if (plugin == null)
			return;
		Debug.Log("ImobileSdkAdPlugin==SetVisibility=="+v);
		plugin.Call("SetVisibility" , v);
	}
}
