/*
 * Embeds a native web view over this object's on-screen area. Awake adds and initialises a
 * WebViewObject that logs messages from page script. Start loads url, with or without data
 * depending on withInfo. It then projects the renderer's bounds through caemra and turns them into
 * screen margins. It shows the view if autoVisible is set.
 */
using UnityEngine;


public class WebView : MonoBehaviour {
    private WebViewObject w;
    public string url;
    public bool withInfo = true;
    public bool autoVisible = true;
    public UnityEngine.Camera caemra;
    
    private bool _visible;

    public bool visible {
        get {
            return _visible;
        }
        set {
            _visible = value;
            // Visibility is stored even before the web view exists, but only pushed to it once it
            // does.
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

        if (withInfo)
        {
            w.LoadURLWithData(url);
        }
        else
        {
            w.LoadURL(url);
        }
        // Margins are distances from each screen edge. For example, bounds that project from x 100
        // to 980 on a 1080-wide screen give left 100 and right 100. Screen y grows upward, so top
        // is height minus the projected max y.
        int l			= (int)caemra.WorldToScreenPoint(new Vector3(renderer.bounds.min.x , 0f , 0f)).x;
		int bottom		= (int)caemra.WorldToScreenPoint(new Vector3(0f , renderer.bounds.min.y , 0f)).y;
        int _right		= Screen.width - (int)caemra.WorldToScreenPoint(new Vector3(renderer.bounds.max.x , 0f , 0f)).x;
        int _top		= Screen.height - (int)caemra.WorldToScreenPoint(new Vector3(0f , renderer.bounds.max.y , 0f)).y;
        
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
