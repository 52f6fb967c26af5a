// Stand-in for the engine (UnityEngine): Application, PlayerPrefs in a file, Debug to standard output, Input fed by the host, WWW over HTTP, Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		public static string persistentDataPath {
			get {
				Directory.CreateDirectory(Engine.DataPath);
				return Engine.DataPath;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		/// <summary>
		/// Prints the URL instead of opening it, unlike Unity, which hands it to the device's
		/// browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		/// <summary>
		/// Prints the name and writes no file, unlike Unity, which saves a PNG screenshot.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Console.WriteLine("CaptureScreenshot " + filename);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message == null ? "Null" : message.ToString());
		}

		/// <summary>
		/// Warnings and errors go to standard output as plain lines, with no level, unlike Unity's
		/// console.
		/// </summary>
		public static void LogWarning(object message)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Log(message);
		}
	}

	/// <summary>
	/// Keeps the values in a tab-separated text file under persistentDataPath, written by Save and
	/// at process exit, rather than the platform store that Unity uses.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool hooked;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!hooked) {
				hooked = true;
				AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
			}
			string path = FilePath;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				if (parts[0] == "i")
					values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[0] == "f")
					values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else
					values[key] = value;
			}
		}

		static Dictionary<string, object> Values {
			get {
				if (values == null)
					Load();
				return values;
			}
		}

		public static void Save()
		{
			if (values == null)
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else {
					sb.Append(s[i]);
				}
			}
			return sb.ToString();
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch
	{
		public Touch(Vector2 position, TouchPhase phase)
		{
			this.position = position;
			this.phase = phase;
		}

		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			return Engine.touches[index];
		}
	}

	public sealed class WWWForm
	{
		List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.ToArray())); } }
	}

	// Fetches at once in the constructor, so it is done when first yielded.
	public sealed class WWW : IDisposable
	{
		string body = "", failure;

		public WWW(string url) : this(url, (WWWForm)null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			try {
				WebRequest request = WebRequest.Create(Engine.RedirectUrl(url));
				request.Timeout = 15000;
				if (form != null) {
					byte[] data = form.data;
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					request.ContentLength = data.Length;
					using (Stream s = request.GetRequestStream())
						s.Write(data, 0, data.Length);
				}
				using (WebResponse response = request.GetResponse())
					Read(response);
			} catch (WebException e) {
				HttpWebResponse response = e.Response as HttpWebResponse;
				if (response != null) {
					failure = (int)response.StatusCode + " " + response.StatusDescription;
					using (response)
						Read(response);
				} else {
					failure = e.Message;
				}
			} catch (Exception e) {
				failure = e.Message;
			}
		}

		void Read(WebResponse response)
		{
			using (Stream s = response.GetResponseStream())
				body = new StreamReader(s, Encoding.UTF8, true).ReadToEnd();
		}

		public bool isDone { get { return true; } }
		public string text { get { return body; } }
		public string error { get { return failure; } }

		public void Dispose()
		{
		}

		// The engine's escaping: UTF-8, space as '+', lower-case hex.
		public static string EscapeURL(string s)
		{
			const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s)) {
				if (b == ' ')
					sb.Append('+');
				else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0)
					sb.Append('%').Append(b.ToString("x2"));
				else
					sb.Append((char)b);
			}
			return sb.ToString();
		}
	}

	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3
	}

	public static class Handheld
	{
		/// <summary>
		/// These three do nothing here, unlike Unity, which sets and shows or hides the device's
		/// activity spinner.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator()
		{
		}

		public static void StopActivityIndicator()
		{
		}
	}
}
