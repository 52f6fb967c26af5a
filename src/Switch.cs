using UnityEngine;

/// <summary>
/// スイッチ
/// </summary>
public class Switch : BaseCell {

	public override void Init(){
		base.Init ();
	}

	public override void UpdateCell () {
		//ポーズ中のみ止める
		if(Pause ()) return;

	}//UpdateCell

}//class
