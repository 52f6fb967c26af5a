// Stand-in for the engine (UnityEngine): game time, and the things a coroutine can wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float maxDelta = 0.3333333f;

		public static float deltaTime { get { return Engine.FrameTime * Engine.timeScale; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
		public static float maximumDeltaTime { get { return maxDelta; } set { maxDelta = value; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal double waitUntil;
		internal int lastFrame;
		internal List<Coroutine> waiters = new List<Coroutine>();

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation()
		{
		}

		public bool isDone { get { return true; } }
	}

	public static class Resources
	{
		/// <summary>
		/// Frees nothing in this stub and returns an operation that is already done, unlike Unity,
		/// which unloads unused assets over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}
}
