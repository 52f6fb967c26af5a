// Replaces the Audio Toolkit's AudioItem (stand-in): a named sound, its clip and its volume.
using UnityEngine;

[System.Serializable]
public class AudioItem
{
	public string Name;
	public float Volume = 1f;
	public AudioClip Clip;
}
