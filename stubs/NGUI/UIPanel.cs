// Replaces NGUI's UIPanel (stand-in): keeps the clip offset and the height of the panel's area.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] Vector2 mClipOffset;
	[SerializeField] float mHeight;

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	// Height of the clipped area; a panel given none covers the screen.
	public float height
	{
		get { return mHeight > 0f ? mHeight : Screen.height; }
		set { mHeight = value; }
	}
}
