// Replaces NGUI's UICenterOnChild (stand-in): CenterOn moves the scroll view so the child sits in the view's centre; Recenter picks the nearest child.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	public SpringPanel.OnFinished onFinished;

	UIScrollView mScrollView;

	// The move is made at once, where NGUI springs over some frames, and onFinished follows it.
	public void CenterOn(Transform target)
	{
		if (!FindScrollView())
		{
			return;
		}
		// The view's centre stays where the panel's clip region is; the panel moves under it and the
		// clip offset follows, so the centre does not move. Only sideways: the pages are in a row.
		Transform view = mScrollView.transform;
		UIPanel panel = mScrollView.GetComponent<UIPanel>();
		Vector2 clip = panel != null ? panel.clipOffset : Vector2.zero;
		float offset = target.position.x - (view.position.x + clip.x);
		view.position = new Vector3(view.position.x - offset, view.position.y, view.position.z);
		if (panel != null)
		{
			panel.clipOffset = new Vector2(clip.x + offset, clip.y);
		}
		if (onCenter != null)
		{
			onCenter(target.gameObject);
		}
		if (onFinished != null)
		{
			onFinished();
		}
	}

	// Centres the active child nearest the view's centre, as when a drag ends.
	public void Recenter()
	{
		if (!FindScrollView())
		{
			return;
		}
		UIPanel panel = mScrollView.GetComponent<UIPanel>();
		float centre = mScrollView.transform.position.x + (panel != null ? panel.clipOffset.x : 0f);
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy)
			{
				continue;
			}
			float d = Mathf.Abs(t.position.x - centre);
			if (d < min)
			{
				min = d;
				closest = t;
			}
		}
		if (closest != null)
		{
			CenterOn(closest);
		}
	}

	bool FindScrollView()
	{
		for (Transform t = transform; t != null && mScrollView == null; t = t.parent)
		{
			mScrollView = t.GetComponent<UIScrollView>();
		}
		if (mScrollView == null)
		{
			Debug.LogWarning("UICenterOnChild requires UIScrollView on a parent object in order to work");
			return false;
		}
		return true;
	}
}
