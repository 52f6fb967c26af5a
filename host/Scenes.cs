using UnityEngine;

/// <summary>
/// Registers one builder per scene with the engine stand-in, as the engine would load the
/// game's scene files.
/// </summary>
public static class Scenes
{
	// The editor app: its Game scene leads back to MapEditor.
	public static bool EditorApp;

	public static void Register(bool editor)
	{
		EditorApp = editor;
		Engine.RegisterScene("Title", TitleScene.Load);
		Engine.RegisterScene("StageSelect", StageSelectScene.Load);
		Engine.RegisterScene("Game", GameScene.Load);
		Engine.RegisterScene("Result", ResultScene.Load);
		Engine.RegisterScene("MapEditor", MapEditorScene.Load);
	}
}
