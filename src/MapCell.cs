using UnityEngine;

/// <summary>
/// マップセル
/// </summary>
public class MapCell : MonoBehaviour {

	public tk2dSprite block;//ブロック

	// 現在使ってるオブジェクト
	int cellid;//セルID
	int blockid;//ブロック要素番号
	int typeid;//配列ID

	GameObject _gameobject;
	Transform _transform;

	public void Cash(){

		_gameobject = gameObject;
		_transform = transform;

	}//CashParts

	public void Init(){

	}

	/// <summary>
	/// スプライトの設定をする
	/// </summary>
	/// <param name="typeid">Typeid.配列</param>
	/// <param name="blockid">Blockid.要素番号</param>
	public void SetBlock(int typeid,int blockid){

		TypeID = typeid;
		BlockID = blockid;

		System.Text.StringBuilder stb = new System.Text.StringBuilder();
		stb.Append("ブロック");
		stb.Append(typeid);
		stb.Append("-");
		stb.Append(blockid);

		// Sprite name is "ブロック" + type + "-" + block, so type 0, block 2 gives "ブロック0-2".
		block.SetSprite (stb.ToString ());

	}//SetBlock
	
	/// <summary>
	/// セルID
	/// </summary>
	/// <value>The cell I.</value>
	public int CellID{
		get{
			return cellid;
		}//get
		set{
			cellid = value;
			// Appends to the name, so setting it twice adds two suffixes; Cash must run first.
			CashGameObj.name += "_"+cellid;
		}//set
	}//CellID
	
	/// <summary>
	/// ブロックの要素配列
	/// </summary>
	/// <value>The block I.</value>
	public int BlockID{
		get{
			return blockid;
		}//get
		set{
			blockid = value;
		}//set
	}//BlockID
	
	/// <summary>
	/// ブロック配列ID
	/// </summary>
	/// <value>The type I.</value>
	public int TypeID{
		get{
			return typeid;
		}//get
		set{
			typeid = value;
		}//set
	}//TypeID
	
	public int RelationID{get;set;}

	/// <summary>
	/// オブジェクトのキャッシュ
	/// </summary>
	/// <value>The cash object.</value>
	public GameObject CashGameObj{
		get{
			return _gameobject;
		}
	}

	/// <summary>
	/// トランスフォームのキャッシュ
	/// </summary>
	/// <value>The cash transfrom.</value>
	public Transform CacheTransfrom{
		get{
			return _transform;
		}//turn

	}//CashTransfrom

	/// <summary>
	/// 親オブジェクト
	/// </summary>
	public Transform Parent{

		get{
			return CacheTransfrom.parent;
		}//get
		set{
			CacheTransfrom.parent = value;
		}//set

	}//Parent

	/// <summary>
	/// ポジション
	/// </summary>
	public Vector3 Position{

		get{
			return CacheTransfrom.position;
		}//get
		set{
			CacheTransfrom.position = value;
		}//set

	}//Position 

	/// <summary>
	/// ローカルオブジェクトのポジション
	/// </summary>
	public Vector3 LocalPosition{

		get{
			return CacheTransfrom.localPosition;
		}//get
		set{
			CacheTransfrom.localPosition = value;
		}//set

	}//LocalPosition

	/// <summary>
	/// 拡大縮小
	/// </summary>
	public Vector3 LocalScale{

		get{
			return CacheTransfrom.localScale;
		}//get
		set{
			CacheTransfrom.localScale = value;
		}//set

	}//LocalScale

}//class
