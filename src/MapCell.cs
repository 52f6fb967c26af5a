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

	public void Cache(){

		_gameobject = gameObject;
		_transform = transform;

	}//Cache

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
			// Appends to the name, so setting it twice adds two suffixes; Cache must run first.
			CacheGameObject.name += "_"+cellid;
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
	/// <value>The cache object.</value>
	public GameObject CacheGameObject{
		get{
			return _gameobject;
		}
	}

	/// <summary>
	/// トランスフォームのキャッシュ
	/// </summary>
	/// <value>The cache transform.</value>
	public Transform CacheTransform{
		get{
			return _transform;
		}//turn

	}//CacheTransform

	/// <summary>
	/// 親オブジェクト
	/// </summary>
	public Transform Parent{

		get{
			return CacheTransform.parent;
		}//get
		set{
			CacheTransform.parent = value;
		}//set

	}//Parent

	/// <summary>
	/// ポジション
	/// </summary>
	public Vector3 Position{

		get{
			return CacheTransform.position;
		}//get
		set{
			CacheTransform.position = value;
		}//set

	}//Position 

	/// <summary>
	/// ローカルオブジェクトのポジション
	/// </summary>
	public Vector3 LocalPosition{

		get{
			return CacheTransform.localPosition;
		}//get
		set{
			CacheTransform.localPosition = value;
		}//set

	}//LocalPosition

	/// <summary>
	/// 拡大縮小
	/// </summary>
	public Vector3 LocalScale{

		get{
			return CacheTransform.localScale;
		}//get
		set{
			CacheTransform.localScale = value;
		}//set

	}//LocalScale

}//class
