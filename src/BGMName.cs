/// <summary>
/// Background music names; each constant's value is identical to its own identifier.
/// </summary>
public static class BGMName {
	
	public const string タイトル  = "タイトル";
	public const string セレクト画面 = "セレクト画面";
	public const string プレイ中   = "プレイ中";
	public const string ボーナス  = "ボーナス";
	public const string 必殺技 = "必殺技";
}
