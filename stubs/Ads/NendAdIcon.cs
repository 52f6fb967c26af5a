// Replaces the nend SDK's NendAdIcon (stand-in): prints each call and keeps whether the icons are shown.
using UnityEngine;

public class NendAdIcon : MonoBehaviour
{
	public bool shown { get; private set; }

	public void Show()
	{
		Debug.Log("NendAdIcon.Show " + name);
		shown = true;
	}

	public void Hide()
	{
		Debug.Log("NendAdIcon.Hide " + name);
		shown = false;
	}
}
