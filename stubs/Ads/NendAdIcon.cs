// Replaces the nend SDK's NendAdIcon (stand-in): prints each call.
using UnityEngine;

public class NendAdIcon : MonoBehaviour
{
	public void Show()
	{
		Debug.Log("NendAdIcon.Show " + name);
	}

	public void Hide()
	{
		Debug.Log("NendAdIcon.Hide " + name);
	}
}
