/*
 * Cycles a map camera through zoom levels on repeated taps and turns on scrolling while zoomed in.
 * Each zoom step sets the orthographic size and resizes the touch-area widget. The third tap puts
 * the scroll view back at its start position and clip offset, restores size 1 and turns scrolling
 * off. Start must run before any reset, because it caches the panel, the transform and the start
 * position.
 */
using UnityEngine;

/// <summary>
/// マップカメラ
/// </summary>
public class MapCamera : MonoBehaviour {

	public UICamera mapcamera;
	public UIScrollView scrollview;
	public UIWidget area;
	public BoxCollider2D areacollider;
	public UIButton setbutton;

	UIPanel sv_panel;

	Transform sv_cachetrans;

	// 起動時にだけ最初の位置を保存
	Vector3 init_pos;

	int tapcount;

	void Start(){

		sv_panel = scrollview.GetComponent<UIPanel>();		
		sv_cachetrans = scrollview.transform;

		//キャッシュ最初の位置を保存
		init_pos = sv_cachetrans.localPosition;

	}//Start

	public void OnZoom(){

		// Logs the calling frame's file and line as a warning.
		System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(true);
		System.Diagnostics.StackFrame s = st.GetFrame(1);
		int line = s.GetFileLineNumber();
		string str = s.GetFileName() ;
		
		Debug.LogWarning(str + "->(" + line + ")");

		// The taps go 1 to 0.75, 2 to 0.5, 3 to a reset; a fourth tap wraps back to 1 and 0.75.
		tapcount++;

		// _75→_50→最大まで寄る

		if(tapcount == 1 || tapcount > 3){
			tapcount = 1;
			CameraZoom(0.75f);
		}

		else if(tapcount == 2){
			CameraZoom(0.5f);
		}//tapcount == 2

		else if(tapcount == 3){
			ResetCameraZoom();
			return;
		}//tapcount == 3

		OnCameraMove();

	}//OnZoom

	/// <summary>
	/// マップカメラズーム設定
	/// </summary>
	/// <param name="zoomvalue">ズーム.requireds値.</param>
	void CameraZoom(float zoomvalue){

		//ズーム率選択
		mapcamera.cachedCamera.orthographicSize = zoomvalue;
		//タッチエリアの表示修正
		area.SetRect(0,0,640*mapcamera.cachedCamera.orthographicSize,0);
		// The area's width follows the zoom: 640 times 0.75 is 480, and 640 times 0.5 is 320.
		area.cachedTransform.localPosition = new Vector3(0,-240,0);
		
	}//CameraZoom

	/// <summary>
	/// マップカメラ位置をリセット
	/// </summary>
	void ResetCameraZoom(){

		sv_cachetrans.localPosition = init_pos;
		sv_panel.clipOffset = Vector2.zero;
		CameraZoom(1);
		SetCameraMove(false);

	}//ResetCameraZoom

	public void OnCameraMove(){
		SetCameraMove(true);
	}//OnCameraMove

	public void OffCameraMove(){
		SetCameraMove(false);
	}//OffCameraMove

	void SetCameraMove(bool active){

		scrollview.enabled = active;
		area.enabled = active;
		areacollider.enabled = active;

	}//SetCameraMove


}//class
