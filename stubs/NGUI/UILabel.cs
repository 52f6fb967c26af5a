// Replaces NGUI's UILabel (stand-in): a widget that keeps its text.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value == null ? "" : value; }
	}
}
