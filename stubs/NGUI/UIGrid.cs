// Replaces NGUI's UIGrid (stand-in): Reposition lays the active children out in a row.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		Transform myTrans = transform;
		int x = 0;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			t.localPosition = new Vector3(cellWidth * x, 0f, t.localPosition.z);
			++x;
		}
	}
}
