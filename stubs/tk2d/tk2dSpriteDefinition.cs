// Replaces 2D Toolkit's tk2dSpriteDefinition (stand-in): only the sprite's name.
public class tk2dSpriteDefinition
{
	public string name;
}
