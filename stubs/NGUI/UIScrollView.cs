// Replaces NGUI's UIScrollView (stand-in): follows a finger's drag sideways; on release UICenterOnChild centres the nearest child.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	bool mDragStarted;

	public void Press(bool pressed)
	{
		if (!enabled)
		{
			return;
		}
		if (pressed)
		{
			mDragStarted = false;
		}
		else if (mDragStarted)
		{
			mDragStarted = false;
			UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
			if (center != null)
			{
				center.Recenter();
			}
		}
	}

	// The delta is in screen pixels, as NGUI's OnDrag gives it. The panel moves with the finger and
	// the clip offset the other way, so the clipped area stays put, as UICenterOnChild moves them.
	public void Drag(Vector2 delta)
	{
		if (!enabled)
		{
			return;
		}
		mDragStarted = true;
		Camera cam = Camera.main;
		float x = cam.ScreenToWorldPoint(delta).x - cam.ScreenToWorldPoint(Vector3.zero).x;
		Transform view = transform;
		view.position = new Vector3(view.position.x + x, view.position.y, view.position.z);
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.clipOffset = new Vector2(panel.clipOffset.x - x, panel.clipOffset.y);
		}
	}
}
