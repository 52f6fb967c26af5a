using System;
using System.Collections;
using System.IO;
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

	protected static string Show(string name)
	{
		return Program.Show(name);
	}

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(console);
		Directory.Delete(Engine.DataPath, true);
	}
}
