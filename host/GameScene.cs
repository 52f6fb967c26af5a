using UnityEngine;

/// <summary>
/// The Game scene: GameManager and PauseManager, the map with its block prefabs, the player, the
/// control and pause buttons, the pause menu, the start animation, the status bar and Fps.
/// </summary>
public static class GameScene
{
	public static void Load()
	{
		Common.Add("Game");
		AdManager admanager = GameObject.Find("Ad").GetComponent<AdManager>();

		GameObject manager = Build.Make("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		PauseManager pause = manager.AddComponent<PauseManager>();
		if (Scenes.EditorApp)
		{
			game.アプリ種類 = GameManager.Type.エディタ;
		}

		// The map: 13 x 17 cells of 32 units on the frame, centred on x 0.
		tk2dSprite frame = Build.Sprite("Frame", null, -272, -160, 544, 416);
		frame.spriteName = "背景01";
		// The frame's edges, where walkers and traps turn (layer 12).
		Wall(frame.gameObject, 272, 432, 544, 32);
		Wall(frame.gameObject, 272, -16, 544, 32);
		Wall(frame.gameObject, -16, 208, 32, 416);
		Wall(frame.gameObject, 560, 208, 32, 416);
		tk2dSprite tutorial = Build.Sprite("Tutorial", null, 0, 300, 320, 96);
		tutorial.renderer.enabled = false;

		GameObject player = Build.Make("Player", null, 0, 0, "Player");
		player.layer = Blocks.PlayerLayer;
		Art(player, "アリス");
		Build.Box(player);
		player.AddComponent<Rigidbody>().useGravity = false;
		Player alice = player.AddComponent<Player>();

		GameObject map = Build.Make("MapManager");
		MapGenerator generator = map.AddComponent<MapGenerator>();
		generator.frame = frame.transform;
		Build.Set(generator, "blockstorage", Blocks.Storage());
		Build.Set(generator, "player_initpos", player.transform);
		MapManager mapmanager = map.AddComponent<MapManager>();
		Build.Set(mapmanager, "generator", generator);
		Build.Set(mapmanager, "frame", frame);
		Build.Set(mapmanager, "tutorial", tutorial);

		// The control buttons send OnButtonDown and OnButtonUp to the player; they and the pause
		// button are switched off while paused.
		GameObject buttons = Build.Make("Buttons", null, 0, -400);
		UIPanel panel = buttons.AddComponent<UIPanel>();
		UIButton pausebutton = Build.Button("Pause", buttons, pause.OnPause);
		pausebutton.transform.localPosition = new Vector3(260, 840, 0);
		UIButton[] controls = new UIButton[]
		{
			Control("Left", buttons, -240, player),
			Control("Right", buttons, -120, player),
			Control("Jump", buttons, 120, player),
			Control("Magic", buttons, 240, player),
			pausebutton,
		};

		// The pause menu: its buttons send OnButtonUp to GameManager, "StageSelect" leaves, any
		// other resumes.
		GameObject menu = Build.Make("PauseMenu");
		Art(menu, "ポーズ");
		Build.Tap(Build.Make("Resume", menu, 0, 80), manager);
		Build.Tap(Build.Make("StageSelect", menu, 0, -80), manager);
		menu.SetActive(false);

		Build.Set(pause, "pause", menu);
		Build.Set(pause, "admanager", admanager);
		Build.Set(pause, "button", controls);

		GameManager.StatusBar statusbar = new GameManager.StatusBar();
		statusbar.parent = Build.Make("StatusBar", null, 0, 440);
		statusbar.stagenumber = Build.Text("StageNumber", statusbar.parent);
		statusbar.stagenumber.transform.localPosition = new Vector3(-200, 0, 0);
		statusbar.limittime = Build.Text("LimitTime", statusbar.parent);
		statusbar.limittime.transform.localPosition = new Vector3(100, 0, 0);

		// The start animation: the legacy clip on alice sets its length.
		GameManager.StartAnimation start = new GameManager.StartAnimation();
		start.parent = Build.Make("StartAnimation");
		start.bg = Build.Sprite("StartBG", start.parent, 0, 0, 640, 960);
		start.spiral = Build.Sprite("Spiral", start.parent, 0, 0, 640, 640);
		start.alice = Build.Sprite("StartAlice", start.parent, 0, 0, 128, 128);
		AnimationClip clip = new AnimationClip();
		clip.name = "スタート演出";
		clip.length = 2.0f;
		start.alice.gameObject.AddComponent<Animation>().clip = clip;
		start.fade = Build.Sprite("StartFade", start.parent, 0, 0, 640, 960);
		start.fade.color = new Color(1, 1, 1, 0);
		start.spiral_color = new Color[] { new Color(1, 0, 0), new Color(1, 1, 0), new Color(0, 1, 0), new Color(0, 1, 1), new Color(0, 0, 1), new Color(1, 0, 1) };

		Build.Set(game, "admanager", admanager);
		Build.Set(game, "player", alice);
		Build.Set(game, "button", panel);
		Build.Set(game, "start_anima", start);
		Build.Set(game, "pause", menu.transform);
		Build.Set(game, "statusbar", statusbar);

		// Back to the map editor after a test play.
		if (Scenes.EditorApp)
		{
			Build.Button("Editor", statusbar.parent, game.Editor).transform.localPosition = new Vector3(-260, -60, 0);
		}

		Fps fps = Build.Make("Fps").AddComponent<Fps>();
		fps.fpstype = Fps.FpsType.Fps60;
		fps.fpsdraw = new Fps.FpsDraw();
		fps.fpsdraw.FpsDrawFlag = true;
		fps.fpsdraw.fps_text = Build.Text("FpsText", fps.gameObject);
		fps.transform.localPosition = new Vector3(-260, 460, 0);
	}

	static void Wall(GameObject frame, float x, float y, float width, float height)
	{
		GameObject wall = Build.Make("Wall", frame, x, y);
		wall.layer = Blocks.EnemyLayer;
		Build.Box(wall, width, height);
	}

	static void Art(GameObject obj, string sprite)
	{
		obj.AddComponent<Renderer>().size = new Vector3(32, 32, 0);
		obj.AddComponent<tk2dSprite>().spriteName = sprite;
	}

	// A control button: press and release go to the player, the UIButton lets pause switch it off.
	static UIButton Control(string name, GameObject parent, float x, GameObject player)
	{
		GameObject obj = Build.Make(name, parent, x, 0);
		Build.Tap(obj, player);
		return obj.AddComponent<UIButton>();
	}
}
