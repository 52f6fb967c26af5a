using UnityEngine;
/// <summary>
/// Chooses the ad network for each slot from stored settings and shows or hides ads on demand.
/// Every path is gated by the stored "adEnable" value and the inspector toggles.
/// </summary>
public class AdManager : MonoBehaviour {

	public bool			DebugMode;		// Dubug mode

	private AndroidJavaClass plugin;
    
	// Ad on/off controll toggle
	public bool IconControll;				// Icon Banner on/off toggle
	public bool BannerControll;				// Small Banner on/off toggle
	public bool BigBannerControll;			// Medium Banner on/off toggle

	// Ad set position 
	public string TargetIconBaseName;		// Replacing NendIconPos to Icon
	public string TargetBannerBaseName;		// Replacing NendBannerPos to Small Banner
	public string TargetBigBannerBaseName;	// Replacing NendBigBannerPos to Medium Banner

	// Ad handler setting
	private GameObject	MoreAppBtn;
	private GameObject	TargetIconBase;			// Icon Banner position
	private GameObject	TargetBannerBase;		// Small Banner position
	private GameObject	TargetBigBannerBase;	// Medium Banner position

	// Use banner (components)
	private AdWebViewIcon       adwebviewicon;			// Component AdWebViewIcon script
	private NendAdIcon	        nendadicon;				// Component Nend IconBanner
	private NendAdBanner        nendadbanner;			// Component Nend SibanBanner
	private NendAdBanner        nendmiddlebanner;		// Component Nend MiddleBanner
	private NendAdBanner        nendbigbanner;			// Component Nend BigBanner
	private ImobileSdkAdPlugin	imobileadbigbanner;		// icomponent ImobileSdkAdPlugin script
	private AdImobileIcon       adimobileicon;			// Component AdImobileIcon script
	private ImobileSdkAdPlugin	imobileadbanner;		// Component ImobileSdkAdPlugin script
	private AdsImobile	        adsimobile;			    // Component AdsImobile script
	private AdWebViewBanner		adwebviewbanner;		// Component AdWebViewBanner script
	private AdWebViewBanner		adwebviewfeverbanner;	// Component AdWebViewBanner script
	private AdWebViewBanner		adwebviewbigbanner;		// Component AdWebViewBanner script

	// Ad on/off flag
	private bool		AdFlg;					    // Ad on/off flag
	private bool		IconOnFlg;				    // IconBanner on/off flag
	private bool		BannerOnFlg;			    // SmallBanner on/off flag
	private bool		BigBannerOnFlg;			    // BigBanner on/off flag
	private string		BannerMode;							// Banner string class 
	private string		TitleBannerMode;					// TitleBanner string class
	private string		ResultBannerMode;					// ResultBanner string class
	private string		BigBannerMode;						// BigBanner string class
	private string		IconadMode;							// Icon string class
	private string		bannerpos;							// Banner position

	/// <summary>
	/// Device metrics are measured only once per install. Later launches reuse the stored "Dpi",
	/// "DpiRatio", "WebDpiRatio" and "Device" values.
	/// </summary>
	void Awake(){
		// DPI is obtained from the device and saved
		if (!PlayerPrefs.HasKey ("Dpi")) {
			GetDispInfo ();
		}
		
		// Only the exact string "adon" enables ads. A missing key or any other value turns every
		// ad path off.
		if (PlayerPrefs.GetString ("adEnable") == "adon") {
			this.AdFlg = true;
		} else {
			this.AdFlg = false;
		}

		if (!AdFlg) { 
			// With ads off, the MoreApp button is deactivated so it cannot open a wall. After
			// this, Find no longer sees it, because Find skips inactive objects.
			if (GameObject.Find ("MoreApp")) {
				MoreAppBtn = GameObject.Find ("MoreApp");
				MoreAppBtn.SetActive (false);
			}
		}
		// Start ad Control
		AdControllStart ();
	}

