/*
 * Computes a frame delta that ignores Time.timeScale. Init runs once first, then Update runs each
 * frame before deltaTime is read.
 */
using UnityEngine;

public static class tk2dUITime {
	private static double lastRealTime;
	private static float _deltaTime = 1f/60f;	//初期値
	
	/// <summary>
	/// Update時に毎回呼ぶ
	/// </summary>
	public static void Update() {
        float newRealtime = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f) {
			// Near-zero timescale: measure real time since last Update, capped at 1/15 s after
			// stalls.
			_deltaTime = Mathf.Min(1f/15f, (float)(newRealtime - lastRealTime));
		} else {
			// Undoes scaling, e.g. 0.008 at timeScale 0.5 gives 0.016.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = newRealtime;
	}
	
	/// <summary>
	/// 初めに一回呼ぶ
	/// </summary>
	public static void Init() {
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;		//くるくるするのを防ぐため、最初は最大値
	}
	
	/// <summary>
	/// 正規のdeltaTime
	/// </summary>
	public static float deltaTime { get {return _deltaTime;} }
}
