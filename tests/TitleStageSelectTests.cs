/*
 * Drives the Title and StageSelect scenes through the GameTest host: loading scenes, stepping
 * frames, tapping objects, sending touches and restarting. Each test checks the results in
 * PlayerPrefs, Session, DataFile, files under Engine.DataPath, the fake GameServer's request list
 * and the Log. Settings and packs are seeded in PlayerPrefs before a scene loads, because the
 * scene reads them as it starts. The static helpers read the stage select page back as plain
 * strings, colours and rounded positions, so each assertion is a single exact comparison.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Title and StageSelect, the banner-aware layout and FadeManager, then the rules
/// they rest on: pack parsing, the settings interval, the page order and the clear marks.
/// </summary>
public class TitleStageSelectTests : GameTest
{
	/// <summary>
	/// The two tints of a page's Screen sprite. The colour tests expect the pages to alternate
	/// starting with Pink, for both three and five pages.
	/// </summary>
	static readonly Color Pink = new Color(1f, 0.85f, 0.9f, 1f);
	static readonly Color Blue = new Color(0.85f, 0.9f, 1f, 1f);

	/// <summary>
	/// Appends the id to the comma-separated PackageID list, writing the first id without a comma;
	/// StorePack(3) then StorePack(5) gives "3,5". It neither sorts nor removes repeats, so the
	/// scene has to handle both.
	/// </summary>
	static void StorePack(int id, string package, string name)
	{
		string ids = PlayerPrefs.GetString("PackageID", string.Empty);
		PlayerPrefs.SetString("PackageID", ids == string.Empty ? id.ToString() : ids + "," + id);
		PlayerPrefs.SetString("Package_" + id, package);
		PlayerPrefs.SetString("PackageName_" + id, name);
	}

	static string StageName()
	{
		// GameObject.Find returns only active objects, so this throws if the label is hidden.
		return GameObject.Find("StageName").GetComponent<UILabel>().text;
	}

	static Color PageColour(string page)
	{
		return GameObject.Find(page).transform.Find("Screen").GetComponent<tk2dSprite>().color;
	}

	// The stage buttons of a page that carry the clear mark, e.g. "2" for Stage2 only.
	static string Marks(string page)
	{
		Transform t = GameObject.Find(page).transform;
		// Looks for three stage buttons, Stage1 to Stage3, and throws if any is missing. A page
		// with no clear marks gives "".
		return string.Concat(Enumerable.Range(1, 3).Where(i => t.Find("Stage" + i).Find("ClearFlag") != null));
	}

	static double Y(string name)
	{
		// Engine.FindAny also finds inactive objects, unlike GameObject.Find. Rounding to two
		// places lets float positions be compared exactly.
		return Math.Round(Engine.FindAny(name).transform.position.y, 2);
	}

	static double[] XY(string name)
	{
		Vector3 p = Engine.FindAny(name).transform.position;
		return new[] { Math.Round(p.x, 2), Math.Round(p.y, 2) };
	}

	static int SettingsRequests()
	{
		// Counts only this exact request line, so a settings request with any other query string
		// is not counted.
		return GameServer.Requests.Count(r => r == "GET /settings.xml?os=android&version=101");
	}

	[Fact]
	public void FirstLaunchPlaysTheOpeningThenTheTitle()
	{
		Engine.LoadScene("Title");
		Frames(60);
		// The first launch stores a 16-digit hash, which later requests and URLs carry.
		Assert.Matches("^[0-9]{16}$", PlayerPrefs.GetString("hash"));
		Assert.True(Enabled("Skip"));
		Assert.True(Y("Opening") > 0);
		Assert.NotNull(Engine.FindAny("オープニング"));
		// Without a tap, the opening has ended by itself within these 800 frames and stored "OK"
		// in Opening.
		Frames(800);
		Assert.False(Engine.FindAny("Opening").activeSelf);
		Assert.Equal("OK", PlayerPrefs.GetString("Opening"));
		Assert.Null(Engine.FindAny("オープニング"));
		Assert.NotNull(Engine.FindAny("タイトル"));
		Assert.True(GameObject.Find("TapStart").GetComponent<tk2dSprite>().color.a < 1f);
		Assert.True(GameObject.Find("Logo").collider.enabled);
		// The built-in stage times go into DataFile and are also written to PreInstalle.txt.
		Assert.Equal("120", DataFile.GetData("Map1-1Time"));
		Assert.Equal("300", DataFile.GetData("Map3-3Time"));
		Assert.Contains("Map3-3Time=300", File.ReadAllText(Path.Combine(Engine.DataPath, "PreInstalle.txt")));
	}

	[Fact]
	public void OpeningSkipEndsTheOpeningEarly()
	{
		Engine.LoadScene("Title");
		Frames(30);
		Tap("Skip");
		// Skip switches itself off at once, and the opening is gone 70 frames later, long before
		// it would end by itself.
		Assert.False(Enabled("Skip"));
		Frames(70);
		Assert.False(Engine.FindAny("Opening").activeSelf);
		Assert.Equal("OK", PlayerPrefs.GetString("Opening"));
		Assert.NotNull(Engine.FindAny("タイトル"));
	}

	[Fact]
	public void LaterLaunchSkipsTheOpeningAndTheLogoLeadsToStageSelect()
	{
		SeenBefore();
		Engine.LoadScene("Title");
		Frames(3);
		Assert.False(Engine.FindAny("Opening").activeSelf);
		Tap("Logo");
		Assert.NotNull(Engine.FindAny("決定音"));
		Frames(20);
		// After the Logo tap the scene is still Title at 20 frames and StageSelect by 40, so the
		// scene change comes after a delay.
		Assert.Equal("Title", Application.loadedLevelName);
		Frames(20);
		Assert.Equal("StageSelect", Application.loadedLevelName);
		Assert.Equal("STAGE1", StageName());
	}

	[Fact]
	public void AdsOnRegistersTheMemberAndChecksTheRouteOnce()
	{
		Engine.LoadScene("Title");
		Frames(6);
		string hash = PlayerPrefs.GetString("hash");
		// The request line has a space before "d=". Replacing '+' with a space and unescaping
		// undoes the form encoding, and decrypting then gives the plain query string.
		string post = GameServer.Requests.Single(r => r.StartsWith("POST /newalicecookie/regist_info.php? d="));
		string d = Uri.UnescapeDataString(post.Substring(post.IndexOf(" d=") + 3).Replace('+', ' '));
		Assert.Equal("hash=" + hash + "&os=android&version=101", Crypt.Decrypt(d));
		Assert.Equal("ok", PlayerPrefs.GetString("mc"));
		Assert.Equal("ok", PlayerPrefs.GetString("ic"));
		Assert.Contains("OpenURL http://games.example/newalicecookie/routecheck.php?myHash=" + hash, Log);
		// The second launch already has mc and ic set to "ok". It must not register again, and
		// Single over the whole log requires one OpenURL line across both launches.
		Restart();
		Frames(6);
		Assert.Single(GameServer.Requests, r => r.StartsWith("POST /newalicecookie/regist_info.php"));
		Assert.Contains("aso__icOK", Log);
		Assert.Single(Log.Split('\n'), l => l.StartsWith("OpenURL"));
	}

	[Fact]
	public void SettingsAreFetchedAndStored()
	{
		Engine.LoadScene("Title");
		// The fetch is counted before any frame has run, so it happens while the scene loads.
		Assert.Equal(1, SettingsRequests());
		Assert.Equal(5, PlayerPrefs.GetInt("actadRate"));
		Assert.Equal("adon", PlayerPrefs.GetString("adEnable"));
		Assert.Equal("nend", PlayerPrefs.GetString("BannerMode"));
		Assert.Equal("footer", PlayerPrefs.GetString("BannerPos"));
		Assert.Equal("nend", PlayerPrefs.GetString("BigBannerMode"));
		Assert.Equal("adcrops", PlayerPrefs.GetString("WallMode"));
		Assert.Equal("nend", PlayerPrefs.GetString("IconadMode"));
		Assert.Equal("com.example.otherapp", PlayerPrefs.GetString("actadPackage"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("close_delay_time"));
		Assert.Equal("http://store.example/app/review", PlayerPrefs.GetString("reviewurl"));
		Assert.Equal("http://store.example/app/review-ios", PlayerPrefs.GetString("reviewurl_ios"));
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime"))).TotalMinutes < 1);
	}

	[Fact]
	public void SettingsAreFetchedAtMostOncePerIntervalAndOnGoingToTheBackground()
	{
		Engine.LoadScene("Title");
		Frames(2);
		// Pausing, resuming and restarting within the interval send no request. The first fetch
		// happened only because no fetch time was stored yet.
		Engine.ApplicationPause(true);
		Engine.ApplicationPause(false);
		Restart();
		Assert.Equal(1, SettingsRequests());
		// Moving the stored time 16 minutes back makes it stale. A resume (pause false) still does
		// not fetch; only going to the background does, and that fetch stores a fresh time.
		PlayerPrefs.SetString("getSettingXmlTime", DateTime.Now.AddMinutes(-16).ToString());
		Engine.ApplicationPause(false);
		Assert.Equal(1, SettingsRequests());
		Engine.ApplicationPause(true);
		Assert.Equal(2, SettingsRequests());
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime"))).TotalMinutes < 1);
		PlayerPrefs.SetString("getSettingXmlTime", DateTime.Now.AddMinutes(-16).ToString());
		Engine.ApplicationPause(true);
		Assert.Equal(3, SettingsRequests());
	}

	[Fact]
	public void FullScreenAdViewShowsAndClosingRestoresTheBannerAndLogo()
	{
		SeenBefore();
		// These values are set before the load so that Title shows the full-screen ad view by
		// frame 40. While the view is up, the banner is hidden and the Logo cannot be tapped.
		PlayerPrefs.SetInt("actadRate", 10);
		PlayerPrefs.SetString("adEnable", "adon");
		PlayerPrefs.SetString("BannerMode", "nend");
		Engine.LoadScene("Title");
		Frames(40);
		WebViewObject view = GameObject.Find("ActWebView").GetComponent<WebViewObject>();
		NendAdBanner banner = GameObject.Find("NendAdBanner").GetComponent<NendAdBanner>();
		Assert.True(GameObject.Find("Frame").activeSelf);
		Assert.True(Visible(view));
		Assert.False(Shown(banner));
		Assert.False(GameObject.Find("Logo").collider.enabled);
		Tap("Close");
		Assert.False(Engine.FindAny("Frame").activeSelf);
		Assert.False(Visible(view));
		// Closing brings the banner back at once, but the Logo collider comes back only later,
		// within 15 frames.
		Assert.True(Shown(banner));
		Frames(15);
		Assert.True(GameObject.Find("Logo").collider.enabled);
	}

	[Fact]
	public void StagePagesTurnByTheArrowsThatSwitchOffAtTheEnds()
	{
		SeenBefore();
		TitleToStageSelect();
		// Pages sit 640 apart on x, so page n is at (n-1)×640.
		Assert.Equal(new[] { 0f, 640f, 1280f }, new[] { "Map1", "Map2", "Map3" }.Select(p => GameObject.Find(p).transform.localPosition.x));
		Assert.Equal(new[] { Pink, Blue, Pink }, new[] { "Map1", "Map2", "Map3" }.Select(PageColour));
		Assert.Equal("STAGE1", StageName());
		Assert.False(Enabled("Prev"));
		Assert.True(Enabled("Next"));
		Tap("Next");
		Frames(1);
		Assert.Equal("STAGE2", StageName());
		// Scroll moves the opposite way by 640 for each page turned.
		Assert.Equal(-640f, GameObject.Find("Scroll").transform.localPosition.x);
		Assert.True(Enabled("Prev"));
		Tap("Next");
		// No frames pass here, so the page turn and the arrow states change inside the tap.
		Assert.Equal("STAGE3", StageName());
		Assert.False(Enabled("Next"));
	}

	[Fact]
	public void DraggingThePagesPastHalfAPageTurnsThemAShortDragComesBackAndTheLastPageIsRemembered()
	{
		SeenBefore();
		TitleToStageSelect();
		// The host's touch commands, on the page above its stage buttons.
		Action<string> touch = command => Program.Command(("touch " + command).Split(' '));
		touch("500 780 Began");
		touch("350 780 Moved");
		// The Scroll follows the finger one to one: a 150 px drag left moves it to -150.
		Assert.Equal(-150f, GameObject.Find("Scroll").transform.localPosition.x);
		touch("350 780 Ended");
		// 150 is short of half a page (320), so the pages snap back to page one.
		Assert.Equal(0f, GameObject.Find("Scroll").transform.localPosition.x);
		Assert.Equal("STAGE1", StageName());
		touch("500 780 Began");
		touch("100 780 Moved");
		// A 400 px drag passes half a page and turns to page two.
		touch("100 780 Ended");
		Assert.Equal("STAGE2", StageName());
		Assert.True(Enabled("Prev"));
		Assert.True(Enabled("Next"));
		Tap("Stage1");
		Assert.Equal(1, Session.GetInt("StageNumber"));
		Frames(3);
		// Returning to StageSelect opens the page that was showing when the stage was picked, not
		// page one.
		GameObject.Find("GameManager").SendMessage("StageSelect");
		Frames(5);
		Assert.Equal("STAGE2", StageName());
	}

	[Fact]
	public void ClearedStagesCarryTheClearMark()
	{
		SeenBefore();
		PlayerPrefs.SetString("ClearStage", "Map1-2,Map2-1");
		TitleToStageSelect();
		// Each ClearStage entry "MapP-S" marks button S on page MapP: Map1-2 marks Stage2 of Map1
		// and Map2-1 marks Stage1 of Map2.
		Assert.Equal("2", Marks("Map1"));
		Assert.Equal("1", Marks("Map2"));
		Assert.Equal("", Marks("Map3"));
	}

	[Fact]
	public void StageButtonStartsThatStage()
	{
		SeenBefore();
		TitleToStageSelect();
		Tap("Next");
		Tap("Stage2");
		// The tap on Stage3 straight after Stage2 changes nothing, so only the first pick counts.
		Tap("Stage3");
		Assert.Equal("STAGE2-2", Session.GetString("Package"));
		Assert.Equal("Map2-2", Session.GetString("MapName"));
		Assert.Equal(1, Session.GetInt("StageNumber"));
		Frames(3);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Map2-2", Generator().mapname);
		// The time limit comes from the Map2-2Time entry in DataFile.
		Assert.Equal(180, Generator().limittime);
	}

	[Fact]
	public void DownloadedPackAddsAPageThatStillPlaysAfterARestart()
	{
		SeenBefore();
		TitleToStageSelect();
		Tap("MoreGame");
		Frames(5);
		// MoreGame requests the pack list with the hash and an empty packageid. Pack 4 is then
		// stored in PlayerPrefs and its times in DataFile and DownLoad.txt.
		Assert.Contains("GET /pack.php?hash=" + PlayerPrefs.GetString("hash") + "&os=android&packageid=", GameServer.Requests);
		Assert.Equal("4", PlayerPrefs.GetString("PackageID"));
		Assert.Equal("STAGE4", PlayerPrefs.GetString("Package_4"));
		Assert.Equal("Map4", PlayerPrefs.GetString("PackageName_4"));
		Assert.Equal("150", DataFile.GetData("Map4-1Time"));
		string[] lines = File.ReadAllLines(Path.Combine(Engine.DataPath, "DownLoad.txt"));
		Assert.Equal(new[] { "Map4-1", "Map4-1Time", "Map4-2", "Map4-2Time" }, lines.Select(l => l.Split('=')[0]));
		Assert.False(Engine.FindAny("DownLoadPage").activeSelf);
		Assert.True(GameObject.Find("DownLoadOK").activeSelf);
		Assert.False(Enabled("MoreGame"));
		Assert.Equal("STAGE4", StageName());
		// The new page is shown at once in the fourth slot, 3×640 = 1920.
		Assert.Equal(1920f, GameObject.Find("Map4").transform.localPosition.x);
		Frames(140);
		// The DownLoadOK notice and the disabled MoreGame last less than 145 frames.
		Assert.False(Engine.FindAny("DownLoadOK").activeSelf);
		Assert.True(Enabled("MoreGame"));

		Restart();
		Frames(3);
		Tap("Logo");
		Frames(40);
		// After the restart, page 4 is rebuilt from PlayerPrefs, and its stage reads its time,
		// 150, from the stored download data.
		Assert.NotNull(GameObject.Find("Map4"));
		Tap("Next");
		Tap("Next");
		Tap("Next");
		Assert.Equal("STAGE4", StageName());
		Tap("Stage1");
		Frames(3);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Map4-1", Generator().mapname);
		Assert.Equal(150, Generator().limittime);
	}

	[Fact]
	public void LayoutKeepsClearOfTheBannerAtTheTopOrTheBottom()
	{
		SeenBefore();
		PlayerPrefs.SetString("BannerPos", "header");
		Engine.LoadScene("Title");
		Frames(1);
		// With a header banner, the layout moves down by the banner's height, and BannerYPos
		// records the same -220.
		Assert.Equal(-220f, Y("Layout"));
		Assert.Equal(-440f, Y("Buttons"));
		Assert.Equal(-220, Math.Round(Session.GetFloat("BannerYPos")));
		Frames(2);
		Tap("Logo");
		Frames(40);
		Assert.Equal(280f, Y("TopBar"));
		// The web view leaves a top margin of 200 for the header banner.
		Assert.Equal(200, Margins(GameObject.Find("WebDownLoader").GetComponent<WebViewObject>())[1]);
		// A later settings fetch can move the banner to the bottom.
		PlayerPrefs.SetString("BannerPos", "footer");
		Engine.LoadScene("StageSelect");
		Frames(1);
		// With a footer banner, Layout, Buttons and TopBar all sit higher than with a header, and
		// the web view's bottom margin becomes 100.
		Assert.Equal(-160f, Y("Layout"));
		Assert.Equal(-380f, Y("Buttons"));
		Assert.Equal(380f, Y("TopBar"));
		Assert.Equal(100, Margins(GameObject.Find("WebDownLoader").GetComponent<WebViewObject>())[3]);
		Assert.Equal(new[] { -320.0, -340.0 }, XY("MoreGame"));
		Assert.Equal(new[] { 320.0, -340.0 }, XY("MoreApp"));
	}

	[Fact]
	public void FadeManagerChangesScenesWithAndWithoutFadesAndDimsHalfway()
	{
		SeenBefore();
		TitleToStageSelect();
		tk2dSprite black = Engine.FindAny("BlackTexture").GetComponent<tk2dSprite>();
		Assert.False(black.gameObject.activeSelf);
		// The half texture turns the black overlay on at alpha 0.5.
		FadeManager.SetHalfTexture(true);
		Assert.True(black.gameObject.activeSelf);
		Assert.Equal(0.5f, black.color.a);
		Singleton<FadeManager>.Instance.GraduallyDarkly("Game", 0.25f);
		Frames(8);
		// Midway through the 0.25 s fade the alpha is partway and the old scene is still loaded;
		// by 20 frames the fade has ended and Game has loaded.
		Assert.InRange(black.color.a, 0.1f, 0.9f);
		Assert.Equal("StageSelect", Application.loadedLevelName);
		Frames(12);
		Assert.Equal("Game", Application.loadedLevelName);
		// The overlay is looked up again after the load before it is checked.
		black = Engine.FindAny("BlackTexture").GetComponent<tk2dSprite>();
		Singleton<FadeManager>.Instance.GraduallyBrightly(0.25f);
		// GraduallyBrightly sets full black at once, then fades it to zero and switches the
		// overlay off.
		Assert.Equal(1f, black.color.a);
		Frames(20);
		Assert.False(black.gameObject.activeSelf);
		Assert.Equal(0f, black.color.a);
	}

	[Fact]
	public void DownloadsKeepPackageIdSortedAndReplaceRepeatedPairs()
	{
		SeenBefore();
		StorePack(12, "STAGE12", "Map12");
		File.WriteAllText(Path.Combine(Engine.DataPath, "DownLoad.txt"), "Map12-1Time=90\nMap4-1Time=60\n");
		TitleToStageSelect();
		// A page message whose id is not a number adds no page and stops no later download.
		GameObject.Find("WebDownLoader").SendMessage("readFromStageSelect", "Package=STAGEX&PackageID=x&PackageName=MapX&MapX-1Time=60");
		Frames(150);
		Assert.Equal("12", PlayerPrefs.GetString("PackageID"));
		Tap("MoreGame");
		Frames(150);
		// Ids are kept in numeric order, so 4 goes before 12 even though "12" sorts first as text;
		// the pages follow this order.
		Assert.Equal("4,12", PlayerPrefs.GetString("PackageID"));
		Assert.Equal("STAGE4", StageName());
		Tap("Next");
		Assert.Equal("STAGE12", StageName());
		string path = Path.Combine(Engine.DataPath, "DownLoad.txt");
		string[] lines = File.ReadAllLines(path);
		Assert.Equal(new[] { "Map12-1Time", "Map4-1Time", "MapX-1Time", "Map4-1", "Map4-2", "Map4-2Time" }, lines.Select(l => l.Split('=')[0]));
		// A key that is already in the file is replaced where it stands, so Map4-1Time goes from
		// 60 to 150. New keys are appended after the existing lines.
		Assert.Equal(new[] { "Map12-1Time=90", "Map4-1Time=150" }, lines.Take(2));
		Assert.Equal("180", DataFile.GetData("Map4-2Time"));
		Tap("MoreGame");
		Frames(150);
		Assert.Equal("4,12", PlayerPrefs.GetString("PackageID"));
		// A second download of the same pack adds no id, no line and no page: three built-in pages
		// plus 4 and 12 make five.
		Assert.Equal(6, File.ReadAllLines(path).Length);
		Assert.Equal(5, GameObject.Find("Grid").transform.childCount);
	}

	[Fact]
	public void StoredPacksMakePagesInIdOrderSkippingIncompleteAndRepeatedOnes()
	{
		SeenBefore();
		StorePack(3, "AGAIN", "Map3");
		StorePack(5, "STAGE5", "Map5");
		StorePack(7, "STAGE7", "Map7");
		StorePack(9, "", "Map9");
		TitleToStageSelect();
		// Id 3 repeats a built-in page, so it is skipped and the page still reads STAGE3, not
		// AGAIN. Id 9 has an empty package, so it is skipped too; that leaves five pages.
		Assert.Equal(5, GameObject.Find("Grid").transform.childCount);
		Assert.Equal(new[] { Pink, Blue, Pink, Blue, Pink }, new[] { "Map1", "Map2", "Map3", "Map5", "Map7" }.Select(PageColour));
		Assert.Equal("STAGE1", StageName());
		Assert.False(Enabled("Prev"));
		Tap("Next");
		Tap("Next");
		Assert.Equal("STAGE3", StageName());
		Tap("Next");
		Assert.Equal("STAGE5", StageName());
		Tap("Next");
		Assert.Equal("STAGE7", StageName());
		Assert.False(Enabled("Next"));
		Assert.True(Enabled("Prev"));
		Tap("Next");
		Assert.Equal("STAGE7", StageName());
		// Map7 takes the fifth slot, 4×640 = 2560. Next on the last page does nothing.
		Assert.Equal(2560f, GameObject.Find("Map7").transform.localPosition.x);
	}

	[Fact]
	public void ClearMarksMatchWholeMapNamesOnBuiltInAndDownloadedPages()
	{
		SeenBefore();
		StorePack(5, "STAGE5", "Map5");
		PlayerPrefs.SetString("ClearStage", "Map5-3,map1-1,Map1-1x,,Map2-1");
		TitleToStageSelect();
		// Clear names must match exactly: map1-1 differs in case and Map1-1x has extra text, so
		// neither marks Map1, and the empty entry marks nothing.
		Assert.Equal("3", Marks("Map5"));
		Assert.Equal("", Marks("Map1"));
		Assert.Equal("1", Marks("Map2"));
	}
}
