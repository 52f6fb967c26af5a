// Replaces the nend SDK's NendAdBanner (stand-in): prints each call.
using UnityEngine;

public class NendAdBanner : MonoBehaviour
{
	public void Show()
	{
		Debug.Log("NendAdBanner.Show " + name);
	}

	public void Hide()
	{
		Debug.Log("NendAdBanner.Hide " + name);
	}
}
