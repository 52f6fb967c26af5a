// Stand-in for the engine (UnityEngine): clips, text assets, and the audio source and legacy animation that play for a clip's length in game time.
using System;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip()
		{
		}

		public float length { get; set; }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[NonSerialized] double playingUntil = -1;

		public bool isPlaying { get { return playingUntil >= 0 && Engine.time < playingUntil - 1e-5; } }

		public bool Play()
		{
			if (clip == null)
				return false;
			playingUntil = Engine.time + clip.length;
			return true;
		}
	}

	public class AudioClip : Object
	{
		float clipLength;

		public AudioClip(string name, float length)
		{
			this.name = name;
			clipLength = length;
		}

		public float length { get { return clipLength; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		[NonSerialized] bool playing;
		[NonSerialized] double startedAt, pausedAfter = -1;

		public bool isPlaying {
			get {
				if (!playing || pausedAfter >= 0 || clip == null)
					return false;
				// Pitch plays no part, so a clip counts as playing for exactly its length in game
				// time at any pitch, whereas in Unity pitch changes playback speed and so how long
				// the clip lasts.
				return loop || Engine.time < startedAt + clip.length - 1e-5;
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Engine.time;
			pausedAfter = -1;
		}

		public void Stop()
		{
			playing = false;
			pausedAfter = -1;
		}

		public void Pause()
		{
			if (isPlaying)
				pausedAfter = Engine.time - startedAt;
		}
	}

	public class TextAsset : Object
	{
		string content;

		public TextAsset(string text)
		{
			content = text;
		}

		public string text { get { return content; } }

		public override string ToString()
		{
			return content;
		}
	}
}
