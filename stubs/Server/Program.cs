// The game server stand-in: answers GET and POST on 127.0.0.1 with the file under www named by the last segment of the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class GameServer
{
	public static List<string> Requests = new List<string>();

	static string root;

	public static void Start(int port, string root)
	{
		GameServer.root = root;
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread thread = new Thread(Run);
		thread.IsBackground = true;
		thread.Start(listener);
	}

	static void Run(object state)
	{
		HttpListener own = (HttpListener)state;
		while (own.IsListening)
		{
			HttpListenerContext context = own.GetContext();
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("GameServer: " + e.Message);
			}
		}
	}

	static void Answer(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		string body = string.Empty;
		if (request.HasEntityBody)
		{
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
			{
				body = reader.ReadToEnd();
			}
		}

		string line = (request.HttpMethod + " " + request.RawUrl + " " + body).TrimEnd(' ');
		lock (Requests)
		{
			Requests.Add(line);
		}
		Console.WriteLine(line);

		string path = request.Url.AbsolutePath;
		string name = path.Substring(path.LastIndexOf('/') + 1);
		string file = Path.Combine(root, name);

		HttpListenerResponse response = context.Response;
		byte[] data;
		if (name != string.Empty && (request.HttpMethod == "GET" || request.HttpMethod == "POST") && File.Exists(file))
		{
			data = File.ReadAllBytes(file);
			response.StatusCode = 200;
		}
		else
		{
			data = Encoding.UTF8.GetBytes("Not Found");
			response.StatusCode = 404;
		}
		response.ContentLength64 = data.Length;
		response.OutputStream.Write(data, 0, data.Length);
		response.OutputStream.Close();
	}
}

static class Program
{
	// Server.exe [port]: serves the www folder beside the exe until killed.
	public static int Main(string[] args)
	{
		int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 8765;
		string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
		GameServer.Start(port, root);
		Console.WriteLine("GameServer: serving " + root + " on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
