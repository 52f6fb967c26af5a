/*
 * A moving trap cell that carries its own _transfrom and turns when it meets a wall. It also has
 * the same soft-block appear, crack and break handling as the soft floor. Each UpdateCell casts a
 * 16-unit line ahead, and a hit on layer 10 or 12 switches dir to the next entry in dirs.
 */
using UnityEngine;

public class TrapMoving : BaseCell {

	public enum BlockType{//ブロック状態
		Empty,Soft,
	}//BlockType

	[System.FlagsAttribute]
	public enum HitType{//トラップがどの壁に当たったか
		Up = 1,Down = 2,Left = 4,Right = 8,
	}

	public GameObject[] block;//ブロック種類

	public Transform _transfrom;

	public int speed;

	BlockType blocktype;//ブロック状態

	tk2dSpriteAnimator block_anima;

	HitType type  = HitType.Down;
	Vector3 dir;
	Vector3[] dirs = new Vector3[]{Vector3.down,Vector3.right,Vector3.up,Vector3.left};
	/// <summary>
	/// Index of the next direction in dirs.
	/// </summary>
	int turn;
	/// <summary>
	/// Soft-block hit count.
	/// </summary>
	int count;

	public override void Init(){
		base.Init ();
		blocktype = BlockType.Empty;
		dir = Vector3.down;
		block_anima = block[1].GetComponent<tk2dSpriteAnimator> ();
		block_anima.AnimationEventTriggered = HandledAnimationEvent;

		MyException.Disable (block[1]);

		// Reparenting frees the moving part from the cell, so the cell stays in its grid spot
		// while the trap moves.
		_transfrom.parent = Parent;
		_transfrom.name = _transfrom.name.Replace("11","00");

	}//Init

	/// <summary>
	/// 回転
	/// </summary>
	/// <param name="rote">Rote.形</param>
	public override void Rote(Vector3 rote){

		_transfrom.Rotate(rote);

	}//Rote

	/// <summary>
	/// 初期化終了直後
	/// </summary>
	public override void EndInit (){


	}//Start

	/// <summary>
	/// 毎フレーム呼び出されるメソッド
	/// </summary>
	public override void UpdateCell () {

		if(Pause ()) return;

		RaycastHit hit;

		// Looks 16 units ahead along the current direction.
		if(Physics.Linecast(_transfrom.position,_transfrom.position+dir*16,out hit)){

			if(hit.transform.gameObject.layer == 10 || hit.transform.gameObject.layer == 12){
				// At the first wall, turn 0 gives down again and turn becomes 1; the next wall
				// gives right; after left, turn wraps back to 0.
				dir = dirs[turn];
				turn = turn >= dirs.Length - 1 ? 0 : turn+1; 
			}//if

			else{

			}

		}//if

		// Speed is in units per second, scaled by the frame time.
		_transfrom.position += dir * Time.deltaTime * speed;

	}//UpdateCell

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
		// OnEmptySet or at the "終了" event.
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
		// Only Soft is solid; the state's value indexes block.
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

}//class
