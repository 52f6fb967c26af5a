/*
 * Opens a web view ad over the screen rectangle of a scene object named by the caller, passing
 * that rectangle's DpiRatio-scaled width as iconsize in the URL. Nothing runs on Start, so
 * WebIconDisp must be called first. If a GameObject named webViewObjectIcon already exists, it
 * skips creating the view; iconDestory later removes the view by that name.
 */
using UnityEngine;

public class AdWebViewIcon : MonoBehaviour {
	
	[SerializeField] OS os;
	
	public int AID;
	public bool automaticDisplay;
	
	public string UrlAdWebViewIcon;
	
	WebViewObject webViewObjectIcon;
	
	private GameObject Adobject;
	
	enum OS{
		Android = 1,
		iOS = 2,
		
	}

	void Awake() {
	}
	// Use this for initialization
	void Start () {
	}
	
	
	public void WebIconDisp(string TargetIconBaseName)
	{
		
				Adobject = GameObject.Find(TargetIconBaseName);
		// e.g. bounds at screen x 100 and 260 with a DpiRatio of 2 give a size of 320.
		int size = (int)((Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.max.x,0,0)).x - Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.min.x,0,0)).x) * PlayerPrefs.GetFloat("DpiRatio"));
		
		if(GameObject.Find ("webViewObjectIcon") == null)
		{
			Debug.Log ("AdWebViewIcon==DispStart");
			
			string url = UrlAdWebViewIcon +	"?bkcolor=000000"+"&os="+(int)os+"&aid="+AID+"&device="+PlayerPrefs.GetString("Device")+"&iconsize="+size;
			Debug.Log ("UrlAdWebViewIcon=="+url);
			
			webViewObjectIcon = (new GameObject("webViewObjectIcon")).AddComponent<WebViewObject>();
			webViewObjectIcon.Init(
				(string msg) => {
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				}
				);
			
			webViewObjectIcon.LoadURL(url
			                                  );
			// Margins are distances from each screen edge; screen y counts up from the bottom, so
			// top is Screen.height minus the top bound's y, and bottom is the bottom bound's y.
			webViewObjectIcon.SetMargins((int)Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.min.x,0,0)).x,
			                             Screen.height - (int)Camera.main.WorldToScreenPoint (new Vector3(0,Adobject.renderer.bounds.max.y,0)).y,
			                             Screen.width - (int)Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.max.x,0,0)).x,
			                             (int)Camera.main.WorldToScreenPoint (new Vector3(0,Adobject.renderer.bounds.min.y,0)).y);
			
			if(automaticDisplay) 
			{
				webViewObjectIcon.SetVisibility(true);
			}
		}
	}
	public void VisibilityOff()
	{
		webViewObjectIcon.SetVisibility(false);
	}
	public void VisibilityOn()
	{
		webViewObjectIcon.SetVisibility(true);
	}

	public void iconDestory()
	{
		Destroy (GameObject.Find("webViewObjectIcon"));
	}
}
