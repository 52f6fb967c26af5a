/*
 * A floor cell whose soft block can appear, crack on the first hit and break on the second, driven
 * by the OnSoftFloorSet, OnSoftDestroy and OnEmptySet messages. The serialized starting type
 * decides which of the two block objects Init hides. SetBlock copies the current type into the
 * collider's trigger flag, layer and tag.
 */
using UnityEngine;

/// <summary>
/// ソフトフロア
/// </summary>
public class SoftFloor : BaseCell {

	public enum Type{
		Empty,Soft,
	}//Type

	public GameObject[] block;
	[SerializeField]
	Type type;

	[SerializeField]
	tk2dSpriteAnimator block02;
	int count;

	public override void Init(){

		block02.AnimationEventTriggered = HandledAnimationEvent;

		if(type == Type.Soft){
			MyException.Disable (block[0]);
		}//if

		else{
			MyException.Disable (block[1]);
		}//else

	}//Init

	public override void Rote(Vector3 rote){
		CacheTransform.Rotate (rote);
	}

	/// <summary>
	/// 毎フレーム呼び出されるメソッド
	/// </summary>
	public override void UpdateCell () {
		
		if(Pause ()) return;

	}//UpdateCell

	public override void EndInit (){


	}//Start

	/// <summary>
	/// 消失のとき指示があったらソフトブロックを消す
	/// </summary>
	void OnEmptySet ()
	{
		count = 0;
		type = Type.Empty;
		SetBlock(type);
		block02.Play("ブロック0-2消失");
	}

	void OnSoftDestroy(){

		count++;
		
		if(count == 1){
			AudioController.Play("クッキーひび");
			block02.Sprite.SetSprite("ブロック0-2_1");
		}//if
		
		else{
			AudioController.Play("クッキー破壊");
			type = Type.Empty;
			SetBlock(type);
			block02.Play("ブロック0-2破壊");
		}//else

	}

	/// <summary>
	/// 出現のとき指示があったとき
	/// </summary>
	void OnSoftFloorSet (){
		type = Type.Soft;
		SetBlock(type);
		MyException.Disable (block[0]);
		MyException.Enable (block[1]);
		block02.Play("ブロック0-2出現");
	}

	void HandledAnimationEvent(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip,int frame_no){
		tk2dSpriteAnimationFrame frame = clip.GetFrame (frame_no);

		// When a clip reaches its "終了" frame, the empty look comes back and the hit count resets,
		// so the next hit after a new appearance cracks the block again.
		if(frame.eventInfo == "終了"){
			MyException.Enable (block[0]);
			MyException.Disable (block[1]);
			count = 0;
		}//if

	}//HandledAnimationEvent

	void SetBlock(Type blocktype){
		// Soft is solid, and Empty turns the collider into a trigger; the type's value indexes
		// block.
		collider.isTrigger = blocktype != Type.Soft;
		gameObject.layer = block[(int)blocktype].layer;
		gameObject.tag = block[(int)blocktype].tag;
	}

}//class
