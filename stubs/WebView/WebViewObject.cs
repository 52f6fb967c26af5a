// Replaces the unity-webview plugin's WebViewObject (stand-in): no native view; prints its margins and visibility; a loaded page's body reaches cb as the page's message.
using System.Collections;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public delegate void Callback(string msg);

	Callback callback;

	public void Init(Callback cb)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		StartCoroutine(Load(url));
	}

	// The plugin's fork sends the device's data with the page request; here it is a plain load.
	public void LoadURLWithData(string url)
	{
		StartCoroutine(Load(url));
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Debug.Log("WebViewObject.SetMargins " + name + " " + left + ", " + top + ", " + right + ", " + bottom);
	}

	public void SetVisibility(bool v)
	{
		Debug.Log("WebViewObject.SetVisibility " + name + " " + v);
	}

	// No script runs in the page, so its body stands for the message the page would send.
	IEnumerator Load(string url)
	{
		using (WWW www = new WWW(url))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("WebViewObject: " + url + ": " + www.error);
				yield break;
			}
			if (callback != null && !string.IsNullOrEmpty(www.text))
			{
				callback(www.text);
			}
		}
	}
}
