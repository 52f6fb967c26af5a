// Replaces NGUI's SpringPanel (stand-in): only its callback type; UICenterOnChild moves the view at once.
public static class SpringPanel
{
	public delegate void OnFinished();
}
