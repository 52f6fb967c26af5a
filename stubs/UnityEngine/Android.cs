// Stand-in for the engine (UnityEngine): AndroidJavaObject/AndroidJavaClass print each call; a stand-in device answers the display queries.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Print("new", args ?? new object[0]);
		}

		internal AndroidJavaObject(string className, bool quiet)
		{
			this.className = className;
		}

		internal void Print(string method, object[] args)
		{
			string[] parts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < parts.Length; i++) {
				object a = args[i];
				parts[i] = a == null ? "null" : a is AndroidJavaObject ? ((AndroidJavaObject)a).className : a is string ? "\"" + a + "\"" : Convert.ToString(a, CultureInfo.InvariantCulture);
			}
			Console.WriteLine("AndroidJava " + className + "." + method + (args == null ? "" : "(" + string.Join(", ", parts) + ")"));
		}

		public void Call(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			// Unity runs the Java method; here no Java method runs, and the result is default(T),
			// or a new AndroidJavaObject with a fixed class name.
			return Answer<T>(methodName == "getWindowManager" ? "android.view.WindowManager" : methodName == "getDefaultDisplay" ? "android.view.Display" : "java.lang.Object");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			Print(fieldName, null);
			return Answer<T>(fieldName == "currentActivity" ? "com.unity3d.player.UnityPlayerActivity" : "java.lang.Object");
		}

		// The stand-in device: the screen's pixels at 320 dpi.
		public T Get<T>(string fieldName)
		{
			Print(fieldName, null);
			object v;
			switch (fieldName) {
			case "densityDpi": v = 320; break;
			case "widthPixels": v = Engine.ScreenWidth; break;
			case "heightPixels": v = Engine.ScreenHeight; break;
			case "xdpi": case "ydpi": v = 320f; break;
			default: return Answer<T>("java.lang.Object");
			}
			return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
		}

		static T Answer<T>(string javaClass)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(javaClass, true);
			return default(T);
		}

		/// <summary>
		/// Empty in this stub; Unity releases the Java reference here.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
		}
	}
}
