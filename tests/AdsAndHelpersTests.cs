/*
 * Drives ad managers, ad views, device plug-ins and small helper behaviours through whole game
 * scenes or through scenes the test builds itself. Each test then checks what the code printed to
 * Log, the requests recorded in GameServer.Requests, the values left in PlayerPrefs, and the
 * margins and visibility of web views. Most tests first store preference keys that pick an ad
 * network or mode, and only then load a scene, advance Frames or Tap buttons, because that setup
 * is read as objects wake, start or run later frames. Log checks match lines by substring, so the
 * exact text the game prints is part of what these tests pin down. Pixel figures below assume the
 * 640 by 960 screen that the tablet test restores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// AdManager, the other ad views and plug-ins (ActiveCloseButton among them), the scrolling textures, and the forwarders
/// and small behaviours outside Result and MapEditor, then the rules they rest on: ads off,
/// the wall modes, the tablet ids and where the web and native banners sit.
/// </summary>
public class AdsAndHelpersTests : GameTest
{
	// What reaches the owner of a forwarder.
	class Owner : MonoBehaviour
	{
		/// <summary>
		/// Calls are recorded in arrival order, and the forwarder test compares this whole list, so
		/// an extra or missing forwarded message fails it.
		/// </summary>
		public List<string> got = new List<string>();

		/// <summary>
		/// Nothing here calls these private methods directly: they are reached by name, so each
		/// name and parameter type must match what the forwarders send.
		/// </summary>
		void OnButtonDown(GameObject button)
		{
			got.Add("Down " + button.name);
		}

		void OnButtonUp(GameObject button)
		{
			got.Add("Up " + button.name);
		}

		/// <summary>
		/// Head takes a Collision because its box is a solid collider with ChildCollision, while
		/// Foot and Side take a Collider because their boxes are triggers.
		/// </summary>
		void HeadEnter(Collision c)
		{
			got.Add("HeadEnter " + c.gameObject.name);
		}

		void HeadExit(Collision c)
		{
			got.Add("HeadExit " + c.gameObject.name);
		}

		void FootEnter(Collider c)
		{
			got.Add("FootEnter " + c.name);
		}

		void FootExit(Collider c)
		{
			got.Add("FootExit " + c.name);
		}

		void SideEnter(Collider c)
		{
			got.Add("SideEnter " + c.name);
		}

		void SideExit(Collider c)
		{
			got.Add("SideExit " + c.name);
		}
	}

	/// <summary>
	/// Engine.FindAny also returns inactive objects, which the result test relies on when it checks
	/// that Rectangle has been switched off.
	/// </summary>
	static WebViewObject View(string name)
	{
		return Engine.FindAny(name).GetComponent<WebViewObject>();
	}

	/// <summary>
	/// Counts matching lines, not matches: a line that holds the text twice still adds only one.
	/// </summary>
	int Count(string text)
	{
		return Log.Split('\n').Count(l => l.Contains(text));
	}

	static GameObject Sprite(string name, float x, float y, float width, float height, GameObject parent = null)
	{
		// With parent left null the sprite is made at the scene root.
		return Build.Sprite(name, parent, x, y, width, height).gameObject;
	}

	static Vector2 Offset(GameObject obj)
	{
		// Renderer.material makes a material on first use and keeps the offsets set on it, so this
		// reads back exactly what the scrolling script wrote.
		return obj.renderer.material.mainTextureOffset;
	}

	// A scene of the test's own objects, built as the engine builds one: fields set before Awake.
	static void Scene(Action build)
	{
		// Every test registers the same name, and the banner test later calls
		// Engine.LoadScene("Views") again to rebuild the scene with new preferences, which
		// reassigns the captured variables.
		Engine.RegisterScene("Views", build);
		Engine.LoadScene("Views");
	}

	static Camera MainCamera()
	{
		// The MainCamera tag is what Camera.main looks for, and the camera sits at z -100 in front
		// of sprites at z 0.
		GameObject obj = Build.Make("Main Camera", null, 0, 0, "MainCamera");
		obj.transform.position = new Vector3(0, 0, -100);
		Camera camera = obj.AddComponent<Camera>();
		// Half the screen height makes one world unit one pixel. Half the width is then 480 × 640
		// / 960 = 320, so world (0, 0) maps to screen (320, 480) and world x 100 maps to screen x
		// 420.
		camera.orthographicSize = Engine.ScreenHeight * 0.5f;
		return camera;
	}

	static void Android(MonoBehaviour view)
	{
		// os = 1 shows up as os=1 in the ad requests the page test expects.
		Build.Set(view, "os", 1);
	}

	[Fact]
	public void DeviceMetricsAreMeasuredOnTheFirstLaunchOnly()
	{
		Engine.LoadScene("Title");
		Assert.Equal(320, PlayerPrefs.GetInt("Dpi"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("DpiRatio"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("WebDpiRatio"));
		Assert.Equal("Mobile", PlayerPrefs.GetString("Device"));
		Assert.Equal(1, Count("AndroidJava android.view.Display.getMetrics(android.util.DisplayMetrics)"));
		// Dpi still at 320 and a getMetrics count still at one show that there was no second
		// measurement. This relies on Log keeping the first launch's lines.
		Restart();
		Frames(1);
		Assert.Equal(1, Count("getMetrics"));
		Assert.Equal(320, PlayerPrefs.GetInt("Dpi"));
	}

	[Fact]
	public void GameSetsUpTheBannerAndIconNetworksFromTheSettingsAndPauseShowsTheIcons()
	{
		SeenBefore(true);
		PlayerPrefs.SetString("BannerMode", "imobile");
		PlayerPrefs.SetString("IconadMode", "webview");
		Stage("Map1-1");
		Frames(1);
		Assert.Contains("AdManager__imobile_Banner_ON", Log);
		Assert.Null(Engine.FindAny("NendAdBanner"));
		// A top margin of 860 on the 960-pixel screen leaves the bottom 100 pixels for the banner.
		Assert.Contains("AndroidJava com.nra.unityplugin.ad.imobilesdk.imobilePlugin.SetMargins(0, 860, 0, 0)", Log);
		Assert.Equal(0, Count("imobilePlugin.Show()"));
		Assert.Equal("webicon", GameObject.Find("AdIconPos").tag);
		Assert.Contains("GET /adview.php?bkcolor=000000&os=1&aid=10109&device=Mobile&iconsize=64", GameServer.Requests);
		WebViewObject icon = View("webViewObjectIcon");
		NendAdIcon icons = GameObject.Find("AdNendIcon").GetComponent<NendAdIcon>();
		// 640 − 256 − 256 and 960 − 416 − 416 leave a 128-pixel square in the middle of the
		// screen.
		Assert.Equal(new[] { 256, 416, 256, 416 }, Margins(icon));
		Assert.False(Visible(icon));
		// The native banner is not shown on the first frame. After 30 frames it has been shown
		// exactly once.
		Frames(30);
		Assert.Equal(1, Count("imobilePlugin.Show()"));
		Tap("Pause");
		Assert.True(Visible(icon));
		Assert.True(Shown(icons));
		Tap("Resume");
		Assert.False(Visible(icon));
		Assert.False(Shown(icons));
	}

	[Fact]
	public void ResultSetsUpTheBigBannerNetworkAndSwapsItForTheResultBannerAfterTheDelay()
	{
		SeenBefore(true);
		PlayerPrefs.SetString("BigBannerMode", "webview");
		PlayerPrefs.SetString("ResultBannerMode", "imobile");
		PlayerPrefs.SetFloat("close_delay_time", 1f);
		ShowResult("Map1-2", true, 100);
		Assert.Contains("AdManager__WebView_BigBanner_ON", Log);
		Assert.Contains("GET /newalicecookie/adview.php?aid=10109&device=Mobile&os=android&sean=Result", GameServer.Requests);
		WebViewObject big = View("webViewObjectBanner");
		Assert.Equal(new[] { 20, 230, 20, 230 }, Margins(big));
		Assert.False(Visible(big));
		// The result banner is made, shown once and hidden at once.
		Assert.EndsWith("imobilePlugin.SetVisibility(False)", Log.Split('\n').Last(l => l.Contains("imobilePlugin.")).Trim());
		// After these frames the big banner is on view together with Rectangle. Seventy frames
		// later both are gone, and the last native call is Show, which is the swap to the result
		// banner.
		Frames(210);
		Assert.True(GameObject.Find("Rectangle").activeSelf);
		Assert.True(Visible(big));
		Frames(70);
		Assert.False(Engine.FindAny("Rectangle").activeSelf);
		Assert.False(Visible(big));
		Assert.EndsWith("imobilePlugin.Show()", Log.Split('\n').Last(l => l.Contains("imobilePlugin.")).Trim());
	}

	[Fact]
	public void ReleaseOverMoreAppOpensTheOfferWall()
	{
		SeenBefore(true);
		PlayerPrefs.SetString("WallMode", "adcrops");
		TitleToStageSelect();
		Assert.True(GameObject.Find("MoreApp").activeSelf);
		// Only the release counts: a release away from the button, at x 300, opens nothing, while
		// a later release back over it opens the wall without a new Began.
		Engine.Touch(new Vector2(600, 140), TouchPhase.Began);
		Frames(1);
		Engine.Touch(new Vector2(300, 140), TouchPhase.Ended);
		Frames(1);
		Assert.DoesNotContain("MoreApp == ON", Log);
		Engine.Touch(new Vector2(600, 140), TouchPhase.Ended);
		Frames(1);
		Assert.Contains("MoreApp == ON", Log);
		Assert.Contains("AndroidJava com.app.supp.shinrun.AdcropsCustomizeDemoActivity.adcrops()", Log);
	}

	[Fact]
	public void SceneChangesHideTheNativeBannersFirst()
	{
		SeenBefore(true);
		PlayerPrefs.SetString("TitleBannerMode", "imobile");
		TitleToStageSelect();
		Assert.Equal("StageSelect", Application.loadedLevelName);
		Assert.Equal(1, Count("AdManager__imobile_Bana_Hide&Destroy"));
		PlayerPrefs.SetString("BannerMode", "imobile");
		PlayerPrefs.SetString("BigBannerMode", "imobile");
		Tap("Stage1");
		Frames(3);
		Assert.Equal("Game", Application.loadedLevelName);
		GameObject.Find("GameManager").SendMessage("GameOver");
		Frames(2);
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.Equal(2, Count("AdManager__imobile_Bana_Hide&Destroy"));
		// Title's banner was made hidden, then hidden before each scene change.
		Assert.Equal(3, Count("imobilePlugin.SetVisibility(False)"));
		Frames(190);
		Tap("StageSelect");
		Frames(2);
		Assert.Equal("StageSelect", Application.loadedLevelName);
		Assert.Contains("AdManager__imobile_BigBanner_Hide&Destroy", Log);
		// One more hide, for the big banner, as Result is left.
		Assert.Equal(4, Count("imobilePlugin.SetVisibility(False)"));
	}

	[Fact]
	public void BannerSwitchShowsTheChosenBannerAndWebBannersTakeTheirSpriteSize()
	{
		PlayerPrefs.SetFloat("WebDpiRatio", 2f);
		PlayerPrefs.SetString("bannertype", "webview");
		AdBanner banner = null;
		Scene(() =>
		{
			banner = Build.Make("AdBanner").AddComponent<AdBanner>();
			banner.nend = Build.Make("Native", banner.gameObject).AddComponent<NendAdBanner>();
			banner.webview = Sprite("WebBanner", 0, 0, 320, 50, banner.gameObject).AddComponent<WebViewAd>();
			banner.webview.url = Common.ServerUrl + "adview.php";
			banner.nend.gameObject.SetActive(false);
			banner.webview.gameObject.SetActive(false);
			Sprite("EscapeBanner", 0, 0, 320, 50).AddComponent<AdEscapeBaner>();
		});
		Frames(1);
		Assert.False(banner.nend.gameObject.activeSelf);
		WebViewObject web = banner.webview.GetComponent<WebViewObject>();
		Assert.False(Visible(web));
		banner.Show();
		Assert.Contains("GET /adview.php", GameServer.Requests);
		// The 320 × 50 sprite at WebDpiRatio 2 becomes 640 × 100. A top margin of 860 and zero
		// side margins put it full width across the bottom of the screen.
		Assert.Equal(new[] { 0, 860, 0, 0 }, Margins(web));
		Assert.True(Visible(web));
		banner.Hide();
		Assert.False(Visible(web));
		WebViewObject escape = View("webViewObjectEscapeBaner");
		Assert.Contains("GET /ap_bana/escape_bana_a.php?aid=YOUR_APP_ID&bkcolor=000000", GameServer.Requests);
		int[] margins = Margins(escape);
		// The escape banner's 320 × 50 sprite likewise gives a 100-pixel strip that touches the
		// bottom edge and spans the full width.
		Assert.Equal(100, Engine.ScreenHeight - margins[1] - margins[3]);
		Assert.Equal(0, margins[3]);
		Assert.Equal(new[] { 0, 0 }, new[] { margins[0], margins[2] });
		Assert.True(Visible(escape));
		// Two frames let the load coroutine resume after its yield and pass the page body to the
		// view's callback, which logs it as CallFromJS.
		Frames(2);
		Assert.Contains("CallFromJS[<!DOCTYPE html><!-- The game server stand-in: the escape banner page", Log);

		// After the reload with another banner type, the native banner object is active instead of
		// the web one.
		PlayerPrefs.SetString("bannertype", "other");
		Engine.LoadScene("Views");
		Assert.True(banner.nend.gameObject.activeSelf);
		banner.Show();
		Assert.True(Shown(banner.nend));
		banner.Hide();
		Assert.False(Shown(banner.nend));
	}

	[Fact]
	public void IconSwitchShowsTheNativeAndWebIconsAndHidesThemWhenItGoes()
	{
		PlayerPrefs.SetString("icontype", "webview");
		PlayerPrefs.SetFloat("DpiRatio", 0.5f);
		AdIcon icon = null;
		Scene(() =>
		{
			MainCamera();
			icon = Build.Make("AdIcon").AddComponent<AdIcon>();
			icon.iconobj = icon.gameObject;
			icon.nend = Build.Make("NativeIcon", icon.gameObject).AddComponent<NendAdIcon>();
			icon.webviewicon = Sprite("WebIcon", 100, 200, 128, 128, icon.gameObject).AddComponent<WebViewIcon>();
			icon.webviewicon.url = Common.ServerUrl + "adview.php?aid=1";
			icon.nend.gameObject.SetActive(false);
			icon.webviewicon.gameObject.SetActive(false);
		});
		Frames(1);
		Assert.True(icon.nend.gameObject.activeSelf);
		// iconsize=64 matches the 128-pixel sprite times DpiRatio 0.5.
		Assert.Contains("GET /adview.php?aid=1&device=Mobile&iconsize=64", GameServer.Requests);
		WebViewObject web = icon.webviewicon.GetComponent<WebViewObject>();
		// Sprite centre (100, 200) maps to screen (420, 680), counted up from the bottom. Left 420
		// − 64 = 356, right 640 − 484 = 156, bottom 680 − 64 = 616 and top 960 − 744 = 216.
		Assert.Equal(new[] { 356, 216, 156, 616 }, Margins(web));
		Assert.False(Visible(web));
		icon.Show();
		Assert.True(Visible(web));
		Assert.True(Shown(icon.nend));
		icon.Hide();
		Assert.False(Visible(web));
		Assert.False(Shown(icon.nend));
		icon.Show();
		// Destroying the AdIcon while its views are shown must hide both of them.
		UnityEngine.Object.Destroy(icon);
		Frames(1);
		Assert.False(Visible(web));
		Assert.False(Shown(icon.nend));

		PlayerPrefs.SetString("icontype", "imobile");
		Scene(() =>
		{
			icon = Build.Make("AdIcon").AddComponent<AdIcon>();
			icon.iconobj = icon.gameObject;
			Build.Make("ImobileIcon").AddComponent<AdImobileIcon>().adViewAndroidId = 7;
		});
		icon.Show();
		Assert.Contains("iMobile.showIMobileAdView(7)", Log);
		icon.Hide();
		Assert.Equal(1, Count("iMobile.hideIMobileAdView(7)"));
		UnityEngine.Object.Destroy(icon);
		Frames(1);
		// Destroying the component adds a second hide call after the one from Hide.
		Assert.Equal(2, Count("iMobile.hideIMobileAdView(7)"));
	}

	[Fact]
	public void RandomIconModeShowsTheNetworkItPickedAndABlankPositionSkipsTheIcons()
	{
		SeenBefore(true);
		PlayerPrefs.SetString("IconadMode", "rand");
		Stage("Map1-1");
		Frames(30);
		NendAdIcon icons = GameObject.Find("AdNendIcon").GetComponent<NendAdIcon>();
		Tap("Pause");
		Assert.True(Shown(icons));
		Tap("Resume");
		Assert.False(Shown(icons));

		PlayerPrefs.SetString("IconadMode", "imobile");
		Scene(() =>
		{
			Build.Make("AdNendIcon").AddComponent<NendAdIcon>();
			AdManager manager = Build.Make("Ad").AddComponent<AdManager>();
			manager.IconControll = true;
			// An empty base name must be reported in the log and must not throw.
			manager.TargetIconBaseName = "";
		});
		Assert.Contains("TargetIconBaseName==Null!!", Log);
		Assert.DoesNotContain("Exception", Log);
	}

	[Fact]
	public void PageViewsCoverTheirSpritesAndEachNamedViewIsMadeOnce()
	{
		PlayerPrefs.SetFloat("DpiRatio", 0.5f);
		PlayerPrefs.SetString("Device", "Mobile");
		Scene(() =>
		{
			Camera camera = MainCamera();
			WebView page = Sprite("Page", 0, 0, 400, 600).AddComponent<WebView>();
			page.url = Common.ServerUrl + "access_a.php";
			page.caemra = camera;
			Sprite("ActiconBase", -200, 300, 128, 128);
			Sprite("ActbanaBase", 0, -400.25f, 640, 100);
			for (int i = 0; i < 2; i++)
			{
				ActAdWebViewIcon icon = Build.Make("ActIcon" + i).AddComponent<ActAdWebViewIcon>();
				Android(icon);
				icon.AID = 10109;
				icon.UrlAdWebViewIcon = Common.ServerUrl + "adview.php";
			}
			ActAdWebViewbana bana = Build.Make("ActBana").AddComponent<ActAdWebViewbana>();
			Android(bana);
			bana.AID = 10109;
			bana.automaticDisplay = true;
			bana.UrlAdWebViewbana = Common.ServerUrl + "adview.php";
		});
		Frames(3);
		WebViewObject page = View("Page");
		Assert.Contains("CallFromJS[installed=0]", Log);
		// The 400 × 600 page sprite at the origin is centred without scaling: (640 − 400) / 2 =
		// 120 and (960 − 600) / 2 = 180.
		Assert.Equal(new[] { 120, 180, 120, 180 }, Margins(page));
		Assert.True(Visible(page));
		// Two icon objects are built but only one view is made, so there is one DispStart and one
		// request.
		Assert.Equal(1, Count("AdWebViewIcon==DispStart"));
		Assert.Single(GameServer.Requests, r => r == "GET /adview.php?bkcolor=000000&os=1&aid=10109&device=Mobile&iconsize=64");
		// The base at (−200, 300) maps to screen (120, 780). Left 120 − 64 = 56, right 640 − 184 =
		// 456, top 960 − 844 = 116 and bottom 780 − 64 = 716.
		Assert.Equal(new[] { 56, 116, 456, 716 }, Margins(View("webViewObjectIcon")));
		Assert.False(Visible(View("webViewObjectIcon")));
		Assert.Contains("GET /adview.php?bkcolor=000000&os=1&aid=10109&device=Mobile&iconsize=320", GameServer.Requests);
		// y −400.25 puts the lower edge at screen y 29.75. The asserted 29 and 831 (960 − 29 −
		// 100) show the fraction dropped and the height kept at 100.
		Assert.Equal(new[] { 0, 831, 0, 29 }, Margins(View("webViewObjectbana")));
		Assert.True(Visible(View("webViewObjectbana")));
	}

	[Fact]
	public void PlugInsCallTheDeviceSide()
	{
		Scene(() =>
		{
			AdimobileBanner banner = Build.Make("NativeBanner").AddComponent<AdimobileBanner>();
			banner.mediaId = 3;
			banner.spotId = 4;
			AdsImobile wall = Build.Make("Wall").AddComponent<AdsImobile>();
			wall.publisherId = "5";
			wall.mediaid = "6";
			wall.spotid = "7";
			Build.Make("GameAd").AddComponent<GameAd>();
			Build.Make("Observer").AddComponent<adcropsObserver>();
		});
		// These three calls happen while the scene is being built, before any frame runs. The ad
		// view creation below needs one frame.
		Assert.Contains("IMobileSdkAdsUnityPlugin.addObserver(Wall)", Log);
		Assert.Contains("IMobileSdkAdsUnityPlugin.register(5, 6, 7)", Log);
		Assert.Contains("IMobileSdkAdsUnityPlugin.start(7)", Log);
		Frames(1);
		Assert.Contains("iMobile.createIMobileAdView_Android(3, 4, 0, 0) = ", Log);
		GameObject.Find("Wall").GetComponent<AdsImobile>().Disp();
		Assert.Contains("IMobileSdkAdsUnityPlugin.show(7)", Log);
		GameObject.Find("GameAd").SendMessage("GameAdButton");
		Assert.Contains("AndroidJava jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show(com.unity3d.player.UnityPlayerActivity)", Log);
		GameObject.Find("Observer").SendMessage("showAdcrops");
		Assert.Contains("AndroidJava com.unity3d.player.UnityPlayerActivity.adcrops()", Log);
	}

	[Fact]
	public void InstallCheckLoadsItsPageOutOfSightAndHidesItOnLeavingTheTitle()
	{
		SeenBefore(true);
		Engine.LoadScene("Title");
		Frames(1);
		WebViewObject check = View("InatalCheck");
		Assert.Contains("GET /newalicecookie/access_a.php?aid=YOUR_STORE_AID", GameServer.Requests);
		// A left margin equal to the screen width and a bottom margin equal to the screen height
		// leave the visible view no area on screen.
		Assert.Equal(new[] { 640, 1, 1, 960 }, Margins(check));
		Assert.True(Visible(check));
		Frames(5);
		Tap("Logo");
		Frames(40);
		Assert.Equal("StageSelect", Application.loadedLevelName);
		Assert.False(Visible(check));
	}

	[Fact]
	public void ScrollingTexturesMoveEachFrameWrapAndOneStopsWhilePaused()
	{
		GameObject global = null, loop = null, offset = null;
		Scene(() =>
		{
			global = Sprite("Global", 0, 0, 64, 64);
			global.AddComponent<GlobalTextureOffset>().speed = new Vector2(0.5f, -0.5f);
			loop = Sprite("Loop", 100, 0, 64, 64);
			loop.AddComponent<LoopTextueOffset>().speed = new Vector2(1.8f, 1.8f);
			offset = Sprite("Offset", 200, 0, 64, 64);
			offset.AddComponent<TextureOffset>().speed = new Vector2(0.018f, 0.006f);
		});
		Frames(30);
		Near(new Vector2(0.25f, 0.7583f), Offset(global));
		Near(new Vector2(0.9f, 0.9f), Offset(loop));
		Near(new Vector2(0.9f, 0.3f), Offset(offset));
		Frames(10);
		Near(new Vector2(0.3333f, 0.675f), Offset(global));
		Near(new Vector2(-0.82f, 1.2f), Offset(loop));
		Near(new Vector2(0.18f, 0.4f), Offset(offset));
		// While paused, TextureOffset stays at (0.18, 0.4) but GlobalTextureOffset keeps moving,
		// from (0.3333, 0.675) to (0.4167, 0.5917).
		PauseManager.Pause = true;
		Frames(10);
		Near(new Vector2(0.18f, 0.4f), Offset(offset));
		Near(new Vector2(0.4167f, 0.5917f), Offset(global));
		PauseManager.Pause = false;
		Frames(10);
		Near(new Vector2(0.48f, 0.5f), Offset(offset));
	}

	static void Near(Vector2 expected, Vector2 actual)
	{
		// A tolerance of 0.002 absorbs float drift that builds up over many frames of adding
		// offsets.
		Assert.InRange(actual.x, expected.x - 0.002f, expected.x + 0.002f);
		Assert.InRange(actual.y, expected.y - 0.002f, expected.y + 0.002f);
	}

	[Fact]
	public void ForwardersPassTouchesAndContactsToTheirOwners()
	{
		Owner owner = null;
		GameObject ball = null;
		Scene(() =>
		{
			GameObject root = Build.Make("Owner");
			owner = root.AddComponent<Owner>();
			// Both forwards down and up. UpOnly, set to OnMouseUp, forwards only the release.
			Build.Tap(Build.Make("Both", root, 0, 300), root);
			Build.Tap(Build.Make("UpOnly", root, 100, 300), root).state = ButtonState.OnMouseUp;
			Build.Box(Build.Make("Head", root, 0, 0)).gameObject.AddComponent<ChildCollision>();
			Build.Box(Build.Make("Foot", root, 100, 0), 32, 32, true).gameObject.AddComponent<ChildTrigger>();
			// Side is not a child of root, so it reaches the owner only through its parent field.
			// With triggerexit set it forwards exits too, unlike Foot, which forwards only
			// FootEnter.
			ChildTriggerParent side = Build.Box(Build.Make("Side", null, 200, 0), 32, 32, true).gameObject.AddComponent<ChildTriggerParent>();
			side.parent = root;
			side.triggerexit = true;
			ball = Build.Make("Ball", null, 0, -300);
			Build.Box(ball);
			ball.AddComponent<Rigidbody>();
		});
		Tap("Both");
		Tap("UpOnly");
		// The ball is moved into each box and then back out, one frame apart, to raise enter and
		// then exit.
		foreach (float x in new[] { 0f, 100f, 200f })
		{
			ball.transform.position = new Vector3(x, 0, 0);
			Frames(1);
			ball.transform.position = new Vector3(x, -300, 0);
			Frames(1);
		}
		Assert.Equal(new[] { "Down Both", "Up Both", "Up UpOnly", "HeadEnter Ball", "HeadExit Ball", "FootEnter Ball", "SideEnter Ball", "SideExit Ball" }, owner.got);
		Assert.Contains("FootEnter", Log);
	}

	[Fact]
	public void GravityAndTutorialBodiesFreezeWhenTheyLand()
	{
		Engine.LoadScene("MapEditor");
		GameObject still = Body("Still", 5000);
		GravityControl gravity = still.AddComponent<GravityControl>();
		GameObject falling = Body("Falling", 5200);
		falling.AddComponent<GravityControl>().gravity = GravityControl.Gravity.Yes;
		GameObject item = Body("Item", 5400);
		item.AddComponent<TutorialItem>();
		Frames(1);
		Assert.DoesNotContain("Exception", Log);
		// State order is useGravity, isKinematic, constraints, isTrigger. A body without
		// Gravity.Yes is frozen at once as a kinematic trigger.
		Assert.Equal(new object[] { false, true, RigidbodyConstraints.FreezeAll, true }, State(still));
		Assert.Equal(new object[] { true, false, RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, false }, State(falling));
		Assert.Equal(new object[] { true, false, (RigidbodyConstraints)0, false }, State(item));
		// Ground is tagged Ground and stops the falling body. Floor, which is untagged, leaves the
		// tutorial item free.
		Build.Box(Build.Make("Ground", null, 5200, 0, "Ground"));
		Build.Box(Build.Make("Floor", null, 5400, 0));
		Frames(1);
		Assert.Equal(new object[] { false, true, RigidbodyConstraints.FreezeAll, true }, State(falling));
		Assert.Equal(new object[] { true, false, (RigidbodyConstraints)0, false }, State(item));
		// A box on layer 10 freezes the item in y only.
		Build.Box(Build.Make("Block", null, 5400, 0)).gameObject.layer = 10;
		Frames(1);
		Assert.Equal(new object[] { false, true, RigidbodyConstraints.FreezePositionY, true }, State(item));
		gravity.UseGravity();
		// UseGravity gives the still body the falling settings back and switches its collider off.
		Assert.Equal(new object[] { true, false, RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, false }, State(still));
		Assert.False(still.collider.enabled);
	}

	static GameObject Body(string name, float x)
	{
		GameObject obj = Build.Make(name, null, x, 0);
		Build.Box(obj);
		obj.AddComponent<Rigidbody>();
		return obj;
	}

	static object[] State(GameObject obj)
	{
		return new object[] { obj.rigidbody.useGravity, obj.rigidbody.isKinematic, obj.rigidbody.constraints, obj.collider.isTrigger };
	}

	[Fact]
	public void OptionCloseHidesItsPanelAndFontShadowFollowsItsBaseText()
	{
		GameObject panel = null;
		tk2dTextMesh text = null, shadow = null;
		Scene(() =>
		{
			GameObject option = Build.Make("Option");
			option.AddComponent<Option>();
			panel = Build.Make("Panel", option);
			text = Build.Text("Text", null, "STAGE1");
			shadow = Build.Text("Shadow");
			shadow.gameObject.AddComponent<FontShadow>().base_font = text;
		});
		GameObject option = GameObject.Find("Option");
		option.SendMessage("OnButtonEnter", Build.Make("BGMVolume"));
		option.SendMessage("OnButtonEnter", Build.Make("SEVolume"));
		Assert.True(panel.activeSelf);
		// The volume buttons leave the panel open. Only CloseBtn hides it.
		option.SendMessage("OnButtonEnter", Build.Make("CloseBtn"));
		Assert.False(panel.activeSelf);
		Frames(1);
		Assert.Equal("STAGE1", shadow.text);
		text.text = "STAGE2";
		Frames(1);
		Assert.Equal("STAGE2", shadow.text);
	}

	[Fact]
	public void SelectedButtonStartsItsStageOfTheCurrentPage()
	{
		SeenBefore(true);
		TitleToStageSelect();
		Tap("Next");
		GameObject button = Build.Make("StageSelect3", GameObject.Find("Map2"));
		Build.Box(button);
		button.AddComponent<Selected>();
		// OnSelect with false must not choose a stage. Only the tap stores Map2-3, page two after
		// Next.
		button.SendMessage("OnSelect", false);
		Assert.Null(Session.GetString("MapName"));
		Tap("StageSelect3");
		Assert.Contains("Select--->3", Log);
		Assert.Equal("Map2-3", Session.GetString("MapName"));
		Frames(3);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void WithAdsOffNoNetworkIsSetUpShownOrOpened()
	{
		PlayerPrefs.SetString("adEnable", "adoff");
		PlayerPrefs.SetString("BannerMode", "imobile");
		PlayerPrefs.SetString("IconadMode", "webview");
		PlayerPrefs.SetString("WallMode", "adcrops");
		Stage("Map1-1");
		Frames(30);
		Tap("Pause");
		// With ads off the banner object still exists but is never shown, and no web icon view is
		// made.
		Assert.NotNull(GameObject.Find("NendAdBanner"));
		Assert.Null(GameObject.Find("webViewObjectIcon"));
		Assert.DoesNotContain("imobilePlugin", Log);
		Assert.DoesNotContain("NendAdIcon.Show", Log);
		Assert.DoesNotContain("NendAdBanner.Show", Log);
		GameObject.Find("GameManager").SendMessage("StageSelect");
		Frames(30);
		Assert.False(Engine.FindAny("MoreApp").activeSelf);
		Engine.Touch(new Vector2(600, 140), TouchPhase.Ended);
		Frames(1);
		Assert.DoesNotContain("MoreApp", Log);
	}

	[Fact]
	public void OfferWallFollowsTheStoredWallModeAndAnUnknownModeOpensNothing()
	{
		SeenBefore(true);
		TitleToStageSelect();
		AdManager manager = GameObject.Find("Ad").GetComponent<AdManager>();
		PlayerPrefs.SetString("WallMode", "imobile");
		manager.MoreApp();
		Assert.Contains("IMobileSdkAdsUnityPlugin.register(1, 1, 1)", Log);
		Assert.Contains("IMobileSdkAdsUnityPlugin.show(1)", Log);
		PlayerPrefs.SetString("WallMode", "gamefeat");
		manager.MoreApp();
		Assert.Contains("AndroidJava jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show(com.unity3d.player.UnityPlayerActivity)", Log);
		PlayerPrefs.SetString("WallMode", "appp");
		manager.MoreApp();
		Assert.Contains("AndroidJava com.amoad.amoadsdk.unity.WallPlugin.showWall(com.unity3d.player.UnityPlayerActivity)", Log);
		int length = Log.Length;
		PlayerPrefs.SetString("WallMode", "other");
		manager.MoreApp();
		// An unknown mode prints nothing at all, so the log length stays the same.
		Assert.Equal(length, Log.Length);
	}

	[Fact]
	public void LargeScreensCountAsTabletsAndTabletsUseTheTabletIds()
	{
		// 1600 × 2560 is read as a tablet. The finally block puts the screen back so that the rest
		// of the test and later tests see 640 × 960.
		Engine.ScreenWidth = 1600;
		Engine.ScreenHeight = 2560;
		try
		{
			new GameObject("Ad").AddComponent<AdManager>();
			Assert.Equal("Tablet", PlayerPrefs.GetString("Device"));
		}
		finally
		{
			Engine.ScreenWidth = 640;
			Engine.ScreenHeight = 960;
		}
		// Device stays Tablet in PlayerPrefs after the screen is restored, which is why the stage
		// below uses the tablet ids.
		SeenBefore(true);
		PlayerPrefs.SetString("BannerMode", "imobile");
		PlayerPrefs.SetString("IconadMode", "imobile");
		Stage("Map1-1");
		Assert.Contains("imobilePlugin.Init(\"1\", \"2\", \"2\")", Log);
		Assert.Contains("iMobile.createIMobileAdIconView_Android(2, 2, 128, 208, 64, 64, ", Log);
		Assert.Equal("imobicon", GameObject.Find("AdIconPos").tag);
		Frames(1);
		Tap("Pause");
		Assert.Contains("iMobile.showIMobileAdView(", Log);
		Assert.True(Shown(GameObject.Find("AdNendIcon").GetComponent<NendAdIcon>()));
	}

	[Fact]
	public void WebAndNativeBannersTakeTheChosenPlaceOnTheScreen()
	{
		PlayerPrefs.SetFloat("WebDpiRatio", 2f);
		PlayerPrefs.SetString("Device", "Mobile");
		Scene(() =>
		{
			MainCamera();
			Sprite("Base", 0, 200, 640, 100);
		});
		Assert.Equal(new[] { 0, 0, 0, 860 }, WebBanner(0));
		// Position 2 follows the base sprite: centre y 200 maps to screen 680, the top edge is
		// 730, so the top margin is 960 − 730 = 230 and the bottom margin is 680 − 50 = 630.
		Assert.Equal(new[] { 0, 230, 0, 630 }, WebBanner(2));
		PlayerPrefs.SetFloat("WebDpiRatio", 1f);
		Assert.Equal("SetMargins(320, 0, 0, 0)", NativeBanner("imobileAdBanner", 1));
		Assert.Equal("SetMargins(0, 910, 0, 0)", NativeBanner("imobileAdBanner", 5));
		Assert.Equal("SetMargins(170, 0, 0, 0)", NativeBanner("imobileAdBigBanner", 0));
		Assert.Equal("SetMargins(170, 710, 0, 0)", NativeBanner("imobileAdBigBanner", 3));
		// A plugin object with a name other than the two banner names gets zero margins.
		Assert.Equal("SetMargins(0, 0, 0, 0)", NativeBanner("OtherBanner", 3));
		// Without its base sprite a web banner is not made.
		AdWebViewBanner lost = Build.Make("Lost").AddComponent<AdWebViewBanner>();
		lost.UrlAdWebViewBanner = Common.ServerUrl + "adview.php";
		lost.WebViewBannerDisp("Missing");
		Assert.Null(Build.Get(lost, "webViewObjectBanner"));
	}

	int[] WebBanner(int position)
	{
		AdWebViewBanner banner = Build.Make("AdWebViewBanner").AddComponent<AdWebViewBanner>();
		// Each call makes a new banner object, with the private position field set by reflection
		// before it is shown on Base.
		Build.Set(banner, "displayposition", position);
		banner.UrlAdWebViewBanner = Common.ServerUrl + "adview.php";
		banner.WebViewBannerDisp("Base");
		return Margins((WebViewObject)Build.Get(banner, "webViewObjectBanner"));
	}

	string NativeBanner(string name, int position)
	{
		ImobileSdkAdPlugin plugin = Build.Make(name).AddComponent<ImobileSdkAdPlugin>();
		Build.Set(plugin, "displayposition", position);
		plugin.ImobileBannerCreate("Base");
		// Takes the last SetMargins line in the whole log, so each call must print one, or it
		// would return the line of an earlier call.
		string line = Log.Split('\n').Last(l => l.Contains("imobilePlugin.SetMargins"));
		return line.Substring(line.IndexOf("SetMargins")).Trim();
	}
}
