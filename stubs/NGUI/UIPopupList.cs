// Replaces NGUI's UIPopupList (stand-in): a list of choices; setting value runs onChange with current set.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	// The list whose onChange is running.
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			mSelectedItem = value;
			if (mSelectedItem == null)
			{
				return;
			}
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
}