	// Star ad control method 
	void AdControllStart () {

		// icon ad
		if (IconControll && AdFlg) {
			// Each mode string is cached at start. The show and hide methods later switch on these
			// cached values, not on the current stored settings.
			IconadMode = PlayerPrefs.GetString("IconadMode");
			// The flag is set and the controller runs only when the nend placeholder is in the
			// scene. Without it, the mode stays cached but no network is set up, so the show and
			// hide calls later find null components.
			if (GameObject.Find ("AdNendIcon") != null) {
				// IconOnFlg is true when flag enable
				IconOnFlg = true;
				IconController ();
            }
            
		
        }
		// Banner position
		bannerpos = PlayerPrefs.GetString ("BannerPos");

		// normal banner
		if (BannerControll && AdFlg) {
			BannerMode = PlayerPrefs.GetString("BannerMode");
            TitleBannerMode = PlayerPrefs.GetString("TitleBannerMode");
            ResultBannerMode = PlayerPrefs.GetString("ResultBannerMode");
			//  BannerOnFlg is true when flag enable
			if (GameObject.Find ("NendAdBanner") != null) {
				BannerOnFlg = true;
				BannerController ();
			}
		}

		// big banner ad
		if (BigBannerControll && AdFlg) {
			BigBannerMode = PlayerPrefs.GetString("BigBannerMode");
			// when BigBannerOnFlg is true when flag enable
			if (GameObject.Find ("AdNendBigBanner") != null) {
				BigBannerOnFlg = true;
				BigBannerController ();
			}
		}
	}

    private void Start () {
		// Create AndroidJavaclass
		plugin = new AndroidJavaClass ("com.app.supp.shinrun.AdcropsCustomizeDemoActivity");
    }

    void Update() {
		// Ad touch button
        if (Input.touchCount == 0) {
        } else {
            switch (Input.GetTouch(0).phase) {
                case TouchPhase.Began:
                    break;
                case TouchPhase.Moved:
                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                    // Only the first touch is checked, and only when it ends. A release over an
                    // object named "MoreApp" opens the offer wall. The collider must be found by a
                    // 3D raycast from the main camera.
                    Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity)) {
                        if (hit.transform != null) {
							switch (hit.transform.name) {
							case "MoreApp":
								Debug.Log ("MoreApp == ON");
								MoreApp ();
								break;
							}
						}
					}
					break;
				case TouchPhase.Canceled:
					break;
			}
		}
    }

