/*
 * A map cell with a pocket watch pickup and a soft block that can appear, crack and break. The
 * messages OnSoftFloorSet, OnSoftDestroy and OnEmptySet change the block state. SetBlock copies
 * that state into the collider's trigger flag, layer and tag from the matching block template. The
 * animator's "終了" frame event then shows block[0], hides block[1] and resets the hit count.
 * GetPocketWatch hides the watch, marks the cell "Empty" and sends OnGoal to the map's goal.
 */
using UnityEngine;

public class PocketWatch : BaseCell {

	public enum BlockType{//ブロック状態
		Empty,Soft,
	}//BlockType

	[System.FlagsAttribute]
	public enum CatState{//猫の外部入力状態
		Wait = 1,Move = 2,Left = 4,Right = 8,
	}


	BlockType blocktype;//ブロック状態

	public GameObject[] block;//ブロック種類

	public Transform poketwatch;

	MapManager map_manager;//マップマネージャーキャッシュ変数

	tk2dSpriteAnimator block_anima;

	int count;

	/// <summary>
	/// 初期化メソッド呼び出し
	/// </summary>
	public override void Init(){

		map_manager = Singleton<MapManager>.Instance;
		CacheGameObject.name = CacheGameObject.name.Replace("03","00");
		// Moving the watch under the cell's parent makes it stop following the cell's transform,
		// so Rote rotates the watch directly.
		poketwatch.parent = Parent;
		// Shifts the watch one unit toward negative z.
		poketwatch.position += Vector3.back;
	
		block_anima = block[1].GetComponent<tk2dSpriteAnimator> ();
		block_anima.AnimationEventTriggered = HandledAnimationEvent;

		MyException.Disable (block[0]);
		MyException.Disable (block[1]);

	}//Init

	/// <summary>
	/// 回転
	/// </summary>
	/// <param name="rote">Rote.形</param>
	public override void Rote(Vector3 rote){

		poketwatch.Rotate(rote);

	}//Rote

	/// <summary>
	/// 初期化終了直後
	/// </summary>
	public override void EndInit(){


	}//Start

	/// <summary>
	/// 毎フレーム呼び出されるメソッド
	/// </summary>
	public override void UpdateCell () {

		if(Pause ()) return;

	}//Update

	/// <summary>
	/// 消失のとき指示があったらソフトブロックを消す
	/// </summary>
	void OnEmptySet ()
	{
		count = 0;
		blocktype = BlockType.Empty;
		SetBlock(blocktype);
		block_anima.Play("ブロック0-2消失");
	}

	void OnSoftDestroy(){

		// The first hit cracks the block and any later hit breaks it; the count resets on
		// OnEmptySet or when a clip reaches its "終了" event.
		count++;

		if(count == 1){
			AudioController.Play("クッキーひび");
			block_anima.Sprite.SetSprite("ブロック0-2_1");
		}//if

		else{
			AudioController.Play("クッキー破壊");
			blocktype= BlockType.Empty;
			SetBlock(blocktype);
			block_anima.Play("ブロック0-2破壊");
		}//else

	}

	/// <summary>
	/// 出現のとき指示があったとき
	/// </summary>
	void OnSoftFloorSet ()
	{
		blocktype = BlockType.Soft;
		SetBlock(blocktype);
		MyException.Disable (block[0]);
		MyException.Enable (block[1]);
		block_anima.Play("ブロック0-2出現");
	}

	void SetBlock(BlockType blocktype){
		// Only Soft is solid, and Empty makes the collider a trigger. The state's value indexes
		// block, so block needs entries at 0 and 1.
		collider.isTrigger = blocktype != BlockType.Soft;
		gameObject.layer = block[(int)blocktype].layer;
		gameObject.tag = block[(int)blocktype].tag;
	}

	void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame_no){
		tk2dSpriteAnimationFrame frame = clip.GetFrame (frame_no);

		if(frame.eventInfo == "終了"){
			MyException.Enable (block[0]);
			MyException.Disable (block[1]);
			count = 0;
		}//if

	}//HandledAnimationEvent

	void GetPocketWatch(){

		CacheGameObject.tag = "Empty";

		MyException.Disable(poketwatch.gameObject);

		map_manager.Goal.SendMessage ("OnGoal",SendMessageOptions.DontRequireReceiver);

	}//GetPocketWatch

}//class
