using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each test starts as a fresh launch: an empty data folder, no objects, the scenes registered,
/// the in-memory stores empty, the server stand-in answering on this machine. What the game
/// prints is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
	const int Port = 18765;
	static bool server;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		if (!server)
		{
			GameServer.Start(Port, Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "www"));
			Engine.ServerHost = "127.0.0.1:" + Port;
			server = true;
		}
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "gametest", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.DataPath);
		Fresh();
		PauseManager.Pause = false;
		GameServer.Requests.Clear();
		Scenes.Register(false);
		Console.SetOut(log);
	}

	protected string Log { get { return log.ToString(); } }

	// The rest of the last line printed that starts with call and a space; null if none.
	protected string Last(string call)
	{
		string start = call + " ";
		return Log.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(start)).Select(l => l.Substring(start.Length)).LastOrDefault();
	}

	// Whether the last Show or Hide a nend stand-in printed for ad (after the log's first from characters) was Show.
	protected bool Shown(Component ad, int from = 0)
	{
		string type = ad.GetType().Name;
		string last = Log.Substring(from).Split('\n').Select(l => l.Trim()).LastOrDefault(l => l == type + ".Show " + ad.name || l == type + ".Hide " + ad.name);
		return last == type + ".Show " + ad.name;
	}

	// Whether view's last SetVisibility was true; a view starts hidden.
	protected bool Visible(WebViewObject view)
	{
		return Last("WebViewObject.SetVisibility " + view.name) == "True";
	}

	// view's last SetMargins: left, top, right, bottom; 0 each before any.
	protected int[] Margins(WebViewObject view)
	{
		return (Last("WebViewObject.SetMargins " + view.name) ?? "0, 0, 0, 0").Split(',').Select(int.Parse).ToArray();
	}

	// A new process: no objects and empty in-memory stores.
	static void Fresh()
	{
		Engine.Reset();
		Session.AllDelete();
		((IDictionary)typeof(DataFile).GetField("mapinfo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
	}

	// The app quits (the engine saves PlayerPrefs then) and starts again on the same data folder.
	protected static void Restart()
	{
		PlayerPrefs.Save();
		Fresh();
		Engine.LoadScene("Title");
	}

	// The built-in stage data that Title's TextAsset holds, beside the assemblies.
	protected static readonly string BuiltIn = Path.Combine(Path.GetDirectoryName(typeof(TitleScene).Assembly.Location), "StageData.txt");

	// A stage of the built-in data, loaded as Title loads it, started as StageSelect starts it.
	protected static void Stage(string map)
	{
		if (DataFile.GetData("Map1-1") == string.Empty)
		{
			DataFile.StageDL(new TextAsset(File.ReadAllText(BuiltIn)));
		}
		Session.SetString("Package", "STAGE" + map.Substring(3));
		Session.SetString("MapName", map);
		Engine.LoadScene("Game");
	}

	protected static void TitleToStageSelect()
	{
		Engine.LoadScene("Title");
		Frames(6);
		Tap("Logo");
		Frames(40);
	}

	protected static void Frames(int n)
	{
		Engine.Frames(n);
	}

	protected static void Tap(string name)
	{
		Program.Tap(GameObject.Find(name));
	}

	// What an earlier launch left: the opening seen, the settings fetched a moment ago (so the
	// values set here stay), no full-screen ad view, and ads on or off.
	protected static void SeenBefore(bool ads = false)
	{
		PlayerPrefs.SetString("Opening", "OK");
		PlayerPrefs.SetString("getSettingXmlTime", DateTime.Now.ToString());
		PlayerPrefs.SetInt("actadRate", 1);
		PlayerPrefs.SetString("adEnable", ads ? "adon" : "adoff");
	}

	// What GameManager leaves in Session before it loads Result (Map1-2's limit is 150).
	protected static void ShowResult(string map, bool clear, int used = 0)
	{
		Session.SetString("MapName", map);
		Session.SetBoolean("StageClear", clear);
		Session.SetInt("LimitTime", used);
		Session.SetInt(map + "LimitTime", 150);
		Engine.LoadScene("Result");
	}

	protected static MapGenerator Generator()
	{
		return (MapGenerator)UnityEngine.Object.FindObjectOfType(typeof(MapGenerator));
	}

	protected static bool Enabled(string button)
	{
		return GameObject.Find(button).GetComponent<UIButton>().isEnabled;
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(console);
		Directory.Delete(Engine.DataPath, true);
	}
}
