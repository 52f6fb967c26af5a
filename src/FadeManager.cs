/*
 * Fades the opacity of a full-screen tk2d sprite to cover scene changes or to dim the screen. Each
 * public entry point starts a coroutine. TransScene fades to black, runs an optional callback,
 * loads the scene and fades back in. Darkly fades out, unloads unused assets, notifies the
 * AdManager and loads the scene. Brightly fades in and then deactivates the sprite. isFading is
 * set when a fade starts. The static wrappers forward to the one object that Singleton resolves as
 * Instance.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : Singleton<FadeManager>
{
	public bool isFading { get; set; }		//フェードを行っているかどうか

	private AdManager admanager = null;
	
	public tk2dSprite blackTexture;			//表示するテクスチャ、不透明度を操作する

	private float fadeAlpha;				//フェードの不透明度

	private Vector3 screen_center;			//画面中央
	private Vector3 screen_pos;				//画面中央との距離（タッチしたポジション）
	
	public void Awake()
	{
		//自分自身のInspector上の番号と、Instance（今表示しているシーン？）番号が違ったら（二つ以上このゲームオブジェクトがあるなら消す）
		if( this != Instance)
		{
			// Any copy that is not the resolved Instance destroys itself and returns, so the
			// AdManager lookup below runs only on the object that remains.
			Destroy(this.gameObject);
			return;
		}

		//もしもAdManagerを持っているなら取る
		if( GameObject.Find( "Ad" ) != null )
		{
			admanager = GameObject.Find( "Ad" ).GetComponent< AdManager >();
		}

		//画面中央を求める
		this.screen_center.x = Screen.width * 0.5f;
		this.screen_center.y = Screen.height * 0.5f;
	}
	
	//シーンを読み込むとき
	public void LoadLevel(string scene, float interval, float arg_start_time = 0f, System.Action arg_action = null )
	{
		StartCoroutine( TransScene( scene, interval, arg_start_time,arg_action ) );
	}

	/// <summary>
	/// Loads the level.
	/// シーン移動を行う
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static void LoadLevel( string scene )
	{
		Instance._LoadLevel( scene );
	}

	/// <summary>
	/// Loads the level.
	/// シーン移動を行う
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void _LoadLevel( string scene )
	{
		//ここでシーン移動を行う前にアドマネージャーに通知を行う
		if( admanager != null )
		{
			admanager.SceanMove();
		}
		Application.LoadLevel( scene );
	}

	//シーンを読み込むとき
	public void HalfLoadLevel( float interval )
	{
		StartCoroutine( TransHalfScene( interval ) );
	}

	//フェード用テクスチャを最前に表示する
	public static void SetFadeTexture()
	{
		Instance._SetFadeTexture();
	}

	//フェード用テクスチャを最前に表示する
	public void _SetFadeTexture()
	{
		MyException.SetActive( blackTexture, true );
		MyException.SetColor( blackTexture, 1f );
	}

	//徐々に明るくなる
	public void GraduallyBrightly( float interval )
	{
		StartCoroutine( Brightly( interval ) );
	}
	
	//徐々に暗くなる
	public void GraduallyDarkly( string arg_scene_name, float interval )
	{
		StartCoroutine( Darkly( arg_scene_name, interval ) );
	}
	
	private IEnumerator TransScene( string scene, float interval, float arg_start_time,System.Action arg_action )
	{
		isFading = true;
		
		//開始時間
		yield return new WaitForSeconds( arg_start_time );

		float time = 0f;
		while(time <= interval)
		{
			// Alpha rises linearly: with interval 0.5 and time 0.25, time / interval is 0.5, so
			// alpha is 0.5. The loop ends on the first frame where time exceeds interval.
			this.fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
			PublicMethod.SetAlpha( blackTexture , this.fadeAlpha );
	
			time += Time.deltaTime;
		
			yield return 0;
		}

		//シーン遷移前にデリゲート各オブジェクトが「やって」欲しいことを渡してくる
		if( arg_action != null )
		{
			// The callback runs while the screen is fully black and just before the scene load is
			// requested.
			arg_action();
		}	

		Application.LoadLevel( scene );
		
		time = 0f;
		while(time <= interval)
		{
			this.fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
			PublicMethod.SetAlpha( blackTexture , this.fadeAlpha );
			
			time += Time.deltaTime;
			
			yield return 0;
		}

		// Alpha is set to exactly 0 because the last loop pass uses a time at or below interval
		// and can leave a small residual opacity.
		PublicMethod.SetAlpha( blackTexture , 0f );
	
		isFading = false;	
	}
	
	public IEnumerator Darkly( string arg_scene_name, float interval )
	{
		//フェード用テクスチャを有効化
		MyException.SetActive( blackTexture, true );

		isFading = true;
		
		//フェード用テクスチャの不透明度を0にする
		MyException.SetColor( blackTexture, 0f );

		yield return null;
		
		float time = 0f;
		while(time <= interval)
		{
			// Here time advances before the lerp. Mathf.Lerp clamps t, so the step where time
			// passes interval still gives exactly 1.
			time += Time.deltaTime;
			fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);

			MyException.SetColor( blackTexture, fadeAlpha );
			
			yield return 0;
		}
		
		//フェード用テクスチャの不透明度を1にする
		MyException.SetColor( blackTexture, 1f );
	
		//不要アセットを削除する
		yield return Resources.UnloadUnusedAssets();

		// The AdManager is looked up by name again instead of being read from the cached field. It
		// is then told of the move before the load, as in _LoadLevel.
		AdManager admanager = PublicMethod.FindGetComponent< AdManager >( "Ad" );
		if( admanager != null )
		{
			admanager.SceanMove();
		}

		//指定されたシーンに移動する
		Application.LoadLevel( arg_scene_name );	
	}
	
	public IEnumerator Brightly( float interval )
	{
		isFading = true;
		
		//フェード用テクスチャを有効化
		MyException.SetActive( blackTexture, true );

		//フェード用テクスチャの不透明度を1にする
		MyException.SetColor( blackTexture, 1f );

		yield return null;
		
		float time = 0f;
		while(time <= interval)
		{
			time += Time.deltaTime;
			fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
			
			MyException.SetColor( blackTexture, fadeAlpha );
			
			yield return 0;
		}
		
		//フェード用テクスチャの不透明度を0にする
		MyException.SetColor( blackTexture, 0f );
		
		isFading = false;	
		
		//フェード用テクスチャを無効化
		blackTexture.gameObject.SetActive( false );
		yield return null;	
	}

	/// <summary>
	/// Sets the half texture.
	/// タッチを塞ぐかどうか
	/// </summary>
	public static void SetHalfTexture( bool active )
	{
		Instance._SetHalfTexture( active );
	}

	private void _SetHalfTexture( bool active  )
	{
		//フェード用テクスチャを有効化
		MyException.SetActive( blackTexture, active );

		// When active the sprite gives a half-opaque overlay at 0.5; when inactive its alpha is
		// also set to 0 as it is hidden.
		MyException.SetColor( blackTexture, active  ? 0.5f : 0f );
	}

	//明るさを変えないフェード
	private IEnumerator TransHalfScene( float interval )
	{
		isFading = true;
		
		float time = 0f;
		// Starts fully opaque and fades to clear over interval without loading a scene.
		fadeAlpha = 1f;
		while(time <= interval)
		{
			this.fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
			PublicMethod.SetAlpha( blackTexture , this.fadeAlpha );
			
			time += Time.deltaTime;
			
			yield return 0;
		}
		
		PublicMethod.SetAlpha( blackTexture , 0f );
		
		isFading = false;	
	}
}
