// Replaces NGUI's UISprite (stand-in): a widget; no atlas and no drawing.
public class UISprite : UIWidget
{
}
