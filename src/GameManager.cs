/*
 * Runs one stage of play. Awake pauses the game, and Start builds the map, sets up the player,
 * saves the stage's time limit in Session and starts the GameStart coroutine. That coroutine plays
 * the opening animation, turns on player gravity and fades the overlay out. Only then does it set
 * start and clear the pause flag, so Update stays idle until it ends. On each unpaused frame,
 * Update runs the actions registered through SetRun and counts the time limit down. Leaving the
 * stage loads another scene; the Result scene reads the Session values written here.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System;

public class GameManager : Singleton<GameManager>
{
	public enum Type
	{
		ゲーム,
		エディタ,
	}

	/// <summary>
	/// Only the エディタ value lets Editor open the map editor scene.
	/// </summary>
	public Type アプリ種類;
	[SerializeField]
	private AdManager admanager;
	[SerializeField]
	private Player player;
	[SerializeField]
	private UIPanel button;

	[SerializeField]
	private StartAnimation start_anima;
	[SerializeField]
	private Transform pause;

	[SerializeField]
	private StatusBar statusbar;

	private PauseManager pause_manager;
	private MapManager map_manager;
	public int limittime { get; private set; }

	private bool start;
	private int max_limittime;
	private bool bgmchange;

	/// <summary>
	/// Per-frame callbacks added by SetRun. Update invokes them in the order they were added, and
	/// only after the start sequence has finished and while the game is not paused.
	/// </summary>
	private List<Action> runlist = new List<Action>();

	private void Awake()
	{
		// Keeps Update from running the countdown and callbacks until GameStart clears this flag
		// at the end of the intro.
		PauseManager.Pause = true;
		Time.timeScale = 1.0f;
		this.map_manager = Singleton<MapManager>.Instance;
		this.pause_manager = this.GetComponent<PauseManager>();
	}

	//初期化
	private void Start()
	{
		FadeManager.SetHalfTexture(false);
		Invoke("showad", 0.5f);

		this.map_manager.MapGenerate();
		player.Init();
		map_manager.EndInit();

		//ステージ番号
		statusbar.stagenumber.text = Session.GetString("Package", "STAGE1-1");
		//最大の残り時間
		max_limittime = map_manager.maptime;
		string mapname = Session.GetString("MapName", "map1-1");
		// Saved under the map name, e.g. "Map2-3LimitTime". Result reads it as the default best
		// clear time.
		Session.SetInt(mapname + "LimitTime", max_limittime);
		limittime = max_limittime;
		//残り時間表示
		LimitTimeFont();
		// スタート
		StartCoroutine("GameStart");
	}

	//ゲームスタート演出
	private IEnumerator GameStart()
	{
		float addtime = 0.0f;
		int i = 0;
		int frame = 0;
		// The jingle fades out over the length of the opening clip, so it ends together with the
		// animation.
		AudioObject sound = AudioController.Play("スタート演出");
		sound.FadeOut(start_anima.alice.animation.clip.length);

		yield return null;

		start_anima.alice.animation.Play();

		while (start_anima.alice.animation.isPlaying)
		{
			addtime += Time.deltaTime;
			frame++;

			// Wraps the colour index so the spiral keeps cycling through spiral_color for as long
			// as the clip plays.
			if (i >= start_anima.spiral_color.Length)
			{
				i = 0;
			}

			MyException.SetColor(start_anima.bg, start_anima.spiral_color[i]);
			// The colour moves on every 10 frames; at 60 frames per second that is six colours a
			// second.
			if (frame % 10 == 0)
			{
				i++;
			}

			// The fade overlay goes from transparent to opaque over the clip; e.g. halfway through
			// a 2 second clip, alpha is 0.5.
			float alpha = Mathf.Lerp(0.0f, 1.0f, addtime / start_anima.alice.animation.clip.length);
			MyException.SetColor(start_anima.fade, alpha);

			yield return null;
		}

		MyException.SetColor(start_anima.fade, 1.0f);

		yield return null;

		AudioController.PlayMusic("プレイ中");

		yield return null;

		// Gravity is turned on while the overlay is still opaque, before the intro sprites are
		// hidden.
		player.rigidbody.useGravity = true;

		yield return null;

		addtime = 0.0f;
		MyException.SetActive(start_anima.alice, false);
		MyException.SetActive(start_anima.spiral, false);
		MyException.SetColor(start_anima.bg, 0.0f);

		yield return null;

		//フェードアウト
		while (addtime <= 1.0f)
		{
			// Fades the overlay back out over about one second, from alpha 1 to 0.
			addtime += Time.deltaTime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, addtime / 1.0f);
			MyException.SetColor(start_anima.fade, alpha);

			yield return null;
		}

		start_anima.parent.SetActive(false);

		yield return null;

		// From here on, Update runs the callbacks and the countdown.
		start = true;
		PauseManager.Pause = false;

		yield return null;
	}

	/// <summary>
	/// Formats limittime, in seconds, as 0M:SS. For example, 95 gives t=1, f=3, s=5 and "01:35",
	/// while 120 gives "02:00" because the remainder is 0.
	/// </summary>
	private void LimitTimeFont()
	{
		StringBuilder sb = new StringBuilder();
		int t = limittime / 60;
		int f = (limittime % 60) == 0 ? 0 : (limittime % 60) / 10;
		int s = (limittime % 60) == 0 ? 0 : (limittime % 60) - (f * 10);
		sb.Append("0");
		sb.Append(t);
		sb.Append(":");
		sb.Append(f);
		sb.Append(s);
		statusbar.limittime.text = sb.ToString();
	}

	//残り時間
	private void LimitTime()
	{
		LimitTimeFont();

		// One second is taken off every Fps.GameFps frames, so the countdown follows the frame
		// count rather than real elapsed time.
		if (Time.frameCount % Fps.GameFps == 0)
		{
			limittime--;
		}

		// Clamps the time at zero and shows "00:00", overwriting the text that LimitTimeFont wrote
		// just before.
		if (limittime <= 0)
		{
			limittime = 0;
			statusbar.limittime.text = "00:0" + limittime.ToString();
		}
		else if (limittime <= 30 && !bgmchange)
		{
			// bgmchange makes the music switch happen only once, on the first frame with 30 or
			// fewer seconds left.
			bgmchange = true;
			AudioController.PlayMusic("残り時間わずか");
		}
	}

	private void Update()
	{
		if (!start || PauseManager.Pause)
		{
			return;
		}
		for (int i = 0; i < runlist.Count; i++)
		{
			runlist[i].Invoke();
		}
		LimitTime();
	}

	// ステージクリア
	private void StageClear()
	{
		Session.SetBoolean("StageClear", true);
		// Saves the elapsed time, not the remaining time: with a 120 limit and 45 left this saves
		// 75, which Result shows and compares with the best time.
		Session.SetInt("LimitTime", max_limittime - limittime);
		Result();
	}

	//ゲームオーバー
	private void GameOver()
	{
		Session.SetBoolean("StageClear", false);
		Result();
	}

	//ゲーム終了(ゲーム結果画面へ)
	public void Result()
	{
		FadeManager.LoadLevel("Result");
	}

	//バナー表示
	private void showad()
	{
		if (admanager != null)
		{
			admanager.AdShowBanner();
		}
	}

	public void SetRun(string key, Action action)
	{
		// The key argument is not stored; only the action is added, so adding the same action
		// twice runs it twice per frame.
		Debug.Log(action.Method.DeclaringType);
		runlist.Add(action);
	}

	private void OnDestroy()
	{
		StopCoroutine("GameStart");
	}

	private void OnButtonUp(GameObject tapobj)
	{
		AudioController.Play("決定音");
		// Any button not named StageSelect resumes play through the pause manager.
		if (tapobj.name == "StageSelect")
		{
			StageSelect();
		}
		else
		{
			pause_manager.OffPause();
		}
	}

	//ステージセレクトへ
	public void StageSelect()
	{
		// Leaving a paused stage undoes the pause as OffPause does.
		PauseManager.Pause = false;
		Time.timeScale = 1.0f;
		FadeManager.LoadLevel("StageSelect");
	}

	public void Editor()
	{
		if (アプリ種類 == Type.エディタ)
		{
			// Only in the editor app type does this fade to the MapEditor scene; in the game type
			// it does nothing.
			Singleton<FadeManager>.Instance.GraduallyDarkly("MapEditor",0.25f);
		}
	}

	/// <summary>
	/// Inspector groups that hold the references used by the intro sequence and by the status bar.
	/// </summary>
	[Serializable]
	public class StartAnimation
	{
		public GameObject parent;
		public tk2dSprite bg;
		public tk2dSprite alice;
		public tk2dSprite fade;
		public tk2dSprite spiral;
		public Color[] spiral_color;
	}

	[Serializable]
	public class StatusBar
	{
		public GameObject parent;
		public tk2dTextMesh stagenumber;
		public tk2dTextMesh limittime;
	}
}
