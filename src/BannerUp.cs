/*
 * Moves obj vertically to a screen height set by the stored WebDpiRatio plus margin, keeping its x
 * and z.
 */
using UnityEngine;

public class BannerUp : MonoBehaviour {

	void Start(){

		float rate = PlayerPrefs.GetFloat ("WebDpiRatio",1f);

		// A ratio of 0.5 or less gives 100 pixels; the default 1 gives 50.
		rate = rate <= 0.5f ? 100 : 50 * rate;

		Vector3 pos = new Vector3(margin.x,rate+margin.y,0);

		Vector3 _pos = view_camera.ScreenToWorldPoint (pos);

		obj.transform.position = new Vector3 (obj.transform.position.x,_pos.y,obj.transform.position.z);

	}//Start

	public Camera view_camera;
	public Transform obj;
	public Vector3 margin;

}//Class
