using UnityEngine;

/// <summary>
/// What every scene holds: the main camera, the FadeManager with its black texture, the "Ad"
/// object with AdManager and the ad placeholder objects it finds by name, and the AudioController
/// with an item for every audio id the code plays.
/// </summary>
public static class Common
{
	// The server stand-in on this machine; env GAME_SERVER (Engine.ServerHost) names it.
	public static string ServerUrl
	{
		get
		{
			return "http://" + (string.IsNullOrEmpty(Engine.ServerHost) ? "127.0.0.1:8765" : Engine.ServerHost) + "/";
		}
	}

	// Audio ids and their clip lengths in seconds.
	static readonly string[] audioname = {
		"決定音", "ポーズ音", "ジャンプ台", "クッキーひび", "クッキー破壊", "クッキー消す", "帽子屋怒り",
		"スタート演出", "リザルト(クリア)", "リザルト(ノットクリア)",
		"オープニング", "タイトル", "セレクト", "プレイ中", "残り時間わずか",
	};
	static readonly float[] audiolength = {
		0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 1.0f,
		2.0f, 3.0f, 3.0f,
		20.0f, 60.0f, 60.0f, 90.0f, 30.0f,
	};

	public static Camera Add(string scene)
	{
		GameObject obj = Build.Make("Main Camera", null, 0, 0, "MainCamera");
		obj.transform.position = new Vector3(0, 0, -100);
		Camera camera = obj.AddComponent<Camera>();
		camera.orthographicSize = Engine.ScreenHeight * 0.5f;

		FadeManager fade = Build.Make("FadeManager").AddComponent<FadeManager>();
		fade.blackTexture = Build.Sprite("BlackTexture", fade.gameObject, 0, 0, Engine.ScreenWidth, Engine.ScreenHeight);
		fade.blackTexture.color = new Color(0, 0, 0, 0);
		fade.blackTexture.gameObject.SetActive(false);

		Ad(scene);
		Audio();
		return camera;
	}

	// The button panel under the picture; ObjectPositionChange keeps the two clear of the banner.
	public static GameObject Layout(Camera camera, GameObject layout, tk2dSprite bg, GameObject parent)
	{
		GameObject panel = Build.Make("Buttons", parent, 0, -380);
		panel.AddComponent<UIPanel>().height = 200;
		// The panel's position is its lower edge, where ObjectPositionChange puts it.
		ObjectPositionChange position = layout.AddComponent<ObjectPositionChange>();
		position.view_camera = camera;
		position.ui_camera = camera;
		position.bg = bg;
		position.buttonbg = Build.Sprite("ButtonBG", panel, 0, 100, 640, 200);
		position.button = panel.transform;
		position.deco = new ObjectPositionChange.Decoration();
		position.deco.top = Build.Sprite("DecoTop", null, 0, 440, 640, 80).gameObject;
		position.deco.bottom = Build.Sprite("DecoBottom", null, 0, -440, 640, 80).gameObject;
		return panel;
	}

	// The full-screen ad view: its frame waits inactive; its close button runs the given actions.
	public static ActAd ActAd(AdManager admanager, params EventDelegate.Callback[] close)
	{
		GameObject obj = Build.Make("ActAd");
		ActAd actad = obj.AddComponent<ActAd>();
		actad.admanager = admanager;
		GameObject view = Build.Make("ActWebView", obj);
		view.AddComponent<Renderer>().size = new Vector3(560, 800, 0);
		actad.actwebview = view.AddComponent<ActWebView>();

		actad.frame = Build.Sprite("Frame", obj, 0, 0, 600, 900).gameObject;
		UIButton button = Build.Button("Close", actad.frame, null);
		button.transform.localPosition = new Vector3(0, -420, 0);
		foreach (EventDelegate.Callback action in close)
		{
			button.onClick.Add(new EventDelegate(action));
		}
		actad.frame.SetActive(false);
		return actad;
	}

