using System;

/// <summary>
/// オートで登録されるコンポーネントが実装する
/// </summary>
public interface IRegisteredComponent {
	/// <summary>
	/// 登録する基底となるクラスのタイプを取得
	/// </summary>
	/// <returns></returns>
	Type GetRegisteredComponentBaseClassType();
}
