/*
 * On Start, opens a web view ad over the screen rectangle of the scene object ActiconBase and
 * sends that rectangle's DpiRatio-scaled width to the server as iconsize. The view sits on its own
 * GameObject named webViewObjectIcon. That name stops a second copy from being created and lets
 * iconDestory find the view. VisibilityOn and VisibilityOff need WebIconDisp to have run first.
 */
using UnityEngine;

public class ActAdWebViewIcon : MonoBehaviour {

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
		WebIconDisp ();
	}
	
	
	public void WebIconDisp()
	{
		
		Adobject = GameObject.Find("ActiconBase");
		// Pixel width of the object's bounds times DpiRatio, truncated to int; e.g. a right x of
		// 420 minus a left x of 220 is 200, and times 1.5 that gives 300.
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
			
			webViewObjectIcon.LoadURLWithData(url
			                                  );
			// Unity screen y counts up from the bottom, so the top margin is Screen.height minus
			// the bounds' top y, while the bottom margin is the bounds' bottom y itself.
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
