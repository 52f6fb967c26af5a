// Replaces 2D Toolkit's tk2dSprite (stand-in): a plain sprite.
public class tk2dSprite : tk2dBaseSprite
{
}
