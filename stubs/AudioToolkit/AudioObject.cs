// Replaces the Audio Toolkit's AudioObject (stand-in): one playing sound that lasts its clip's length in real time, then goes.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public AudioItem audioItem { get; private set; }
	public float clipLength { get; private set; }

	internal bool stopped;
	float remaining;
	float lastTime;
	bool paused;

	internal void Init(AudioItem item)
	{
		audioItem = item;
		clipLength = item.Clip != null ? item.Clip.length : 0f;
		remaining = clipLength;
		lastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		// Real time, as sound goes on while Time.timeScale is 0.
		float now = Time.realtimeSinceStartup;
		if (!paused)
		{
			remaining -= now - lastTime;
		}
		lastTime = now;
		if (remaining <= 0f)
		{
			Stop();
		}
	}

	// Ends the sound after fadeOutLength seconds, unless it ends sooner.
	public void FadeOut(float fadeOutLength)
	{
		if (fadeOutLength <= 0f)
		{
			Stop();
		}
		else if (fadeOutLength < remaining)
		{
			remaining = fadeOutLength;
		}
	}

	public void Stop()
	{
		if (stopped)
		{
			return;
		}
		stopped = true;
		Destroy(gameObject);
	}

	public void Pause()
	{
		paused = true;
	}

	public void Unpause()
	{
		paused = false;
	}
}
