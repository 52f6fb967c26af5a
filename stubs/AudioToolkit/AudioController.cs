// Replaces the Audio Toolkit's AudioController (stand-in): plays its items by name as AudioObjects; no sound is output.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	public AudioItem[] AudioItems;

	List<AudioObject> playing = new List<AudioObject>();
	AudioObject music;

	public static AudioObject Play(string audioID)
	{
		return Instance.PlayItem(audioID);
	}

	// Stops the music that was playing first.
	public static AudioObject PlayMusic(string audioID)
	{
		AudioController controller = Instance;
		if (controller.music != null)
		{
			controller.music.Stop();
		}
		controller.music = controller.PlayItem(audioID);
		return controller.music;
	}

	public static void PauseAll(float fadeOut)
	{
		foreach (AudioObject obj in Instance.Playing())
		{
			obj.Pause();
		}
	}

	public static void UnpauseAll(float fadeIn)
	{
		foreach (AudioObject obj in Instance.Playing())
		{
			obj.Unpause();
		}
	}

	AudioObject PlayItem(string audioID)
	{
		AudioItem item = null;
		if (AudioItems != null)
		{
			for (int i = 0; i < AudioItems.Length && item == null; ++i)
			{
				if (AudioItems[i] != null && AudioItems[i].Name == audioID)
				{
					item = AudioItems[i];
				}
			}
		}
		if (item == null)
		{
			Debug.LogWarning("Audio item with name '" + audioID + "' does not exist");
			return null;
		}
		GameObject go = new GameObject(audioID);
		go.transform.parent = transform;
		AudioObject obj = go.AddComponent<AudioObject>();
		obj.Init(item);
		playing.Add(obj);
		return obj;
	}

	// The objects still playing; stopped ones are dropped.
	List<AudioObject> Playing()
	{
		playing.RemoveAll(obj => obj == null || obj.stopped);
		return new List<AudioObject>(playing);
	}
}
