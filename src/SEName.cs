/// <summary>
/// Sound effect names as string constants. Each value is identical to its identifier, so callers
/// use a compiler-checked name instead of repeating a literal. Renaming a constant does not change
/// the string it holds, and any lookup keyed by that string must still match the value.
/// </summary>
public static class SEName {

	public const string ジャンプ = "ジャンプ";
	public const string 連打 = "連打";
	public const string バラ = "バラ";
	public const string 打撃音 = "打撃音";
	public const string 決定音 = "決定音";
	public const string キャンセル音 = "キャンセル音";
	public const string 警告 = "警告";
	public const string バリア = "バリア";
	public const string 回復 = "回復";
	public const string クリスタル = "クリスタル";
	public const string 星 = "星";
	public const string 星大 = "星大";
	public const string 時空の鍵 = "時空の鍵";
	public const string 聖杯 = "聖杯";
	public const string 水晶破壊 = "水晶破壊";
	public const string 着地 = "着地";
	public const string 激突音 = "激突音";
	public const string 流れ星 = "流れ星";
	public const string リザルト = "リザルト";
	public const string リボン = "リボン";
	public const string ルナP = "ルナP";
	public const string 必殺技発射 = "必殺技発射";
	public const string 攻撃 = "攻撃";
	public const string レベルアップ = "レベルアップ";
}
