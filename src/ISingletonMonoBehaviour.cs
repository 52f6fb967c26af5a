/// <summary>
/// シングルトンとして存在することを判別するためのインターフェイス
/// </summary>
interface ISingletonMonoBehaviour {
	/// <summary>
	/// シングルトンオブジェクトかどうかのフラグ
	/// </summary>
	bool isSingletonObject { get; }
}
