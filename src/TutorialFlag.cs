/// <summary>
/// Byte-backed, values 0 to 4 in tutorial order; keep existing numbers when adding stages.
/// </summary>
public enum TutorialFlag : byte {
	None = 0,							//チュートリアルしてない
	Jump = 1,							//ジャンプ
	Attack= 2,							//攻撃
	Exp = 3,							//経験値
	Fever = 4,							//フィーバー
}