#region "Ad-Method"
	// MoreApp
	// Wall from the JNI (Java-C #) function associated with wall mode
	public void MoreApp(){
		// The wall network comes from the stored "WallMode". An unknown or missing value does
		// nothing.
		switch (PlayerPrefs.GetString ("WallMode")) {
		// gamefeat 
		case "gamefeat":
			AndroidJavaClass controller = new AndroidJavaClass ("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
			AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");
			controller.CallStatic ("show", activity);
			break;

		// imobile
		case "imobile":
			// The i-mobile wall needs a scene object named "ImobileWall". If it is absent, Find
			// returns null and this line throws.
			adsimobile = GameObject.Find ("ImobileWall").GetComponent<AdsImobile> ();
			adsimobile.Disp ();
			Debug.Log ("AdManager__Imobile==wall==ON");
			break;

		// adcrops
		case "adcrops":
			AndroidJavaClass javaObj = new AndroidJavaClass ("com.app.supp.shinrun.AdcropsCustomizeDemoActivity");
			javaObj.CallStatic ("adcrops");
			break;

		// app+
		case "appp":
			AndroidJavaClass amo = new AndroidJavaClass ("com.amoad.amoadsdk.unity.WallPlugin");
			AndroidJavaClass playerObj = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activityObj = playerObj.GetStatic<AndroidJavaObject> ("currentActivity");
			amo.CallStatic ("showWall", activityObj);
			break;
		}
	}

	// InterstitialShow
	// Interstitial from the JNI (Java-C #) function associated with Interstitial mode
	public void InterstitialShow(){
		// The key here is "Interstitialmode", with a lowercase "m". It differs from the other mode
		// keys, so the stored setting must use this exact spelling.
		switch (PlayerPrefs.GetString ("Interstitialmode")) {
		// imobile
		case "imobile":
			Debug.Log ("Interstitial---imobile--show");
			adsimobile = GameObject.Find ("ImobileInterstitial").GetComponent<AdsImobile> ();
			adsimobile.Disp ();
			break;

		// goodad
		case "goodad":
			Debug.Log ("Interstitial---Goodad--show");
			AndroidJavaClass goodad = new AndroidJavaClass ("jp.actkey.goodad.goodadunity");
			AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");
			goodad.CallStatic ("goodadon", activity);
			break;
		}
	}

	// Banner Method
	// set BannerMode setting
	// Use banner mode on open method
	public void BannerController (){
		// This runs before the mode switch, so a nend banner object is required in every mode. Its
		// cached reference becomes destroyed if another network replaces it.
		nendadbanner = GameObject.Find ("NendAdBanner").GetComponent<NendAdBanner> ();
		// game scean  BannerMode string
		if (Application.loadedLevelName == ("Game")) {
		switch (BannerMode) {

		// use nend banner
		case "nend":
			Debug.Log ("AdManager__NEND_Banner_ON");
			break;

		// use imobile banner
		case "imobile":
			Debug.Log ("AdManager__imobile_Banner_ON");
			// Removing the nend banner keeps two networks from showing in the same slot.
			Destroy (GameObject.Find ("NendAdBanner"));
			imobileadbanner = GameObject.Find ("imobileAdBanner").GetComponent<ImobileSdkAdPlugin> ();
			imobileadbanner.ImobileBannerCreate (TargetBannerBaseName);
			break;
			
		// use webview banner
		case "webview":
			Debug.Log ("AdManager__WebView_Banner_ON");
			Destroy (GameObject.Find ("NendAdBanner"));
			adwebviewbanner = GameObject.Find ("AdWebViewBanner").GetComponent<AdWebViewBanner> ();
			adwebviewbanner.WebViewBannerDisp (TargetBannerBaseName);
			break;
		}

		// Result scean  BannerMode string
		} else if (Application.loadedLevelName == ("Result")) {
			switch (ResultBannerMode) {
				
				// use Nend banner
			case "nend":
				Debug.Log ("AdManager__NEND_Banner_ON");
				break;
				
				// use ismobile banner
			case "imobile":
				Debug.Log ("AdManager__imobile_Banner_ON");
				Destroy (GameObject.Find ("NendAdBanner"));
				imobileadbanner = GameObject.Find ("imobileAdBanner").GetComponent<ImobileSdkAdPlugin> ();
				imobileadbanner.ImobileBannerCreate (TargetBannerBaseName);
				// In Title and Result, the i-mobile banner is created, shown once, then hidden at
				// once. It stays invisible until a show call.
				imobileadbanner.Show ();
				imobileadbanner.SetVisibility(false);
				break;
				
				// use webview banner
			case "webview":
				Debug.Log ("AdManager__WebView_Banner_ON");
				Destroy (GameObject.Find ("NendAdBanner"));
				adwebviewbanner = GameObject.Find ("AdWebViewBanner").GetComponent<AdWebViewBanner> ();
				adwebviewbanner.WebViewBannerDisp (TargetBannerBaseName);
				break;
			}

		}else if (Application.loadedLevelName == ("Title")) {
			switch (TitleBannerMode) {
				
				// use Nend banner
			case "nend":
				Debug.Log ("AdManager__NEND_Banner_ON");
				break;
				
				// use ismobile banner
			case "imobile":
				Debug.Log ("AdManager__imobile_Banner_ON");
				Destroy (GameObject.Find ("NendAdBanner"));
				imobileadbanner = GameObject.Find ("imobileAdBanner").GetComponent<ImobileSdkAdPlugin> ();
				imobileadbanner.ImobileBannerCreate (TargetBannerBaseName);
				imobileadbanner.Show ();
				imobileadbanner.SetVisibility(false);
				break;
				
				// use webview banner
			case "webview":
				Debug.Log ("AdManager__WebView_Banner_ON");
				Destroy (GameObject.Find ("NendAdBanner"));
				adwebviewbanner = GameObject.Find ("AdWebViewBanner").GetComponent<AdWebViewBanner> ();
				adwebviewbanner.WebViewBannerDisp (TargetBannerBaseName);
				break;
			}
		}
	}

	// set BigBannerMode setting 
	// Use banner mode on open method
	public void BigBannerController (){
		// The nend big-banner object must exist in every mode, because its component is read
		// before the mode is known.
		nendbigbanner = GameObject.Find ("AdNendBigBanner").GetComponent<NendAdBanner> ();
		switch (BigBannerMode) {
			
			// use Nend banner
		case "nend":
			Debug.Log ("AdManager__NEND_BigBanner_ON");
			break;
			
			// use ismobile banner
		case "imobile":
			Debug.Log ("AdManager__imobile_BigBanner_ON");
			Destroy (GameObject.Find ("AdNendBigBanner"));
			imobileadbigbanner = GameObject.Find ("imobileAdBigBanner").GetComponent<ImobileSdkAdPlugin> ();
			imobileadbigbanner.ImobileBannerCreate (TargetBigBannerBaseName);
			break;
			
			// use webview banner
		case "webview":
			Debug.Log ("AdManager__WebView_BigBanner_ON");
			Destroy (GameObject.Find ("AdNendBigBanner"));
			adwebviewbigbanner = GameObject.Find ("AdWebViewBigBanner").GetComponent<AdWebViewBanner> ();
			adwebviewbigbanner.WebViewBannerDisp (TargetBigBannerBaseName);
			break;
		}
	}

	// set IconMode setting 
	// Use banner mode on open method
	public void IconController (){
		// A null or empty name skips all icon setup.
		if (!string.IsNullOrEmpty(TargetIconBaseName)) {
			TargetIconBase = GameObject.Find (TargetIconBaseName);
			Debug.Log ("AdManager__" + TargetIconBaseName + " == Find == OK");
			nendadicon = GameObject.Find ("AdNendIcon").GetComponent<NendAdIcon> ();
			Debug.Log("AdManager__IconAdMode"+PlayerPrefs.GetString("IconadMode"));

			// selsect icon mode
			switch (IconadMode) {
				
				// use nend icon
			case "nend":
				Debug.Log ("AdManager__NendIconOn");
				break;
				
				// use imobile icon
			case "imobile":
				// The tag on the position object marks which network owns the icon slot. The scene
				// objects must already define these tags, or setting them throws.
				TargetIconBase.tag = "imobicon";
				adimobileicon = GameObject.Find ("AdImobileIcon").GetComponent<AdImobileIcon> ();
				adimobileicon.ImobileIconOn (TargetIconBaseName);
				Debug.Log ("AdManager__ImobileIconOn");
				break;
				
				// use webview icon
			case "webview":
				TargetIconBase.tag = "webicon";
				adwebviewicon = GameObject.Find ("AdWebViewIcon").GetComponent<AdWebViewIcon> ();
				adwebviewicon.WebIconDisp (TargetIconBaseName);
				Debug.Log ("AdManager__WebIconOn");
				break;
				
				// use rand banner
			case "rand":
				// The integer Range excludes its upper bound, so ri is 0, 1 or 2, each with
				// one-in-three odds. IconadMode takes the chosen network, so AdShowIcon and
				// AdHideIcon reach it.
				int ri = UnityEngine.Random.Range (0, 3);
				switch (ri) {
					// use nend icon
				case 0:
					IconadMode = "nend";
					TargetIconBase.tag = "Adicon2";
					Debug.Log ("AdManager__NendIconOn");
					break;
					
					// use imobile icon
				case 1:
					IconadMode = "imobile";
					TargetIconBase.tag = "imobicon";
					adimobileicon = GameObject.Find ("AdImobileIcon").GetComponent<AdImobileIcon> ();
					adimobileicon.ImobileIconOn (TargetIconBaseName);
					Debug.Log ("AdManager__ImobileIconOn");
					break;
					
					// use webview icon
				case 2:
					IconadMode = "webview";
					TargetIconBase.tag = "webicon";
					adwebviewicon = GameObject.Find ("AdWebViewIcon").GetComponent<AdWebViewIcon> ();
					adwebviewicon.WebIconDisp (TargetIconBaseName);
					Debug.Log ("AdManager__WebIconOn");
					break;
				}
				break;

				// nend icon
			default:
				TargetIconBase.tag = "Adicon2";
				Debug.Log ("AdManager__NendIconOn");
				break;
			}
			Debug.Log("TargetIconBase.tag=="+TargetIconBase.tag);
		} else {
			Debug.Log ("TargetIconBaseName==Null!!");
		}
	}
#endregion
#region "AdShowMethod"

	// AdShowMethod
	// use banner Show() | SetVisibility(true)
	public void AdShowBanner (){
		if (AdFlg && BannerControll) {
			switch (BannerMode) {
				// use nend banner
			case "nend":
				// The show methods assume the matching component was found at start. In a scene
				// without that network's object, the reference is null and the call throws.
				nendadbanner.Show ();
				break;
				// use imobile banner
			case "imobile":
				imobileadbanner.Show ();
				break;
				// use webview banner
			case "webview":
				adwebviewbanner.VisibilityOn ();
				break;
			}
		}
	}

	// AdShowTitleBanner
	// use banner Show() | SetVisibility(true)
	public void TitleAdShowBanner (){
		if (AdFlg && BannerControll) {
			switch (TitleBannerMode) {
				// use nend banner
			case "nend":
				nendadbanner.Show ();
				break;
				// use imobile banner
			case "imobile":
				imobileadbanner.Show ();
				break;
				// use webview banner
			case "webview":
				adwebviewbanner.VisibilityOn ();
				break;
			}
		}
	}

	// AdShowResultBanner
	// use banner Show() | SetVisibility(true)
	public void ResultAdShowBanner (){
		if (AdFlg && BannerControll) {
			switch (ResultBannerMode) {
				// use nend banner
			case "nend":
				nendadbanner.Show ();
				break;
				// use imobile banner
			case "imobile":
				imobileadbanner.Show ();
				break;
				// use webview banner
			case "webview":
				adwebviewbanner.VisibilityOn ();
				break;
			}
		}
	}

	// AdShowBigBanner 
	// use bigbanner Show() | SetVisibility(true)
	public void AdShowBigBanner (){
		if (AdFlg && BigBannerControll) {
			switch (BigBannerMode) {

				// use nend banner
			case "nend":
				nendbigbanner.Show ();
				break;
				
				// use imobile banner
			case "imobile":
				imobileadbigbanner.Show ();
				break;
				
				// use webview banner
			case "webview":
				adwebviewbigbanner.VisibilityOn ();
				break;
			}
		}
	}
	// Icon  SetVisibility(true)
	public void AdShowIcon (){
		if (AdFlg && IconControll) {
			switch (IconadMode) {
				// use nend icon
			case "nend":
				nendadicon.Show ();
				break;
				
				// use imobile icon
			case "imobile":
				// For i-mobile and webview icons, the nend icon is shown too, alongside the chosen
				// network.
				nendadicon.Show ();
				adimobileicon.Show ();
				break;
				
				// use webview icon
			case "webview":
				nendadicon.Show ();
				adwebviewicon.VisibilityOn ();
				break;
			}
		}
	}

	// ResultImobileCreateIcon  ImobileSDK Icon create
	public void ResultImobileCreateIcon(){
			// Reacquire the icon position
			TargetIconBase = GameObject.Find (TargetIconBaseName);
			adimobileicon.ImobileIconOn (TargetIconBaseName);
	}

	// ResultImobileCreateBigbana  ImobileSDK BigBrana create/hide
	public void ResultImobileCreateBigbana(){
		// Showing and then hiding creates the i-mobile big banner without it appearing.
		if (BigBannerMode == "imobile") {
			imobileadbigbanner.Show();
			imobileadbigbanner.SetVisibility(false);
		}
	}

#endregion
#region "AdHideMethod"
	// AdHideMethod
	// AdHideMethod~AdminManager Hide & Clear setting~
	// use banner Hide() | SetVisibility(false) | VesibilityOff

	// banner Hide()
	public void AdHideBanner (){
		if (AdFlg && BannerControll) {
			Debug.Log ("BannerMode == " + BannerMode);
			switch (BannerMode) {
			
				// nend hide
			case "nend":
				nendadbanner.Hide ();
				break;
			
				// imobile hide
			case "imobile":
				imobileadbanner.SetVisibility (false);
				break;
			
				// webview hide
			case "webview":
				adwebviewbanner.VisibilityOff ();
				break;
			}
		}
	}

	// TitleAdHideBanner
	// banner Hide()
	public void TitleAdHideBanner (){
		if (AdFlg && BannerControll) {
			Debug.Log ("TitleBannerMode == " + TitleBannerMode);
			switch (TitleBannerMode) {
				
				// nend hide
			case "nend":
				nendadbanner.Hide ();
				break;
				
				// imobile hide
			case "imobile":
				imobileadbanner.SetVisibility (false);
				break;
				
				// webview hide
			case "webview":
				adwebviewbanner.VisibilityOff ();
				break;
			}
		}
	}

	// ResultAdHideBanner
	// banner Hide()
	public void ResultAdHideBanner (){
		if (AdFlg && BannerControll) {
			Debug.Log ("ResultBannerMode == " + ResultBannerMode);
			switch (ResultBannerMode) {
				
				// nend hide
			case "nend":
				nendadbanner.Hide ();
				break;
				
				// imobile hide
			case "imobile":
				imobileadbanner.SetVisibility (false);
				break;
				
				// webview hide
			case "webview":
				adwebviewbanner.VisibilityOff ();
				break;
			}
		}
	}
	
	// BigBrana Hide() | SetVisibility(f:alse) | VesibilityOff
	public void AdHideBigBanner (){
		if (AdFlg && BigBannerControll) {
			Debug.Log ("BigBannerMode == " + BigBannerMode);
			switch (BigBannerMode) {
				
				// nend hide
			case "nend":
				nendbigbanner.Hide ();
				break;
				
				// imobile hide
			case "imobile":
				imobileadbigbanner.SetVisibility (false);
				break;
				
				// webview hide
			case "webview":
				adwebviewbigbanner.VisibilityOff ();
				break;
			}
		}
	}
	
	// Icon Hide()| SetVisibility(false)  | VesibilityOff

	public void AdHideIcon (){
		if (AdFlg && IconControll) {
			Debug.Log ("IconadMode == " + IconadMode);
			switch (IconadMode) {
				// nend hide
			case "nend":
				nendadicon.Hide ();
				break;
				
				// imobile hide
			case "imobile":
				nendadicon.Hide ();
				adimobileicon.Hide ();
				break;
				
				// webview hide
			case "webview":
				nendadicon.Hide ();
				adwebviewicon.VisibilityOff ();
				break;
			}
		}
	}
	
	// Scean change Use ImobileSDK
	// ImobileSDK local size can not switch between banner scene changes
	// Ad go to another scanario by Banner & BigBanner Visibility(false) on OnDestory		
	public void SceanMove (){
		if (AdFlg) {
			// frag is false & destroy
			if (TitleBannerMode == "imobile" && BannerControll && Application.loadedLevelName ==("Title")) {
				Debug.Log ("AdManager__imobile_Bana_Hide&Destroy");
				imobileadbanner.SetVisibility (false);
			}
			// frag is false & destroy
			if (Application.loadedLevelName == ("Game") && BannerMode == "imobile" && BannerControll) {
				Debug.Log ("AdManager__imobile_Bana_Hide&Destroy");
				imobileadbanner.SetVisibility (false);
			}
			// frag is false & destroy
			if (Application.loadedLevelName == ("Result") && ResultBannerMode == "imobile" && BannerControll) {
				Debug.Log ("AdManager__FEVER_imobile_Banner_Hide&Destroy");
				imobileadbanner.SetVisibility (false);
				imobileadbanner.OnDestroy ();
			}
			// frag is false & destroy
			if (BigBannerMode == "imobile" && BigBannerOnFlg && BigBannerControll) {
				Debug.Log ("AdManager__imobile_BigBanner_Hide&Destroy");
				imobileadbigbanner.SetVisibility (false);
			}
		}
	}
#endregion

	// IconDestroy
	public void IconDestroy (){
	}

	// get device info
	private void GetDispInfo ()
	{
		float	ratio;
		float	dens;

		// The Android DisplayMetrics object is filled in by getMetrics below.
		AndroidJavaObject dispMetrics = new AndroidJavaObject("android.util.DisplayMetrics");

		// Get DisplayMetrics object
			
		AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");

		if (activity == null)
		{
			Debug.Log("dev_Activity object no found!");
		}

		// The null checks above only log. If activity is null, this call throws before the
		// combined check below is reached.
		AndroidJavaObject windowManager = activity.Call<AndroidJavaObject>("getWindowManager");

		if (windowManager == null)
		{
			Debug.Log("dev_Window Manager object not found!");
			}
			
		AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");

		if (display == null)
		{
			Debug.Log("dev_Display object not found!");
		}


		if ((activity != null) && (windowManager != null) && (display != null))
		{
			display.Call("getMetrics", dispMetrics);

			int densDpi = dispMetrics.Get<int>("densityDpi");

			// The density steps map Android's 160 dpi baseline to a scale factor. ratio is its
			// inverse: for example, 240 dpi gives a density of 1.5 and a ratio of 0.666. Any other
			// value, such as 400 or 640, uses 1.0 for both.
			if (densDpi == 120) {
				ratio = 1.333f;
				dens = 0.75f;// dpi 120
			} else if (densDpi == 160) {
				ratio = 1.0f;
				dens = 1.0f;// dpi 160
			} else if (densDpi == 240) {
				ratio = 0.666f;
				dens = 1.5f;// dpi 240
			} else if (densDpi == 320) {
				ratio = 0.5f;
				dens = 2.0f;// dpi 320
			} else if (densDpi == 480) {
				ratio = 0.333f;
				dens = 3.0f;// dpi 480
			} else {
				ratio = 1.0f;
				dens = 1.0f;
			}
			PlayerPrefs.SetInt ("Dpi", densDpi);		
			PlayerPrefs.SetFloat("DpiRatio",ratio);
			PlayerPrefs.SetFloat("WebDpiRatio",dens);

			// Check screen size
			int		width = dispMetrics.Get<int>("widthPixels");
			int		height = dispMetrics.Get<int>("heightPixels");
			float	xdpi = dispMetrics.Get<float>("xdpi");
			float	ydpi = dispMetrics.Get<float>("ydpi");

			// Physical size is found from the pixel counts and the real dots per inch. For
			// example, 1080×1920 px at 440 dpi gives 2.45 in × 4.36 in, a diagonal of about 5.0
			// in, which counts as Mobile.
			float	wi = width/xdpi;
			float	hi = height/ydpi;
			double	di = Mathf.Sqrt(wi*wi+hi*hi);

			// Screens with a diagonal above 6.5 inches count as tablets.
			if (di > 6.5) {
				PlayerPrefs.SetString("Device",  "Tablet");
			} else {
				PlayerPrefs.SetString("Device",  "Mobile");
			}
		} else {
			return;
		}
	}

	// Start OnGUI
	// used the debug mode
	void OnGUI() {
		if (DebugMode) {
			// text style
			GUIStyle sty = new GUIStyle ();
			sty.fontSize = 25;
			sty.alignment = TextAnchor.MiddleCenter;
			sty.normal.textColor = Color.white;
			sty.wordWrap = true;
			
			// Text box
			float h = 60;
			float w = 300;
			float x = 40;
			float y = 50;	
			// Labels are centred horizontally and stacked down the screen every 60 px.
			float sx = Screen.width /2 - w / 2;
			float sy = y;
			
			// adEnable
			GUI.Label (new Rect(sx, sy, w, x), "adEnable == "+PlayerPrefs.GetString ("adEnable"), sty);
			sy += h;
			
			// bannermode
			GUI.Label (new Rect(sx, sy, w, x), "bannermode == "+PlayerPrefs.GetString ("BannerMode"), sty);
			sy += h;
			
			// bigbannermode
			GUI.Label (new Rect(sx, sy, w, x), "bigbannermode == "+PlayerPrefs.GetString ("BigBannerMode"), sty);
			sy += h;
			
			// iconadmode
			GUI.Label (new Rect(sx, sy, w, x), "iconadmode == "+PlayerPrefs.GetString ("IconadMode"), sty);
			sy += h;
			
			// wallmode
			GUI.Label (new Rect(sx, sy, w, x), "wallmode == "+PlayerPrefs.GetString ("WallMode"), sty);
			sy += h;
			
			// Dpi
			GUI.Label (new Rect(sx, sy, w, x), "Dpi == "+PlayerPrefs.GetInt ("Dpi"), sty);
			sy += h;
			
			// DpiRatio
			GUI.Label (new Rect(sx, sy, w, x), "DpiRatio == "+PlayerPrefs.GetFloat ("DpiRatio"), sty);
			sy += h;

			// WebDpiRatio
			GUI.Label (new Rect(sx, sy, w, x), "WebDpiRatio == "+PlayerPrefs.GetFloat ("WebDpiRatio"), sty);
			sy += h;


			// Device
			GUI.Label (new Rect(sx, sy, w, x), "Device == " +  PlayerPrefs.GetString ("Device"), sty);
		}
	}// end OnGUI
}
