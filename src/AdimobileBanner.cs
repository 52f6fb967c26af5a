using UnityEngine;

public class AdimobileBanner : MonoBehaviour {
	
	
	// Spot
	public int publisherId ;         
	
	public int mediaId ;        
	public int spotId ;  

	public int mediaIdTab;
	public int spotIdTab;

	//広告表示位置
	private int left;       
	private int top;
	private int right;
	private int bottom;
	
	private int width;
	private int height;
	
	
	// Use this for initialization
	void Start () {
		
		// left and top are never assigned in this class, so the view is created at 0,0.
		int viewId = iMobile.createIMobileAdView_Android(mediaId,spotId,left,top);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