	// AdManager turns on the slots the scene's code shows: the banner everywhere but the editor,
	// the icon in Game (pause), the big banner in Result.
	static void Ad(string scene)
	{
		GameObject ad = Build.Make("Ad");
		AdManager manager = ad.AddComponent<AdManager>();
		manager.BannerControll = scene != "MapEditor";
		manager.IconControll = scene == "Game";
		manager.BigBannerControll = scene == "Result";

		if (manager.BannerControll)
		{
			// A 320x50 banner: its base sprite is twice that size.
			manager.TargetBannerBaseName = "AdBannerPos";
			Build.Sprite("AdBannerPos", ad, 0, -Engine.ScreenHeight * 0.5f + 50, 640, 100);
			Build.Make("NendAdBanner", ad).AddComponent<NendAdBanner>();
			ImobileSdkAdPlugin imobile = Build.Make("imobileAdBanner", ad).AddComponent<ImobileSdkAdPlugin>();
			Imobile(imobile, 3);
			AdWebViewBanner webview = Build.Make("AdWebViewBanner", ad).AddComponent<AdWebViewBanner>();
			WebViewBanner(webview, 0, 1);
		}
		if (manager.IconControll)
		{
			manager.TargetIconBaseName = "AdIconPos";
			Build.Sprite("AdIconPos", ad, 0, 0, 128, 128);
			Build.Make("AdNendIcon", ad).AddComponent<NendAdIcon>();
			AdImobileIcon imobile = Build.Make("AdImobileIcon", ad).AddComponent<AdImobileIcon>();
			imobile.publisherId = 1;
			imobile.mediaId = 1;
			imobile.spotId = 1;
			imobile.mediaIdTab = 2;
			imobile.spotIdTab = 2;
			AdWebViewIcon webview = Build.Make("AdWebViewIcon", ad).AddComponent<AdWebViewIcon>();
			Build.Set(webview, "os", 1);
			webview.AID = 10109;
			webview.UrlAdWebViewIcon = ServerUrl + "adview.php";
		}
		if (manager.BigBannerControll)
		{
			// A 300x250 banner placed on its base sprite.
			manager.TargetBigBannerBaseName = "AdBigBannerPos";
			Build.Sprite("AdBigBannerPos", ad, 0, 0, 600, 500);
			Build.Make("AdNendBigBanner", ad).AddComponent<NendAdBanner>();
			ImobileSdkAdPlugin imobile = Build.Make("imobileAdBigBanner", ad).AddComponent<ImobileSdkAdPlugin>();
			Imobile(imobile, 6);
			AdWebViewBanner webview = Build.Make("AdWebViewBigBanner", ad).AddComponent<AdWebViewBanner>();
			WebViewBanner(webview, 1, 2);
		}
		if (scene == "StageSelect")
		{
			// The offer wall: a release over "MoreApp" opens it; i-mobile's wall is "ImobileWall".
			// It waits inactive until StageSelect shows it (its othergame) when ads are on.
			GameObject moreapp = Build.Sprite("MoreApp", ad, 0, 0, 160, 80).gameObject;
			Build.Box(moreapp, 160, 80);
			moreapp.SetActive(false);
			AdsImobile wall = Build.Make("ImobileWall", ad).AddComponent<AdsImobile>();
			wall.publisherId = "1";
			wall.mediaid = "1";
			wall.spotid = "1";
		}
	}

	static void Imobile(ImobileSdkAdPlugin plugin, int position)
	{
		Build.Set(plugin, "displayposition", position);
		plugin.publisher_id = "1";
		plugin.media_id = "1";
		plugin.spot_id = "1";
		plugin.media_id_Tab = "2";
		plugin.spot_id_Tab = "2";
	}

	static void WebViewBanner(AdWebViewBanner banner, int size, int position)
	{
		Build.Set(banner, "bannersize", size);
		Build.Set(banner, "displayposition", position);
		banner.UrlAdWebViewBanner = ServerUrl + "bundle/adview.php";
	}

	static void Audio()
	{
		AudioController controller = Build.Make("AudioController").AddComponent<AudioController>();
		controller.AudioItems = new AudioItem[audioname.Length];
		for (int i = 0; i < audioname.Length; i++)
		{
			AudioItem item = new AudioItem();
			item.Name = audioname[i];
			item.Clip = new AudioClip(audioname[i], audiolength[i]);
			controller.AudioItems[i] = item;
		}
	}
}
