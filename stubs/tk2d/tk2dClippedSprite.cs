// Replaces 2D Toolkit's tk2dClippedSprite (stand-in): a sprite; no clipping, since nothing is drawn.
public class tk2dClippedSprite : tk2dBaseSprite
{
}
