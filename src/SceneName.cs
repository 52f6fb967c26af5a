/// <summary>
/// Scene names as constants, each value identical to its identifier, replacing repeated literals.
/// </summary>
public static class SceneName {

	public const string Title = "Title";
	public const string StageSelect = "StageSelect";
	public const string MapEditor = "MapEditor";
	public const string Game = "Game";
	public const string Result = "Result";
}
