using UnityEngine;

/// <summary>
/// トラップフロア
/// </summary>
public class TrapFloor : BaseCell {

	public override void Init(){
		base.Init ();
	}

	public override void EndInit (){


	}//Start

	/// <summary>
	/// 毎フレーム呼び出されるメソッド
	/// </summary>
	public override void UpdateCell () {

		if(Pause ()) return;

	}//UpdateCell
}//class
