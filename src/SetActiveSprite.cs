/*
 * Hides or shows an NGUI sprite by setting its alpha to 0 or 1, keeping its RGB and its active
 * state.
 */
using UnityEngine;

public class SetActiveSprite : MonoBehaviour {

	public UISprite target;

	// Use this for initialization
	void Start () {
	
	}

	public void OnActiveSprite()
	{
		SetActive(true);
	}

	public void OffActiveSprite()
	{
		SetActive(false);
	}

	void SetActive(bool active)
	{
		Color color = target.color;
		target.color = new Color(color.r, color.g, color.b, active ? 1 : 0);
	}
}
