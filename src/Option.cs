/*
 * Hides the option panel, which is the first child of this object, when the button named CloseBtn
 * is pressed.
 */
using UnityEngine;

public class Option : MonoBehaviour
{
	public tk2dSprite bgm_volume;
	public tk2dSprite se_volume;

	void Start () 
	{
	}

	private void OnButtonEnter(GameObject button)
	{
		if (button.name == "BGMVolume")
		{
			return;
		}
		if (button.name == "SEVolume")
		{
			return;
		}
		if (button.name == "CloseBtn")
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
