// Replaces 2D Toolkit's tk2dSpriteAnimation (stand-in): a library of clips by name.
[System.Serializable]
public class tk2dSpriteAnimation
{
	public tk2dSpriteAnimationClip[] clips;

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		if (clips == null)
		{
			return null;
		}
		for (int i = 0; i < clips.Length; ++i)
		{
			if (clips[i] != null && clips[i].name == name)
			{
				return clips[i];
			}
		}
		return null;
	}
}
