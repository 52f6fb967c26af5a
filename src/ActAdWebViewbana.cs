/*
 * On Start, opens a web view ad laid over the screen rectangle of the scene object ActbanaBase,
 * passing its DpiRatio-scaled width in the URL as iconsize. The view lives on a separate
 * GameObject named webViewObjectbana. A second copy is not made while that object exists, and
 * iconDestory finds it by that name. VisibilityOn and VisibilityOff use the stored reference, so
 * WebIconDisp must have created the view first.
 */
using UnityEngine;

public class ActAdWebViewbana : MonoBehaviour {
	
	[SerializeField] OS os;
	
	public int AID;
	public bool automaticDisplay;
	
	public string UrlAdWebViewbana;
	
	WebViewObject webViewObjectbana;
	
	private GameObject Adobject;
	
	enum OS{
		Android = 1,
		iOS = 2,
		
	}
	
	void Awake() {
	}
	// Use this for initialization
	void Start () {
		WebIconDisp ();
	}
	
	
	public void WebIconDisp()
	{
		
		Adobject = GameObject.Find("ActbanaBase");
		// Bounds width in screen pixels scaled by DpiRatio; e.g. screen x 100 to 260 is 160, and
		// at a ratio of 2 the iconsize is 320.
		int size = (int)((Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.max.x,0,0)).x - Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.min.x,0,0)).x) * PlayerPrefs.GetFloat("DpiRatio"));
		
		if(GameObject.Find ("webViewObjectbana") == null)
		{
			Debug.Log ("AdWebViewbana==DispStart");
			
			string url = UrlAdWebViewbana +	"?bkcolor=000000"+"&os="+(int)os+"&aid="+AID+"&device="+PlayerPrefs.GetString("Device")+"&iconsize="+size;
			Debug.Log ("UrlAdWebViewbana=="+url);
			
			webViewObjectbana = (new GameObject("webViewObjectbana")).AddComponent<WebViewObject>();
			webViewObjectbana.Init(
				(string msg) => {
					Debug.Log(string.Format("CallFromJS[{0}]", msg));
				}
				);
			
			webViewObjectbana.LoadURLWithData(url
			                                  );
			// Each margin is the distance from one screen edge to the object's bounds; because
			// screen y grows upward, top is Screen.height minus the top bound's y.
			webViewObjectbana.SetMargins((int)Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.min.x,0,0)).x,
			                             Screen.height - (int)Camera.main.WorldToScreenPoint (new Vector3(0,Adobject.renderer.bounds.max.y,0)).y,
			                             Screen.width - (int)Camera.main.WorldToScreenPoint (new Vector3(Adobject.renderer.bounds.max.x,0,0)).x,
			                             (int)Camera.main.WorldToScreenPoint (new Vector3(0,Adobject.renderer.bounds.min.y,0)).y);
			
			if(automaticDisplay) 
			{
				webViewObjectbana.SetVisibility(true);
			}
		}
	}
	public void VisibilityOff()
	{
		webViewObjectbana.SetVisibility(false);
	}
	public void VisibilityOn()
	{
		webViewObjectbana.SetVisibility(true);
	}
	
	public void iconDestory()
	{
		Destroy (GameObject.Find("webViewObjectbana"));
	}
}
