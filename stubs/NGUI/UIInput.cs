// Replaces NGUI's UIInput (stand-in): an input field that keeps its text; no keyboard. A new value runs onChange, Submit onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string text = value == null ? "" : value;
			if (mValue != text)
			{
				mValue = text;
				EventDelegate.Execute(onChange);
			}
		}
	}

	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}
