/*
 * At start, pins left_btn to the bottom-left screen corner and right_btn to the bottom-right,
 * keeping each sprite's z.
 */
using UnityEngine;

public class BottomButton : MonoBehaviour {

	void Start(){

		left_btn_size = left_btn.GetUntrimmedBounds().size;
		right_btn_size = right_btn.GetUntrimmedBounds().size;

		// In Unity, screen point (0,0) is the bottom-left corner.
		Vector3 pos = camera.ScreenToWorldPoint(new Vector3(0,0,0));
		left_btn.transform.position = new Vector3(pos.x,pos.y,left_btn.transform.position.z);
		pos = camera.ScreenToWorldPoint(new Vector3(Screen.width,0,0));
		right_btn.transform.position = new Vector3(pos.x,pos.y,right_btn.transform.position.z);
	}

	public Camera camera;
	public tk2dSprite left_btn;
	public tk2dSprite right_btn;

	Vector3 left_btn_size;
	Vector3 right_btn_size;

}
