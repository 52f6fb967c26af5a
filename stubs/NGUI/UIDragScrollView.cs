// Replaces NGUI's UIDragScrollView (stand-in): a press and drag on this object's collider drag the scroll view above it.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start()
	{
		for (Transform t = transform; t != null && scrollView == null; t = t.parent)
		{
			scrollView = t.GetComponent<UIScrollView>();
		}
	}

	void OnPress(bool pressed)
	{
		if (scrollView != null)
		{
			scrollView.Press(pressed);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null)
		{
			scrollView.Drag(delta);
		}
	}
}
