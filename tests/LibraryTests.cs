/*
 * Tests the game's helper classes one at a time through their static calls: the encrypted and
 * plain preference stores, the Session table, the map data files, sound, delayed actions, bit
 * flags and small utilities. Some tests rerun a static constructor with TypeInitializer.Invoke, or
 * read a private field by reflection, to check state that the public calls hide. Timing tests
 * advance the engine with Frames. Some set Time.timeScale to 0 to show which timers ignore the
 * game clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The library calls, through the game's own helper classes.
/// </summary>
public class LibraryTests : GameTest
{
	/// <summary>
	/// The members have values 0 to 3; Flag&lt;Bits&gt;(Bits.D) below gets slots only for A, B and
	/// C.
	/// </summary>
	enum Bits { A, B, C, D }

	[Fact]
	public void CryptStoresEncryptedKeysAndValues()
	{
		Crypt.SetString("name", "alice");
		Crypt.SetInt("score", 120);
		Assert.Equal("alice", Crypt.GetString("name"));
		Assert.Equal(120, Crypt.GetInt("score"));
		Assert.True(Crypt.HasKey("name"));
		Assert.False(PlayerPrefs.HasKey("name"));
		Assert.NotEqual("alice", Crypt.GetRaw("name"));
		// Encrypt then Decrypt must round-trip a query-string shaped text, the same form the
		// result screen posts.
		Assert.Equal("hash=1&os=android", Crypt.Decrypt(Crypt.Encrypt("hash=1&os=android")));
	}

	[Fact]
	public void CryptMissingKeysGiveDefaults()
	{
		Assert.Equal("none", Crypt.GetString("missing", "none"));
		Assert.Equal(7, Crypt.GetInt("missing", 7));
		Assert.Equal(string.Empty, Crypt.GetRaw("missing"));
		Assert.False(Crypt.HasKey("missing"));
	}

	[Fact]
	public void MyPlayerPrefsFlushIsReloadedOnTheNextStart()
	{
		MyPlayerPrefs.DeleteAll();
		MyPlayerPrefs.SetInt("stage", 3);
		MyPlayerPrefs.SetFloat("volume", 0.5f);
		MyPlayerPrefs.SetBoolean("sound", true);
		MyPlayerPrefs.SetString("name", "alice");
		// The key list saved under "KeysInfo" carries a type suffix, so "stage" set through SetInt
		// appears as "stage_i".
		MyPlayerPrefs.Flush();
		Assert.Contains("stage_i", PlayerPrefs.GetString("KeysInfo"));
		// Invoking the type initializer reruns the static constructor, as on a fresh launch; the
		// four reads then prove each value type came back from the flush.
		typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
		Assert.Equal(3, MyPlayerPrefs.GetInt("stage"));
		Assert.Equal(0.5f, MyPlayerPrefs.GetFloat("volume"));
		Assert.True(MyPlayerPrefs.GetBoolean("sound"));
		Assert.Equal("alice", MyPlayerPrefs.GetString("name"));
	}

	[Fact]
	public void MyPlayerPrefsUnflushedValuesAreLost()
	{
		MyPlayerPrefs.DeleteAll();
		MyPlayerPrefs.SetInt("stage", 3);
		// There was no Flush, so the value never reached PlayerPrefs and the reload loses it;
		// GetInt then falls back to 9.
		typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
		Assert.False(MyPlayerPrefs.HasKey("stage"));
		Assert.Equal(9, MyPlayerPrefs.GetInt("stage", 9));
	}

	[Fact]
	public void MyPlayerPrefsReloadKeepsKeyNamesAndDeletedKeysStayDeleted()
	{
		MyPlayerPrefs.DeleteAll();
		MyPlayerPrefs.SetInt("play_index", 2);
		MyPlayerPrefs.SetInt("stage", 3);
		MyPlayerPrefs.Flush();
		typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
		// The key list must be rewritten by the second Flush, so the deleted "stage" stays gone
		// while "play_index", a name with its own underscore, still reloads.
		MyPlayerPrefs.DeleteKey("stage");
		MyPlayerPrefs.Flush();
		typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
		Assert.Equal(2, MyPlayerPrefs.GetInt("play_index"));
		Assert.False(MyPlayerPrefs.HasKey("stage"));
	}

	[Fact]
	public void SessionKeepsValuesAndMasksNumbers()
	{
		Session.SetInt("LimitTime", 75);
		Session.SetString("MapName", "Map1-2");
		Session.SetBoolean("StageClear", true);
		Assert.Equal(75, Session.GetInt("LimitTime"));
		Assert.Equal("Map1-2", Session.GetString("MapName"));
		Assert.True(Session.GetBoolean("StageClear"));
		// The private static Hashtable "d" holds Session's values; reading it shows 75 is not
		// stored as given.
		Hashtable table = (Hashtable)typeof(Session).GetField("d", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.NotEqual(75, (int)table["LimitTime"]);
		// int.MaxValue checks that the masking reverses exactly at the top of the int range.
		Session.SetInt("big", int.MaxValue);
		Assert.Equal(int.MaxValue, Session.GetInt("big"));
	}

	[Fact]
	public void SessionDefaultsAreStoredOnFirstRead()
	{
		Assert.Null(Session.GetString("none"));
		// The first read stores its default: 4 is kept, so the call with 8 still gets 4 until
		// Delete removes the key.
		Assert.Equal(4, Session.GetInt("stage", 4));
		Assert.Equal(4, Session.GetInt("stage", 8));
		Session.Delete("stage");
		Assert.Equal(8, Session.GetInt("stage", 8));
	}

	[Fact]
	public void DataFileLoadsCreatesAndReloads()
	{
		DataFile.StageDL(new TextAsset("Map1-1=0-1-0-0-0\nMap1-1Time=60\n"));
		DataFile.SetData("Map9-1", "0-2-0-0-0");
		string path = Application.persistentDataPath;
		DataFile.Create(path + "/PreInstalle.txt");
		// Load reads back both written files, so keys from the TextAsset, SetData and the download
		// text are all found.
		DataFile.DownLoadCreate(path + "/DownLoad.txt", "Map4-1=0-3-0-0-0\nMap4-1Time=90");
		Assert.True(DataFile.Load(path));
		Assert.Equal("0-1-0-0-0", DataFile.GetData("Map1-1"));
		Assert.Equal("0-2-0-0-0", DataFile.GetData("Map9-1"));
		Assert.Equal("90", DataFile.GetData("Map4-1Time"));
		// A download that fails leaves the save file as it was.
		IEnumerator failed = DataFile.StageDL(Common.ServerUrl + "missing.txt", path + "/PreInstalle.txt");
		// The coroutine is driven to its end by hand so the failed request finishes inside the
		// test.
		while (failed.MoveNext())
		{
		}
		Assert.True(DataFile.Load(path));
		Assert.Equal("0-1-0-0-0", DataFile.GetData("Map1-1"));
	}

	[Fact]
	public void DataFileDownLoadReplacesKeysAlreadyLoaded()
	{
		string path = Application.persistentDataPath;
		// Map4-1 is in both files; after Load the downloaded value wins.
		DataFile.SetData("Map4-1", "0-1-0-0-0");
		DataFile.Create(path + "/PreInstalle.txt");
		DataFile.DownLoadCreate(path + "/DownLoad.txt", "Map4-1=0-3-0-0-0");
		Assert.True(DataFile.Load(path));
		Assert.Equal("0-3-0-0-0", DataFile.GetData("Map4-1"));
	}

	[Fact]
	public void DataFileFormatsAndMissingKeys()
	{
		string path = Application.persistentDataPath;
		Assert.False(DataFile.Load(path));
		Assert.Equal(string.Empty, DataFile.GetData("Map1-1"));
		DataFile.SetData("b", "2");
		DataFile.SetData("a", "1");
		DataFile.SetData("Map1-1", "x");
		// With a package name, Create writes one '&'-joined line: the three package fields, then a
		// and b in sorted order, with Map1-1 left out.
		DataFile.Create(path + "/Download.txt", "p");
		Assert.Equal("PackageName=&PackageID=&Package=p&a=1&b=2", File.ReadAllText(path + "/Download.txt"));
		// Without one, Create writes a line per key in the order a, b, Map1-1; an ordinal sort
		// would put capital M first. The carriage returns are dropped so either line ending
		// passes.
		DataFile.Create(path + "/PreInstalle.txt");
		Assert.Equal("a=1\nb=2\nMap1-1=x\n", File.ReadAllText(path + "/PreInstalle.txt").Replace("\r", ""));
	}

	[Fact]
	public void SoundManagerPlaysBgmAndSeThroughSources()
	{
		GameObject obj = new GameObject("Sound");
		SoundManager sound = obj.AddComponent<SoundManager>();
		BGM bgm = new BGM();
		Build.Set(bgm, "clip", new AudioClip("タイトル", 2f));
		SE se = new SE();
		Build.Set(se, "clip", new AudioClip("決定音", 0.5f));
		sound.bgm_list = new[] { bgm };
		sound.sse_list = new SimultaneousSE[0];
		Build.Set(sound, "se_list", new[] { se });
		SoundManager.PlayBGM("タイトル");
		SoundManager.PlaySE("決定音");
		Assert.True(SoundManager.IsPlaySE("決定音"));
		// After 60 frames the half-second SE clip has ended, so IsPlaySE turns false.
		Frames(60);
		Assert.False(SoundManager.IsPlaySE("決定音"));
		SoundManager.PlayBGM("ない");
		Assert.Contains("BGMName \"ない\" Not Found", Log);
	}

	[Fact]
	public void DelayActionRunsInDueOrderInRealTime()
	{
		List<string> done = new List<string>();
		DelayAction.Set("late", () => done.Add("late"), 0.5f);
		DelayAction.Set("soon", () => done.Add("soon"), 0.1f);
		DelayAction.Set("force", () => done.Add("force"), 10f);
		// The actions still fire with the time scale at 0, so their delays run on real time.
		Time.timeScale = 0;
		Frames(3);
		Assert.Empty(done);
		// The partial name "for" runs "force" at once, ahead of its 10 s delay, giving the order
		// force, soon, late.
		DelayAction.doActionForce("for");
		Frames(40);
		Assert.Equal(new[] { "force", "soon", "late" }, done);
		DelayAction.Set("cleared", () => done.Add("cleared"), 0.1f);
		// Clear drops the pending action, so the count stays at 3.
		DelayAction.Clear();
		Frames(20);
		Assert.Equal(3, done.Count);
	}

	[Fact]
	public void FlagBitsGetFlagsFillsEverySlot()
	{
		// Trace: A and C on, A off, B set true leaves false, true, true, returned as three slots.
		Flag<Bits> flag = new Flag<Bits>(Bits.D);
		flag.OnFlag(Bits.A);
		flag.OnFlag(Bits.C);
		flag.OffFlag(Bits.A);
		flag.SetFlag(Bits.B, true);
		Assert.False(flag.GetFlag(Bits.A));
		Assert.True(flag.GetFlag(Bits.C));
		Assert.Equal(new[] { false, true, true }, flag.GetFlags());
		flag.OnFlag((Bits)40);
		Assert.Contains("Not able to turn ON the 40", Log);
	}

	[Fact]
	public void PublicMethodChoosePicksByWeight()
	{
		// All of the weight sits on index 1, so the pick is fixed.
		Assert.Equal(1, PublicMethod.Choose(new float[] { 0, 1, 0 }));
	}

	[Fact]
	public void PublicMethodScaleBtnSmallShrinksGrowsBackAndRunsBothActions()
	{
		tk2dSprite button = Build.Sprite("Button");
		List<string> done = new List<string>();
		button.StartCoroutine(PublicMethod.ScaleBtnSmall(button, 0.4f, () => done.Add("out"), () => done.Add("in")));
		Frames(30);
		Assert.Equal(new[] { "out", "in" }, done);
		Assert.Equal(1f, button.scale.x);
	}

	[Fact]
	public void MyExceptionSettersChangeTheCallersValues()
	{
		Vector3 position = new Vector3(1, 2, 3);
		// Vector3 and Color are structs, so these extension setters must take the value by
		// reference for the locals to change.
		position.SetX(5);
		position.SetY(6);
		Assert.Equal(new Vector3(5, 6, 3), position);
		Color color = new Color(1, 0.5f, 0, 1);
		// The float overload sets only alpha; the Color overload replaces all four channels.
		color.SetColor(0.25f);
		Assert.Equal(new Color(1, 0.5f, 0, 0.25f), color);
		color.SetColor(Color.white);
		Assert.Equal(Color.white, color);
	}

	[Fact]
	public void PublicMethodGetCodeTellsTheEncoding()
	{
		Assert.Equal(Encoding.ASCII, PublicMethod.GetCode(Encoding.ASCII.GetBytes("stage")));
		Assert.Equal(Encoding.Unicode, PublicMethod.GetCode(new byte[] { 0x41, 0x00, 0x42, 0x00 }));
		Assert.Null(PublicMethod.GetCode(new byte[] { 0x41, 0x7F }));
		// The bytes open with ESC $ B, the ISO-2022-JP escape, giving code page 50220; the same
		// word as Shift_JIS, EUC-JP and UTF-8 must each be told apart.
		Assert.Equal(50220, PublicMethod.GetCode(new byte[] { 0x1B, 0x24, 0x42, 0x30, 0x21 }).CodePage);
		Assert.Equal(932, PublicMethod.GetCode(Encoding.GetEncoding(932).GetBytes("ステージ")).CodePage);
		Assert.Equal(51932, PublicMethod.GetCode(Encoding.GetEncoding(51932).GetBytes("ステージ")).CodePage);
		Assert.Equal(Encoding.UTF8, PublicMethod.GetCode(Encoding.UTF8.GetBytes("ステージ")));
	}

	[Fact]
	public void AnimationObj2DSetsTheSpriteAndTheUIAnimatorRunsWhilePaused()
	{
		tk2dSprite sprite = Build.Sprite("Alice");
		AnimationObj2D alice = new AnimationObj2D(sprite.gameObject);
		alice.SetSprite("歩く");
		Assert.Equal("歩く", sprite.spriteName);
		tk2dUISpriteAnimator animator = sprite.gameObject.AddComponent<tk2dUISpriteAnimator>();
		animator.Library = new tk2dSpriteAnimation();
		animator.Library.clips = new[] { Build.Clip("走る", 4) };
		animator.Play("走る");
		// At time scale 0, after 10 frames the sprite name has moved on to "走る2", so the UI
		// animator runs on unscaled time.
		Time.timeScale = 0;
		Frames(10);
		Assert.Equal("走る2", sprite.spriteName);
	}
}
