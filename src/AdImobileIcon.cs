/*
 * Creates a single native icon ad through the iMobile Android call, placed and sized from the
 * screen rectangle of a named scene object. ImobileIconOn picks the tablet ids when Device is
 * Tablet and converts the object's bounds into pixel positions scaled by DpiRatio. It then stores
 * the returned view id, which Show and Hide pass back, so ImobileIconOn must run before either.
 */
using UnityEngine;

public class AdImobileIcon : MonoBehaviour {
	
	public int adViewAndroidId ;
	public int adViewIosId ;
	
	
	private GameObject Adobject;
	
	private int iconsize;
	private float IconRatio;

	
	// Spot
	public int publisherId ;         
	
	public int mediaId ;        
	public int spotId ;  

	public int mediaIdTab;
	public int spotIdTab;

	//広告表示位置
	private int left;       
	private int top;
	private int right;
	private int bottom;
	private int width;
	private int height;
	public bool automaticDisplay;        
	
	void Awake() {
		
	}

	// Use this for initialization
	void Start () {
	}

	
	public void ImobileIconOn(string TargetIconBaseName)
	{
		Debug.Log("dev___ImobileIcon===On");
		
				IconRatio = PlayerPrefs.GetFloat("DpiRatio");
		Debug.Log("IconRatio=="+IconRatio);
		Debug.Log("Device=="+PlayerPrefs.GetString("Device"));
		
		//spotidの切り替え
		if(PlayerPrefs.GetString("Device") == "Tablet")
		{
			// This overwrites the phone ids on the component, so later calls on the same instance
			// keep using the tablet ids.
			mediaId = mediaIdTab;
			spotId = spotIdTab;
		}
		
		
		if(GameObject.Find(TargetIconBaseName) != null)
		{
			
			//オブジェクト取得
			Adobject = GameObject.Find(TargetIconBaseName);
			
			//表示位置取得
			left = (int)(Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.min.x,0,0)).x * IconRatio);       
			top = (int)(Camera.main.WorldToScreenPoint (new Vector3(0,Adobject.renderer.bounds.max.y,0)).y * IconRatio);
			right = (int)(Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.max.x,0,0)).x * IconRatio);
			bottom = (int)(Camera.main.WorldToScreenPoint (new Vector3(0,Adobject.renderer.bounds.min.y,0)).y * IconRatio);
			
			// Turns the bottom-up screen y of the top bound into a distance from the top edge;
			// e.g. a height of 960, a ratio of 1.0 and a top y of 860 give 100.
			top = (int)((Screen.height * IconRatio)- top);
			// The icon is square: this width is passed below as both width and height.
			iconsize = right - left;
			
			
			Debug.Log("dev__imobileiconsize"+iconsize);
			
			//ラインパラメータ作成
			iMobileIconParams_Android _params = new iMobileIconParams_Android();
			///-----アイコン表示数
			_params.iconNumber = 1;
			
			///-----アイコンサイズ(true)
			_params.iconSize = iconsize;
			
			
			
			// 注意！----------------(以下true限定)
			///-----アイコン配置
			_params.iconGravity = "CENTER";
			
			///-----アイコン間の余白
			_params.iconSpaceMargin = -20;
			
			///-----アイコン左マージン値
			_params.iconMarginLeft = -17;
			
			///-----アイコン上マージン値
			_params.iconMarginTop = 0;
			
			///-----アイコン右マージン値
			_params.iconMarginRight = 0;
			
			///-----アイコン下マージン値
			_params.iconMarginBottom = 0;
			
			///-----アイコン繋げるモード
			_params.iconJustify = false;
			
			///-----アイコン文字表示モード
			_params.iconTitleEnable = false;
			
			
			//ラインプラグイン表示
			Debug.Log("Imobile_android_icon_Create!!");
			// The returned id is what Show and Hide use; if the base object is not found this line
			// is skipped, and the id keeps its previous value.
			adViewAndroidId = iMobile.createIMobileAdIconView_Android(mediaId,spotId,left,top,iconsize,iconsize,_params);
			Debug.Log("dev__adViewAndroidId"+adViewAndroidId);
		}
		else
		{
			Debug.Log("dev___ImobileIcon=="+TargetIconBaseName+"==NotFound!!!");
		}
	}
	
	public void Show(){
		iMobile.showIMobileAdView(adViewAndroidId);
	}
	
	public void Hide(){
		iMobile.hideIMobileAdView(adViewAndroidId);
	}
}
