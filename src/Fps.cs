/*
 * At Start, sets the frame pacing from fpstype and publishes the chosen rate in the static
 * GameFps. Fps60 uses vSyncCount 1 and Fps30 uses vSyncCount 2. Custtom turns vsync off and
 * targets game_fps. When a text is assigned and FpsDrawFlag is on, Update averages the
 * instantaneous rates over fpsdraw.interval seconds and then writes the result to the tk2d text.
 */
using UnityEngine;

public class Fps : MonoBehaviour 
{
	//変数宣言
	private int frame;			//一秒間のフレームを測るフレーム
	private float frameRate;	//1フレームごとの実行速度
	private float now_time;		//現在経過した時間
	private string scene_name;	//今のシーン名

	public FpsType fpstype;
	public FpsDraw fpsdraw;

	private bool fps_set = false;		//FPSの値をセットしたかどうか

	public int game_fps = 30;

	public static int GameFps
	{
		get; private set;
	}

	//fpsを表示させるかどうか
	[System.Serializable]
	public class FpsDraw
	{
		public bool FpsDrawFlag;				//fpsを表示させるかどうか
		public tk2dTextMesh fps_text;			//fps表示用テキスト
		public float interval = 1f;				//fpsの値を何秒毎に変化させるか
	}

	public enum FpsType
	{
		Fps60 = 0,									//60fpsで行う
		Fps30,										//30fpsで行う
		Custtom,									//帯域幅調整
	};

	void Awake()
	{	

		//もしもテキストを持っていたら
		if( fpsdraw.fps_text != null )
		{
			//テキストの大きさを設定
			fpsdraw.fps_text.scale = new Vector3( 0.3f, 0.3f, 1f );
		}
	
	}

	void Start () 
	{
		//fps値をセットする
		switch( fpstype )
		{
		//60にセット
		case FpsType.Fps60:

			//60FPS
			QualitySettings.vSyncCount = 1;
			GameFps = 60;
			break;
		case FpsType.Fps30:
			
			//30FPS
			QualitySettings.vSyncCount = 2;
			GameFps = 30;
			break;
		case FpsType.Custtom:
			
			//帯域幅をgame_fpsにする
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = game_fps;
			GameFps = game_fps;
			break;
		default:
			
			// The default branch leaves GameFps unchanged, so it keeps any earlier value or 0.
			QualitySettings.vSyncCount = 1;
			break;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		//もしもテキストを持っていなかったら戻る
		if( fpsdraw.fps_text == null )
			return;

		//フラグの切り替え
		fpsdraw.fps_text.enabled = fpsdraw.FpsDrawFlag;

		//trueなら計算を行う
		if( fpsdraw.FpsDrawFlag == true )
		{
			//経過時間計算
			now_time += Time.deltaTime;

			//Time.timeScaleは3Dモデルの動作や物理演算など、「ゲーム本体」の動作時間をスケーリングする
			frameRate += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
			// Each frame adds timeScale/deltaTime. With timeScale 1 and frames of 0.02s and 0.04s,
			// the sum is 50+25=75 over 2 frames, which is shown as 37.5. frame is at least 1
			// whenever the average is taken.
			frame++;
			//計測開始からintervalの時間が経過したら
			if ( now_time >= fpsdraw.interval )
			{
				//今のFPS値
				float fps_num = frameRate / (frame);

				//テキストにFPSを表示させる
				fpsdraw.fps_text.text = "FPS: " + fps_num;

				//計測をリセットする
				now_time = 0;
				frameRate = 0;
				frame = 0;
			}
		}
	}
}
