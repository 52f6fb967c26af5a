/*
 * Copies base_font's text into this object's tk2dTextMesh on every GUI pass, so both labels always
 * match.
 */
using UnityEngine;

public class FontShadow : MonoBehaviour
{
	public tk2dTextMesh base_font = null;
	tk2dTextMesh _this;

	// Use this for initialization
	void Start () {
		_this = gameObject.GetComponent<tk2dTextMesh>();
	}
	
	void OnGUI () {
		_this.text = base_font.text;
	}
}
