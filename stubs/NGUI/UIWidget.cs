// Replaces NGUI's UIWidget (stand-in): a widget's colour and rectangle; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public int width { get { return mWidth; } }

	public int height { get { return mHeight; } }

	public Transform cachedTransform { get { return transform; } }

	// The pivot is the centre, so the widget is placed in the middle of the rectangle.
	public void SetRect(float x, float y, float width, float height)
	{
		mWidth = Mathf.FloorToInt(width + 0.5f);
		mHeight = Mathf.FloorToInt(height + 0.5f);
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.Floor(x + width * 0.5f + 0.5f);
		pos.y = Mathf.Floor(y + height * 0.5f + 0.5f);
		cachedTransform.localPosition = pos;
	}
}
