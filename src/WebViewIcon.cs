/*
 * Embeds a web-view icon over this object's on-screen area using Camera.main. Awake adds and
 * initialises a WebViewObject that logs messages from page script. Start measures the renderer's
 * projected width, scales it by DpiRatio and appends it and the device name to url. It then loads
 * the page and sets margins from the renderer bounds. It shows the view only when autoVisible is
 * set, which is off by default.
 */
using UnityEngine;


public class WebViewIcon : MonoBehaviour {
    private WebViewObject w;
    public string url;
    public bool withInfo = true;
    public bool autoVisible = false;
    
    private bool _visible;

    public bool visible {
        get {
            return _visible;
        }
        set {
            _visible = value;
            if (w)
                w.SetVisibility(_visible);
        }
    }

    void Awake()
    {
        w = gameObject.AddComponent<WebViewObject>();
        w.Init(
            cb: (msg) => {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            }
            );

    }

    // Use this for initialization
    void Start()
    {
		Debug.Log ("WebViewIcon-------->" + url);
		// 转换dp
		int IconSize = (int)((Camera.main.WorldToScreenPoint (new Vector3 (renderer.bounds.max.x, 0f, 0f)).x - Camera.main.WorldToScreenPoint (new Vector3 (renderer.bounds.min.x, 0f, 0f)).x) * PlayerPrefs.GetFloat ("DpiRatio", 1f));
		// The parameters start with an ampersand, so url should already hold a query string.
		// Device defaults to Mobile.
		url = url + "&device=" + PlayerPrefs.GetString ("Device", "Mobile");
		url = url + "&iconsize=" + IconSize;

		Debug.Log ("WebViewIcon-------->" + url);
        if (withInfo)
        {
            w.LoadURLWithData(url);
        }
        else
        {
            w.LoadURL(url);
        }

        // Margins from each screen edge, with screen y growing upward, so the top margin is height
        // minus the projected max y.
        int l           = (int)Camera.main.WorldToScreenPoint(new Vector3(renderer.bounds.min.x, 0f, 0f)).x ;
        int bottom      = (int)Camera.main.WorldToScreenPoint(new Vector3(0f, renderer.bounds.min.y, 0f)).y ;
        int _right      = Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(renderer.bounds.max.x, 0f, 0f)).x ;
        int _top        = Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3(0f, renderer.bounds.max.y, 0f)).y;
        
        Debug.Log("============ l="+l+"/_top="+_top+"/_right="+_right+"/bottom="+bottom);
        w.SetMargins(l, _top, _right, bottom);
        
        if (autoVisible) {
            Show();
        }

    }

    public void Show() {
        visible = true;
    }
}
