/*
 * Scrolls a renderer's main texture offset every frame by a speed and skips scrolling while
 * PauseManager.Pause is true. Start copies the public speed into uv_speed, which Update uses;
 * SetSpeed overrides it and InitSpeed restores the public value.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour {

	///<summary>
	/// TextureOffsetクラスのコンストラクタです
	///</summary>
	public TextureOffset(){ 
	}



	public Vector2 speed; //もし倍速で動かしたい場合は0.2 とかにする
	private Vector2 uv_speed;
		

	void Awake() {
		
	}
	

	///<summary>
	/// TextureOffsetを開始します
	///</summary>
	void Start() {
		uv_speed = speed;
	}

	///<summary>
	/// TextureOffsetを更新します
	///</summary>
	void Update(){
		if(PauseManager.Pause == true){
			return;
		}

		// The per-frame step is 100 × deltaTime × speed, e.g. speed.x 0.002 at deltaTime 0.02 adds
		// 0.004.
		float x = renderer.material.mainTextureOffset.x + 100f * Time.deltaTime * uv_speed.x;
		float y = renderer.material.mainTextureOffset.y + 100f * Time.deltaTime * uv_speed.y;

		// An axis that reaches 1 restarts at 0, which keeps the offset within one texture width.
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(x >= 1 ? 0 : x, y >= 1 ? 0 : y));
	}

	private void SetSpeed(Vector2 arg_speed){
		uv_speed = arg_speed;
	}

	private void InitSpeed(){
		uv_speed = speed;
	}

}
