/// <summary>
/// Implicitly Clip is 0 and Item is 1; reordering changes stored values.
/// </summary>
public enum AudioSubItemType
{
	/// <summary>
	/// An audio clip.
	/// </summary>
	Clip,
	
	/// <summary>
	/// An audio item.
	/// </summary>
	Item,
}
