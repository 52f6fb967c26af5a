// Replaces 2D Toolkit's tk2dSpriteAnimator (stand-in): plays a library's clips on the sprite and raises frame events.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	// Plays the library's first clip on Start.
	public bool playAutomatically;

	[NonSerialized]
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip currentClip;
	float clipTime;
	int previousFrame = -1;
	bool playing;
	bool paused;
	// Counts the Play calls, so events stop when a handler starts a clip.
	int playCount;
	tk2dBaseSprite _sprite;

	public tk2dBaseSprite Sprite
	{
		get
		{
			if (_sprite == null)
			{
				_sprite = GetComponent<tk2dBaseSprite>();
			}
			return _sprite;
		}
	}

	// True while a clip plays, paused or not.
	public bool Playing { get { return playing; } }

	protected void Start()
	{
		if (playAutomatically && Library != null && Library.clips != null && Library.clips.Length > 0)
		{
			Play(Library.clips[0]);
		}
	}

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	// Restarts the current clip, or the library's first one.
	public void Play()
	{
		if (currentClip == null && Library != null && Library.clips != null && Library.clips.Length > 0)
		{
			currentClip = Library.clips[0];
		}
		Play(currentClip);
	}

	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = Library != null ? Library.GetClipByName(name) : null;
		if (clip == null)
		{
			Debug.LogError("Unable to find clip named '" + name + "' in library");
			return;
		}
		Play(clip);
	}

	// From the first frame; the clip already playing goes on.
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null || clip.frames == null || clip.frames.Length == 0)
		{
			playing = false;
			return;
		}
		if (clip == currentClip && playing && !paused)
		{
			return;
		}
		++playCount;
		currentClip = clip;
		clipTime = 0f;
		playing = true;
		paused = false;
		previousFrame = 0;
		SetFrame(0);
		FireEvent(0);
	}

	public void Stop()
	{
		playing = false;
		paused = false;
	}

	public void Pause()
	{
		paused = true;
	}

	public bool IsPlaying(string name)
	{
		return playing && currentClip != null && currentClip.name == name;
	}

	public void UpdateAnimation(float deltaTime)
	{
		if (!playing || paused)
		{
			return;
		}
		tk2dSpriteAnimationClip clip = currentClip;
		int count = clip.frames.Length;
		clipTime += deltaTime * clip.fps;
		int prev = previousFrame;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			int frame = (int)clipTime % count;
			SetFrame(frame);
			if (frame < prev)
			{
				// Wrapped round: the events to the end, then from the start.
				int played = playCount;
				FireEvents(prev, count - 1);
				if (played == playCount)
				{
					FireEvents(-1, frame);
				}
			}
			else
			{
				FireEvents(prev, frame);
			}
		}
		else
		{
			int frame = (int)clipTime;
			if (frame >= count)
			{
				SetFrame(count - 1);
				// Stopped before the events, so a handler may start another clip.
				playing = false;
				FireEvents(prev, count - 1);
			}
			else
			{
				SetFrame(frame);
				FireEvents(prev, frame);
			}
		}
	}

	void SetFrame(int frame)
	{
		previousFrame = frame;
		if (Sprite != null)
		{
			Sprite.SetSprite(currentClip.frames[frame].spriteName);
		}
	}

	// The events of the frames after start up to last.
	void FireEvents(int start, int last)
	{
		int count = playCount;
		for (int frame = start + 1; frame <= last && count == playCount; ++frame)
		{
			FireEvent(frame);
		}
	}

	void FireEvent(int frame)
	{
		tk2dSpriteAnimationClip clip = currentClip;
		if (!string.IsNullOrEmpty(clip.frames[frame].eventInfo) && AnimationEventTriggered != null)
		{
			AnimationEventTriggered(this, clip, frame);
		}
	}
}
