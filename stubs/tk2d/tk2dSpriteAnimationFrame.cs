// Replaces 2D Toolkit's tk2dSpriteAnimationFrame (stand-in): the sprite a frame shows and its event, if any.
[System.Serializable]
public class tk2dSpriteAnimationFrame
{
	public string spriteName;
	// A frame with eventInfo raises AnimationEventTriggered when it is reached.
	public string eventInfo;
}
