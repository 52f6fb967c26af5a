// Replaces NGUI's UIInput (stand-in): an input field that keeps its text; no keyboard.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value == null ? "" : value; }
	}
}
