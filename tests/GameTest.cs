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
		Environment.SetEnvironmentVariable("GAME_PORT", Port.ToString());
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "gametest", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.DataPath);
		Engine.Reset();
		Session.AllDelete();
		((IDictionary)typeof(DataFile).GetField("mapinfo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		PauseManager.Pause = false;
		GameServer.Requests.Clear();
		Scenes.Register(false);
		Console.SetOut(log);
	}

	protected string Log { get { return log.ToString(); } }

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
		Console.SetOut(console);
	}
}
