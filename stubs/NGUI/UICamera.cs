// Replaces NGUI's UICamera (stand-in): the camera the UI is seen through; events come from the host.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	Camera mCam;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null)
			{
				mCam = GetComponent<Camera>();
			}
			return mCam;
		}
	}
}
