// Replaces 2D Toolkit's tk2dSpriteAnimationClip (stand-in): frames played at fps, looped or once.
[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode
	{
		Loop,
		Once,
	}

	public string name;
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationFrame GetFrame(int frame)
	{
		return frames[frame];
	}
}
