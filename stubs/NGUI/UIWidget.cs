// Replaces NGUI's UIWidget (stand-in): a widget's colour and place; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public Transform cachedTransform { get { return transform; } }

	// The pivot is the centre, so the widget is placed in the middle of the rectangle.
	public void SetRect(float x, float y, float width, float height)
	{
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.Floor(x + width * 0.5f + 0.5f);
		pos.y = Mathf.Floor(y + height * 0.5f + 0.5f);
		cachedTransform.localPosition = pos;
	}
}
