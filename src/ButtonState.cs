/// <summary>
/// ボタンの状態を表現するのに使うFlag属性
/// </summary>
[System.FlagsAttribute]
public enum ButtonState {
	/// <summary>
	/// Flag bits, so one value can hold both, giving 3.
	/// </summary>
	OnMouseDown = 1 << 0,
	OnMouseUp = 1 << 1,
}
