/*
 * Drives the Result and MapEditor scenes end to end with taps, touches, popup choices and
 * SendMessage. It then checks the screens, PlayerPrefs, the saved files, the logged URLs and the
 * server requests. OpenEditor copies the built-in map file only when no save exists yet. Touch
 * turns a cell index into a screen point. Cell, Turn, Sheet and Limit read the editor's state back
 * as strings, which are compared with DataFile entries trimmed by Map. The frame counts passed to
 * Frames are the waits each screen needs before its buttons or animations are ready.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Result, MapEditor and its test play, and the small behaviours in these scenes, then the rules they rest on: the time text, the clear list and best time, the review count, the editor's
/// save formats and reload, the once-only palette blocks and rotate/flip.
/// </summary>
public class ResultMapEditorTests : GameTest
{
	static string Beside(string name)
	{
		// Files shipped with the game, such as www/str.php, sit next to the assembly that holds
		// TitleScene.
		return Path.Combine(Path.GetDirectoryName(typeof(TitleScene).Assembly.Location), name);
	}

	static string BuiltInData(string key)
	{
		// Single throws unless exactly one line starts with the key and '=', so a missing or
		// repeated key fails at once; the value is the text after "key=".
		return File.ReadAllLines(BuiltIn).Single(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
	}

	static string Saved(string name)
	{
		return Path.Combine(Engine.DataPath, name);
	}

	// From the title (opening seen, settings fresh) through stage select into a stage of the first page.
	static void PlayStage(string stage)
	{
		SeenBefore();
		Engine.LoadScene("Title");
		Frames(6);
		Tap("Logo");
		Frames(40);
		Tap(stage);
		Frames(3);
	}

	static void Send(string name, string message)
	{
		GameObject.Find(name).SendMessage(message);
	}

	static bool Active(string name)
	{
		return Engine.FindAny(name).activeSelf;
	}

	// The addresses opened, in order.
	string[] Opened()
	{
		// Each "OpenURL " line loses its 8-character prefix and any trailing carriage return,
		// leaving only the address.
		return Log.Split('\n').Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8).TrimEnd('\r')).ToArray();
	}

	// The editor app on the built-in maps as Title saved them.
	static void OpenEditor()
	{
		// Copying only when the file is absent keeps a sheet saved before Engine.Reset, so the
		// reload test sees its own edits.
		if (!File.Exists(Saved("PreInstalle.txt")))
		{
			File.Copy(BuiltIn, Saved("PreInstalle.txt"));
		}
		Scenes.Register(true);
		Engine.LoadScene("MapEditor");
		Frames(30);
	}

	static tk2dSprite Sprite(string name)
	{
		return Engine.FindAny(name).GetComponent<tk2dSprite>();
	}

	static string Cell(int id)
	{
		// Stripping the "ブロック" prefix leaves a type-block pair such as "0-5", which compares
		// directly with Map.
		return Sprite("Cell_" + id).spriteName.Replace("ブロック", "");
	}

	static string Turn(int id)
	{
		Vector3 e = Engine.FindAny("Cell_" + id).transform.localEulerAngles;
		// Angles are rounded and taken modulo 360, so 360 reads as 0 and a quarter turn reads
		// "0,0,90".
		return Math.Round(e.x) % 360 + "," + Math.Round(e.y) % 360 + "," + Math.Round(e.z) % 360;
	}

	static string[] Limit()
	{
		// The popups hold minutes, tens of seconds and seconds, so "2","3","4" is 154 seconds.
		return new[] { "Minute", "Sec10", "Sec1" }.Select(p => Engine.FindAny(p).GetComponent<UIPopupList>().value).ToArray();
	}

	static string[] Sheet()
	{
		// 221 cells are 13 rows of 17 columns.
		return Enumerable.Range(0, 221).Select(Cell).ToArray();
	}

	// The type-block pairs a key's saved map holds.
	static string[] Map(string key)
	{
		// Saved entries have five parts, such as "0-5-0-0-270"; only the first two are kept, to
		// match Cell.
		return DataFile.GetData(key).Split(',').Select(e => string.Join("-", e.Split('-').Take(2))).ToArray();
	}

	static string Entry(string key, int id)
	{
		return DataFile.GetData(key).Split(',')[id];
	}

	// A finger on a cell: column id % 17, row id / 17 sit at screen (64 + 32c, 396 + 32r).
	static void Touch(int id, TouchPhase phase)
	{
		// Example: cell 40 is column 6, row 2, so the touch lands at (256, 460).
		Engine.Touch(new Vector2(64 + 32 * (id % 17), 396 + 32 * (id / 17)), phase);
		Engine.Frame();
	}

	static void Pick(int id, string block)
	{
		Touch(id, TouchPhase.Began);
		// The tap selects the cell; the palette button then puts the block into it.
		Touch(id, TouchPhase.Ended);
		Tap("ブロック" + block);
	}

	static void Choose(string popup, string item)
	{
		Engine.FindAny(popup).GetComponent<UIPopupList>().value = item;
	}

	static int Markers()
	{
		Transform editor = GameObject.Find("MapEditor").transform;
		return Enumerable.Range(0, editor.childCount).Count(i => editor.GetChild(i).name == "SelectMarker");
	}

	static void Save()
	{
		Tap("Entry");
		Frames(70);
	}

	[Fact]
	public void ClearShowsTheTimeUsedStoresTheStageAndTheButtonsWorkAfterTheRabbitWalksOff()
	{
		PlayStage("Stage2");
		// 100 of Map1-2's 150 seconds left.
		Build.Set(GameObject.Find("GameManager").GetComponent<GameManager>(), "limittime", 100);
		Send("GameManager", "StageClear");
		Frames(2);
		Assert.Equal("Result", Application.loadedLevelName);
		Assert.True(Active("Clear"));
		Assert.False(Active("GameOver"));
		Assert.Equal("00:50", Text("Time"));
		Assert.Equal("Map1-2", PlayerPrefs.GetString("ClearStage"));
		Assert.Equal(50, PlayerPrefs.GetInt("Map1-2ClearTime"));
		// Retry stays off until the rabbit has walked out to x = 320, which 250 frames allow.
		Assert.False(Enabled("Retry"));
		Frames(250);
		Assert.Equal(320, Math.Round(GameObject.Find("Rabbit").transform.position.x));
		Assert.StartsWith("うさぎ歩く", Sprite("Rabbit").spriteName);
		Assert.True(Enabled("Retry"));
		Assert.True(Enabled("Twitter"));

		// On game over the buttons are still off at 170 frames and are on by 185.
		Engine.LoadScene("Game");
		Frames(1);
		Send("GameManager", "GameOver");
		Frames(2);
		Assert.True(Active("GameOver"));
		Assert.False(Active("Clear"));
		Frames(170);
		Assert.False(Enabled("StageSelect"));
		Frames(15);
		Assert.True(Enabled("StageSelect"));
	}

	[Fact]
	public void ReviewPromptOnTheFifthResultOpensTheReviewLinkAndResumingMarksItUsed()
	{
		// Count 4 becomes 5 on this result, which brings the panel after 190 frames.
		PlayerPrefs.SetInt("ReviewCount", 4);
		PlayerPrefs.SetString("adEnable", "adon");
		PlayerPrefs.SetString("BigBannerMode", "nend");
		PlayerPrefs.SetString("reviewurl", "http://store.example/app/review");
		ShowResult("Map1-2", false);
		Assert.Equal(5, PlayerPrefs.GetInt("ReviewCount"));
		Frames(190);
		Assert.True(Active("ReviewPanel"));
		Tap("Review");
		// Tapping Review only opens the link; the panel stays and the big banner stays hidden.
		Assert.Equal(new[] { "http://store.example/app/review" }, Opened());
		Assert.True(Active("ReviewPanel"));
		Assert.DoesNotContain("NendAdBanner.Show AdNendBigBanner", Log);
		// Resuming after the link was opened closes the panel, stores "OK" under ReviewTap and
		// shows the big banner.
		Engine.ApplicationPause(true);
		Engine.ApplicationPause(false);
		Assert.False(Active("ReviewPanel"));
		Assert.Equal("OK", PlayerPrefs.GetString("ReviewTap"));
		Assert.Contains("NendAdBanner.Show AdNendBigBanner", Log);
	}

	[Fact]
	public void RetryReplaysTheSameStageAndStageSelectLeaves()
	{
		PlayStage("Stage3");
		Send("GameManager", "GameOver");
		Frames(185);
		Tap("Retry");
		Frames(2);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Map1-3", Generator().mapname);
		Send("GameManager", "GameOver");
		Frames(185);
		Tap("StageSelect");
		Frames(2);
		Assert.Equal("StageSelect", Application.loadedLevelName);
	}

	[Fact]
	public void ResultPostsTheEncryptedStatistics()
	{
		PlayerPrefs.SetString("hash", "1234567890123456");
		PlayerPrefs.SetInt("RetryCnt", 2);
		ShowResult("Map1-2", false);
		Frames(2);
		// The stored RetryCnt of 2 is sent as 3.
		const string plain = "hash=1234567890123456&os=android&version=101&RetryCnt=3";
		Assert.Contains(plain, Log);
		string post = GameServer.Requests.Single(r => r.StartsWith("POST /newalicecookie/regist_info.php? d="));
		// The d parameter is cut from the request line, '+' turned back into spaces, unescaped and
		// decrypted, and must match the logged plain text.
		Assert.Equal(plain, Crypt.Decrypt(Uri.UnescapeDataString(post.Substring(post.IndexOf(" d=") + 3).Replace('+', ' '))));
		Assert.Contains("成功 : OK", Log);
	}

	[Fact]
	public void ShareButtonsSendTheBestClearTimeAndOpenTheSharePages()
	{
		PlayerPrefs.SetString("ClearStage", "Map1-2");
		PlayerPrefs.SetInt("Map1-2ClearTime", 75);
		PlayerPrefs.SetString("lineurl", "http://store.example/app");
		// The stored best of 75 seconds beats this run's 90, so cleartime is 01:15, with its colon
		// escaped as %3a.
		ShowResult("Map1-2", true, 90);
		Frames(250);
		Tap("Twitter");
		Frames(2);
		Assert.EndsWith("/str.php com=1&mapname=Map1-2&cleartime=01%3a15", GameServer.Requests.Last());
		// The tweet text is the body of str.php, escaped onto the end of the opened address.
		string share = File.ReadAllText(Beside(Path.Combine("www", "str.php")));
		Assert.EndsWith("?&text=" + WWW.EscapeURL(share), Opened().Single());
		Tap("LINE");
		Assert.StartsWith("http://chat.example/msg/text/?", Opened()[1]);
		// The LINE message ends with a newline and the saved lineurl.
		Assert.EndsWith("\nhttp://store.example/app", Uri.UnescapeDataString(Opened()[1].Replace('+', ' ')));
		Tap("FaceBook");
		Assert.Equal("http://social.example/app", Opened()[2]);

		ShowResult("Map1-3", false);
		Frames(185);
		Tap("Twitter");
		Frames(2);
		// After a failed stage the request carries only com=0.
		Assert.EndsWith("/str.php com=0", GameServer.Requests.Last());
	}

	[Fact]
	public void EditorLoadsTheSavedMapAndSwitchesOffPlacedOnceOnlyBlocks()
	{
		OpenEditor();
		Assert.Equal(221, GameObject.Find("Sheet").transform.childCount);
		Assert.Equal(Map("Map1-1"), Sheet());
		// These five once-only blocks are already on Map1-1, so their buttons start disabled and
		// gray.
		foreach (string block in new[] { "0-19", "0-3", "0-20", "0-4", "0-21" })
		{
			Assert.False(Enabled("ブロック" + block));
			Assert.Equal(Color.gray, Sprite("ブロック" + block).color);
		}
		Assert.True(Enabled("ブロック0-5"));
		// Emptying cell 25 enables 0-3 and 0-20 together while 0-4 stays off, so these blocks go
		// in linked pairs.
		Pick(25, "0-0");
		Assert.Equal("0-0", Cell(25));
		Assert.True(Enabled("ブロック0-3"));
		Assert.True(Enabled("ブロック0-20"));
		Assert.Equal(Color.white, Sprite("ブロック0-3").color);
		Assert.False(Enabled("ブロック0-4"));
	}

	[Fact]
	public void DragSelectsCellsThatTakeTheBlockAndTheTurnAndDeleteEmptiesAll()
	{
		OpenEditor();
		Touch(0, TouchPhase.Began);
		// The repeated move over cell 1 adds no second marker: cells 0 to 2 give three.
		Touch(1, TouchPhase.Moved);
		Touch(1, TouchPhase.Moved);
		Touch(2, TouchPhase.Moved);
		Touch(2, TouchPhase.Ended);
		Assert.Equal(3, Markers());
		Tap("ブロック0-5");
		// Only the selected cells take the block; cell 3 keeps its 0-1 and, below, its turn.
		Assert.Equal(new[] { "0-5", "0-5", "0-5", "0-1" }, Enumerable.Range(0, 4).Select(Cell));
		Tap("Rotation");
		Assert.Equal("0,0,90", Turn(2));
		Assert.Equal("0,0,0", Turn(3));
		Tap("Set");
		Assert.Equal("配置", GameObject.Find("Mode").GetComponent<UILabel>().text);
		// In the 配置 mode a touch leaves the selection of three as it was.
		Touch(5, TouchPhase.Began);
		Assert.Equal(3, Markers());
		Tap("Delete");
		// Delete empties the whole sheet, not only the selection, and frees every once-only block.
		Assert.All(Sheet(), c => Assert.Equal("0-0", c));
		Assert.All(new[] { "0-19", "0-3", "0-20", "0-4", "0-21" }, b => Assert.True(Enabled("ブロック" + b)));
	}

	[Fact]
	public void TimeFileLevelAndSectionSwitchTheLoadedMap()
	{
		// Pack3-2 holds Map1-3's map with 90 seconds, which is 1:30 in the popups later.
		File.WriteAllText(Saved("DownLoad.txt"), "Pack3-2=" + BuiltInData("Map1-3") + "\nPack3-2Time=90\n");
		OpenEditor();
		Choose("Minute", "2");
		// Changing the time shows Tab; Entry hides it again, as the Entry test checks.
		Assert.True(Active("Tab"));
		Choose("Section", "2");
		Assert.Equal(Map("Map1-2"), Sheet());
		// Level and Section pick the key together: level 3 and section 2 load Map3-2 with 240
		// seconds.
		Choose("Level", "3");
		Assert.Equal(Map("Map3-2"), Sheet());
		Assert.Equal(new[] { "4", "0", "0" }, Limit());
		// With no package name the download file gives an empty sheet; choosing it again after
		// naming the package loads Pack3-2.
		Choose("File", "ダウンロード");
		Assert.True(Active("Package"));
		Assert.All(Sheet(), c => Assert.Equal("0-0", c));
		GameObject.Find("Package").GetComponent<UIInput>().value = "Pack";
		Choose("File", "ダウンロード");
		Assert.Equal(Map("Map1-3"), Sheet());
		Assert.Equal(new[] { "1", "3", "0" }, Limit());
		Choose("File", "プリイン");
		Assert.False(Active("Package"));
		Assert.Equal(Map("Map3-2"), Sheet());
	}

	[Fact]
	public void SubmittedPackageNameLoadsThatPackagesMapAndEntrySavesUnderIt()
	{
		File.WriteAllText(Saved("DownLoad.txt"), "PkA1-1=" + BuiltInData("Map1-3") + "\nPkA1-1Time=90\n");
		OpenEditor();
		Choose("File", "ダウンロード");
		GameObject.Find("Package").GetComponent<UIInput>().value = "PkA";
		// Submit loads the package's map without choosing the file again.
		Send("Package", "Submit");
		Assert.Equal(Map("Map1-3"), Sheet());
		Save();
		Assert.Equal("PackageName=&PackageID=&Package=PkA&PkA1-1=" + BuiltInData("Map1-3") + "&PkA1-1Time=90", File.ReadAllText(Saved("Download.txt")));
	}

	[Fact]
	public void EntrySavesTheSheetAndTimeAsSortedKeyValueLines()
	{
		// The lines are written reversed, and after Entry they come back in built-in order, so
		// saving sorts the keys.
		File.WriteAllLines(Saved("PreInstalle.txt"), File.ReadAllLines(BuiltIn).Reverse());
		OpenEditor();
		Pick(40, "0-6");
		Choose("Minute", "2");
		Choose("Sec10", "3");
		Choose("Sec1", "4");
		Tap("Entry");
		Assert.False(Active("Tab"));
		Frames(70);
		Assert.Contains("File->", Log);
		string[] lines = File.ReadAllLines(Saved("PreInstalle.txt"));
		Assert.Equal(File.ReadAllLines(BuiltIn).Select(l => l.Split('=')[0]), lines.Select(l => l.Split('=')[0]));
		// 2 minutes, 3 tens and 4 seconds make 154 seconds.
		Assert.Contains("Map1-1Time=154", lines);
		// "Map1-1=" is seven characters, so Substring(7) leaves the map list, where cell 40 now
		// holds 0-6.
		Assert.Equal("0-6-0-0-0", lines[0].Substring(7).Split(',')[40]);
		// Only the first two lines, Map1-1's map and its time, may differ.
		Assert.Equal(File.ReadAllLines(BuiltIn).Skip(2), lines.Skip(2));
	}

	[Fact]
	public void TestPlayRunsTheEditedMapAndReturnsAndZoomStepsTheMapCamera()
	{
		OpenEditor();
		Choose("Section", "2");
		Pick(40, "0-6");
		Save();
		Tap("TestPlay");
		Frames(20);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Map1-2", Generator().mapname);
		Assert.Equal(6, Generator().Cells[40].blockid);
		// The player must start on cell 18.
		Vector3 start = Generator().Cells[18].Position;
		Vector3 player = GameObject.Find("Player").transform.position;
		Assert.Equal(new[] { start.x, start.y }, new[] { player.x, player.y });
		Tap("Editor");
		Frames(20);
		Assert.Equal("MapEditor", Application.loadedLevelName);
		Frames(5);
		// The saved 0-6 is still in cell 40 after returning.
		Choose("Section", "2");
		Assert.Equal("0-6", Cell(40));
		Camera camera = GameObject.Find("MapCamera").GetComponent<Camera>();
		Tap("Zoom");
		Assert.Equal("拡大", GameObject.Find("Mode").GetComponent<UILabel>().text);
		// Zoom steps the camera size through 0.75, 0.5 and back to 1; in the zoomed view the touch
		// at (320, 411) selects cell 25.
		Assert.Equal(0.75f, camera.orthographicSize);
		Tap("Select");
		Engine.Touch(new Vector2(320, 411), TouchPhase.Began);
		Frames(1);
		Tap("ブロック0-5");
		Assert.Equal("0-5", Cell(25));
		Tap("Zoom");
		Assert.Equal(0.5f, camera.orthographicSize);
		Tap("Zoom");
		Assert.Equal(1f, camera.orthographicSize);
		Assert.False(GameObject.Find("Area").GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void FillLanguageAndPlayButtonBehaveInTheEditor()
	{
		// The two languages apply only while the editor loads; finally clears them even if loading
		// fails, so later tests do not see them.
		Localization.knownLanguages = new[] { "English", "Japanese" };
		try
		{
			OpenEditor();
		}
		finally
		{
			Localization.knownLanguages = null;
		}
		UIPopupList language = GameObject.Find("Language").GetComponent<UIPopupList>();
		Assert.Equal(new[] { "English", "Japanese" }, language.items);
		Assert.Equal("English", language.value);
		Choose("Language", "Japanese");
		Assert.Equal("Japanese", PlayerPrefs.GetString("Language"));
		UISprite fill = GameObject.Find("Fill").GetComponent<UISprite>();
		fill.color = new Color(0.2f, 0.4f, 0.6f, 0.5f);
		// These messages set only alpha, to 0 and to 1, and keep the fill's color.
		Send("Fill", "OffActiveSprite");
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0f), fill.color);
		Send("Fill", "OnActiveSprite");
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1f), fill.color);
		Tap("Play");
		// Play waits: at 10 frames the editor is still loaded, and by 20 the game is.
		Frames(10);
		Assert.Equal("MapEditor", Application.loadedLevelName);
		Frames(10);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void TimeTextShowsMinutesAndTwoDigitSeconds()
	{
		// Example: 125 seconds are 2 minutes and 5 seconds, shown as "02:05"; 599 gives "09:59".
		int[] used = { 0, 5, 60, 70, 125, 599 };
		string[] text = { "00:00", "00:05", "01:00", "01:10", "02:05", "09:59" };
		for (int i = 0; i < used.Length; i++)
		{
			ShowResult("Map1-2", true, used[i]);
			Assert.Equal(text[i], Text("Time"));
		}
	}

	[Fact]
	public void ClearListHoldsEachStageOnceAndTheBestTimeIsTheLowest()
	{
		// A slower clear keeps 75 as the best time.
		ShowResult("Map1-2", true, 75);
		ShowResult("Map1-2", true, 90);
		Assert.Equal("Map1-2", PlayerPrefs.GetString("ClearStage"));
		Assert.Equal(75, PlayerPrefs.GetInt("Map1-2ClearTime"));
		ShowResult("Map2-1", true, 100);
		// A failed result adds nothing, and a repeated clear adds no second "Map1-2" but lowers
		// its time to 60.
		ShowResult("Map1-3", false);
		ShowResult("Map1-2", true, 60);
		Assert.Equal("Map1-2,Map2-1", PlayerPrefs.GetString("ClearStage"));
		Assert.Equal(60, PlayerPrefs.GetInt("Map1-2ClearTime"));
		Assert.Equal(100, PlayerPrefs.GetInt("Map2-1ClearTime"));
		Assert.False(PlayerPrefs.HasKey("Map1-3ClearTime"));
	}

	[Fact]
	public void ReviewCountGrowsUntilTheLinkWasUsedAndSkipOrNoPromptShowsTheBigBanner()
	{
		PlayerPrefs.SetString("adEnable", "adon");
		PlayerPrefs.SetString("BigBannerMode", "nend");
		// Count 8 becomes 9, with no prompt, so the big banner shows at once.
		PlayerPrefs.SetInt("ReviewCount", 8);
		ShowResult("Map1-2", false);
		Frames(185);
		Assert.Equal(9, PlayerPrefs.GetInt("ReviewCount"));
		Assert.False(Active("ReviewPanel"));
		Assert.True(Shown(GameObject.Find("AdNendBigBanner").GetComponent<NendAdBanner>()));
		// Each result has its own big banner: only what was printed since it was made counts.
		int from = Log.Length;
		// Count 10 brings the panel, and while it is open this result's banner stays hidden.
		ShowResult("Map1-2", false);
		Frames(185);
		NendAdBanner big = GameObject.Find("AdNendBigBanner").GetComponent<NendAdBanner>();
		Assert.True(Active("ReviewPanel"));
		Assert.False(Shown(big, from));
		// Back from the background without having opened the link.
		Engine.ApplicationPause(true);
		Engine.ApplicationPause(false);
		Assert.True(Active("ReviewPanel"));
		Assert.False(PlayerPrefs.HasKey("ReviewTap"));
		// Skip closes the panel and shows the banner.
		Tap("Skip");
		Assert.False(Active("ReviewPanel"));
		Assert.True(Shown(big, from));
		// Once ReviewTap is "OK", the count stays at 10 and no panel opens.
		PlayerPrefs.SetString("ReviewTap", "OK");
		from = Log.Length;
		ShowResult("Map1-2", false);
		Frames(185);
		Assert.Equal(10, PlayerPrefs.GetInt("ReviewCount"));
		Assert.False(Active("ReviewPanel"));
		Assert.True(Shown(GameObject.Find("AdNendBigBanner").GetComponent<NendAdBanner>(), from));
	}

	[Fact]
	public void SavedSheetReloadsOnTheNextLaunchAndTheDownloadFileIsOneExportLine()
	{
		OpenEditor();
		Pick(40, "0-5");
		Tap("Rotation");
		// Sec1 set to 7 makes the limit 2:07, which is 127 seconds.
		Choose("Sec1", "7");
		Save();
		// After Engine.Reset, OpenEditor skips its copy because the save exists.
		Engine.Reset();
		OpenEditor();
		Assert.Equal("0-5", Cell(40));
		Assert.Equal("0,0,90", Turn(40));
		Assert.Equal(new[] { "2", "0", "7" }, Limit());
		Choose("File", "ダウンロード");
		GameObject.Find("Package").GetComponent<UIInput>().value = "Pack";
		Choose("File", "ダウンロード");
		// The package sheet starts empty, so the saved line holds 221 cells with only cell 18 set,
		// and the same 127 seconds.
		Pick(18, "0-19");
		Save();
		string[] cells = Enumerable.Repeat("0-0-0-0-0", 221).ToArray();
		cells[18] = "0-19-0-0-0";
		string line = "PackageName=&PackageID=&Package=Pack&Pack1-1=" + string.Join(",", cells) + "&Pack1-1Time=127";
		Assert.Equal(line, File.ReadAllText(Saved("Download.txt")));
	}

	[Fact]
	public void OnceOnlyBlocksSwitchOffWhilePlacedAndBackOnWhenRemoved()
	{
		OpenEditor();
		// The download file's key "1-1" holds nothing: an empty sheet.
		Choose("File", "ダウンロード");
		Assert.All(new[] { "0-19", "0-3", "0-20", "0-4", "0-21" }, b => Assert.True(Enabled("ブロック" + b)));
		Pick(50, "0-21");
		// 0-21 switches 0-4 off with it while 0-3 stays on.
		Assert.False(Enabled("ブロック0-4"));
		Assert.False(Enabled("ブロック0-21"));
		Assert.True(Enabled("ブロック0-3"));
		Pick(60, "0-19");
		// 0-19 already sits at cell 60, so its button is off and cell 70 stays empty.
		Pick(70, "0-19");
		Assert.Equal("0-0", Cell(70));
		// Replacing 0-21 frees both 0-4 and 0-21.
		Pick(50, "0-5");
		Assert.True(Enabled("ブロック0-4"));
		Assert.True(Enabled("ブロック0-21"));
		Assert.False(Enabled("ブロック0-19"));
		// The preinstalled Map1-1 holds 0-20, so its button is off again.
		Choose("File", "プリイン");
		Assert.False(Enabled("ブロック0-20"));
	}

	[Fact]
	public void RotationStepsByQuarterTurnsFlipsToggleAndFixedBlocksSaveUnturned()
	{
		OpenEditor();
		Pick(40, "0-5");
		Tap("Rotation");
		Tap("Rotation");
		Tap("Rotation");
		Assert.Equal("0,0,270", Turn(40));
		// Placing a block starts the steps again; the fourth step is back at 0.
		Pick(41, "0-5");
		Tap("Rotation");
		Assert.Equal("0,0,90", Turn(41));
		Tap("Rotation");
		Tap("Rotation");
		Tap("Rotation");
		Assert.Equal("0,0,0", Turn(41));
		// 0-1 turns on the sheet but is saved unturned, as its entry below shows.
		Pick(42, "0-1");
		Tap("Rotation");
		Assert.Equal("0,0,90", Turn(42));
		Pick(43, "0-6");
		Tap("XReversal");
		// XReversal shows as 180 on y and z and a second tap undoes it; YReversal shows as 180 on
		// y only.
		Assert.Equal("0,180,180", Turn(43));
		Tap("XReversal");
		Assert.Equal("0,0,0", Turn(43));
		Tap("YReversal");
		Assert.Equal("0,180,0", Turn(43));
		Save();
		// The fifth part holds the turn; the fourth is 180 for the Y flip.
		Assert.Equal("0-5-0-0-270", Entry("Map1-1", 40));
		Assert.Equal("0-5-0-0-0", Entry("Map1-1", 41));
		Assert.Equal("0-1-0-0-0", Entry("Map1-1", 42));
		Assert.Equal("0-6-0-180-0", Entry("Map1-1", 43));
	}
}
