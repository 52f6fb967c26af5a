// Replaces NGUI's UIButton (stand-in): a click while enabled runs onClick; isEnabled switches the collider.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// The state lives in the collider, as in NGUI; a button without one uses its own enabled flag.
	public bool isEnabled
	{
		get
		{
			if (!enabled)
			{
				return false;
			}
			if (collider != null)
			{
				return collider.enabled;
			}
			if (collider2D != null)
			{
				return collider2D.enabled;
			}
			return true;
		}
		set
		{
			if (collider != null)
			{
				collider.enabled = value;
			}
			else if (collider2D != null)
			{
				collider2D.enabled = value;
			}
			else
			{
				enabled = value;
			}
		}
	}

	// NGUI's click message.
	public void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
