// Replaces the nend SDK's NendAdBanner (stand-in): prints each call and keeps whether the banner is shown.
using UnityEngine;

public class NendAdBanner : MonoBehaviour
{
	public bool shown { get; private set; }

	public void Show()
	{
		Debug.Log("NendAdBanner.Show " + name);
		shown = true;
	}

	public void Hide()
	{
		Debug.Log("NendAdBanner.Hide " + name);
		shown = false;
	}
}
