/// <summary>
/// String constants for the app's bundle identifier, bundle version, a short numeric version,
/// target OS, display name, an aid value, a bundle key, and separate Android and iOS install-check
/// endpoints. Changing one changes every place that reads it.
/// </summary>
public static class Constans {
	public const string バンドル名 = "jp.dorlero.newalicecookie";
	public const string バンドルバージョン = "1.0.1";
	public const string バージョン = "101";
	public const string OS = "android";
	public const string アプリ名 = "Newアリスの不思議なクッキー";
	public const string aid = "YOUR_AID";
	public const string Bundle = "newalicecookie";
	public const string AndroidインストールチェックURL = "http://install-check.example/bundle/access_a.php";
	public const string iOSインストールチェックURL = "http://install-check.example/bundle/access_i.php";
}
