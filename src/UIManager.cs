/*
 * Drives a map editor. Start sets Select mode, builds and loads the map sheet, refreshes the
 * single-use palette blocks, then fades in. Touches on Cell colliders select cells, with a marker
 * prefab recorded in tapselect for each cell. Palette clicks read a type and block id from the
 * sprite name and apply them to every selected cell, while the rotate and mirror buttons turn the
 * selected cells. After a placement or a delete, CheckBlock disables palette entries whose block
 * already exists on the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIManager : Singleton<UIManager> {

	/// <summary>
	/// Pairs a selected cell id with the marker drawn over it; InitSelect destroys the marker
	/// through CacheTransform.
	/// </summary>
	[Serializable]
	public class SelectBlock
	{
		public SelectBlock(int id, Transform _transform)
		{
			this.selectid = id;
			CacheTransform = _transform;
		}
		
		public int selectid { get; private set;}
		public Transform CacheTransform { get; private set;}					//UIのマーカー
	}

	[Serializable]
	public class OnceBlock
	{
		public tk2dSprite alice;
		public tk2dSprite pocketwatch;
		public tk2dSprite goal;
		public tk2dSprite cookiewatch;
		public tk2dSprite cookiegoal;


	}

	/// <summary>
	/// Values are distinct powers of two, so HasFlag works on them; OnClick assigns a single value
	/// at a time.
	/// </summary>
	[Flags]
	public enum EditorType
	{
		Select		= 0x00001,
		Set		= 0x00002,
		Zoom		= 0x00004,
		Relation	= 0x00008,
	}

	#region Serializable variables
	[SerializeField]
	UICamera ui_camera;
	[SerializeField]
	Camera mapcamera;
	#endregion

	#region Public variables
	[EnumFlags]
	public EditorType editor;
	public UILabel mode;
	public MapEditor mapeditor;
	#endregion

	#region private variables
	List<string> data = new List<string>();
	int blockid;
	int blocktypeid;
	List<SelectBlock> tapselect = new List<SelectBlock>();
	float posy;
	/// <summary>
	/// One angle shared by all selected cells; SetBlock resets it to 0.
	/// </summary>
	float rote_z;													//回転の値(docel)
	#endregion

	#region Prefab variables
	public GameObject tapselect_prefab;
	#endregion

	#region Timer variables
	float start_clicktime;
	#endregion

	#region Block管理

	public OnceBlock onceblock;					//２つ以上設置できない

	#endregion

	/// <summary>
	/// These mirror toggles belong to the editor, not to each cell, so one press flips every
	/// selected cell to the same state.
	/// </summary>
	bool xreversal_tap = false;
	bool yreversal_tap = false;


	public UICamera UICamera{
		get{
			return ui_camera;
		}
	}

	IEnumerator Start()
	{

		editor = EditorType.Select;
		// Pixel Y of the top of the map camera's viewport. For a full-screen camera on a
		// 960-pixel-high screen this is 960.
		posy = mapcamera.ViewportToScreenPoint(Vector3.one).y;
		mapeditor.MapSheetCreate(posy);
		mapeditor.MapDataLoad();
		CheckBlock();

		yield return StartCoroutine(FadeManager.Instance.Brightly(0.25f));
	}

	//ボタンを押した時の処理
	public void OnClick(GameObject click)
	{
		// Buttons are matched by GameObject name; the Zoom case compares with the enum name
		// "Zoom".
		if(click.name  == "Select")
			editor = EditorType.Select;
		else if(click.name == "Set")
			editor = EditorType.Set;
		else if(click.name == "Entry")
			mapeditor.MapDataCreate();
		else if(click.name == "Delete")
		{
			mapeditor.MapDataDelete();
			CheckBlock();
		}
		else if(click.name == EditorType.Zoom.ToString())
			editor = EditorType.Zoom;
		else if(click.name == "Rotation")
		{
			List<MapCell> cells = mapeditor.Cells;
			rote_z += 90;
			
			// Each press adds 90 and wraps 360 to 0, giving 0, 90, 180, 270. Every selected cell
			// gets this absolute angle, which replaces any mirror rotation.
			if(rote_z > 359)
				rote_z = 0;
			for(int i = 0; i < cells.Count; i++)
			{
				for(int j = 0; j < tapselect.Count; j++)
				{
					if(cells[i].CellID != tapselect[j].selectid)
						continue;
					cells[i].CacheTransform.localRotation = Quaternion.AngleAxis(Mathf.Floor(rote_z), Vector3.forward);	//右回転
					
				}
			}
		}
	
		// Runs after every click, so the label shows the current mode even after Entry, Delete or
		// Rotation.
		if(editor == EditorType.Select)
			mode.text = "選択";
		if(editor == EditorType.Set)
			mode.text = "配置";
		if(editor == EditorType.Zoom)
			mode.text = "拡大";
		
	}

	public void OnXReversal()
	{
		xreversal_tap = !xreversal_tap;
		float angle = xreversal_tap ? -180 : 0;

		List<MapCell> cells = mapeditor.Cells;
		for(int i = 0; i < cells.Count; i++)
		{
			for(int j = 0; j < tapselect.Count; j++)
			{
				if(cells[i].CellID != tapselect[j].selectid)
					continue;
				cells[i].CacheTransform.localRotation = Quaternion.identity;
				// Y and Z both at -180 combine into a half turn about X, so the cell flips top to
				// bottom. A second press returns it to 0.
				cells[i].CacheTransform.localRotation = Quaternion.Euler(0, angle, angle);
				break;
			}
		}
	}

	public void OnYReversal()
	{
		yreversal_tap = !yreversal_tap;
		float angle = yreversal_tap ? -180 : 0;
		List<MapCell> cells = mapeditor.Cells;
		for(int i = 0; i < cells.Count; i++)
		{
			for(int j = 0; j < tapselect.Count; j++)
			{
				if(cells[i].CellID != tapselect[j].selectid)
					continue;
				cells[i].CacheTransform.localRotation = Quaternion.identity;
				// A half turn about Y alone flips the cell left to right; like the X version, it
				// discards any earlier rotation.
				cells[i].CacheTransform.localRotation = Quaternion.Euler(0, angle, 0);

			}
		}
	}

	#region Block関連

	public void ClickBlock(GameObject block)
	{
		// The name loses "ブロック" and is split at '-'. For example, a remainder of "2-15" gives
		// blocktypeid 2 and blockid 15. A non-numeric part makes Convert throw, and a name without
		// '-' fails at name[1].
		string[] name = block.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name.Replace("ブロック",string.Empty).Split('-');
		blocktypeid = Convert.ToInt32(name[0]);
		blockid = Convert.ToInt32(name[1]);
		SetBlock();
	}
	#endregion



	//ポップアップメニューのボタンを選択したとき
	public void OnPopupClick(string option)
	{
	}

	void Update()
	{
		UpdateButton();
	}

	//デバイスをタブした時の処理
	void DeviceTap()
	{
		int length = Input.touches.Length;

		if(Input.touches.Length == 0)
			return ;

		for(int i = 0; i < length; i++)
		{
			//タップされた場所の情報
			Touch tch = Input.GetTouch(i);
			//タップした場所をワールド座標系に変換
			Vector3 wsc_pos = mapcamera.ScreenToWorldPoint(tch.position);
			//タップした位置で最前面にあるコライダーを取得
			Collider2D hit = Physics2D.OverlapPoint(wsc_pos);

			if(hit == null)
				continue;

			RaycastHit2D hit2D = Physics2D.Raycast(wsc_pos, -Vector2.up);

			if(hit2D.collider.tag != "Cell")
				continue;

			// Began starts a new selection, Moved adds cells, and Ended only records a time.
			// Stationary and Canceled touches do nothing.
			if(tch.phase == TouchPhase.Began)
				ButtonDown(hit2D.transform);
			else if(tch.phase == TouchPhase.Moved)
				ButtonMove(hit2D.transform);
			else if(tch.phase == TouchPhase.Ended)
				ButtonUp(hit2D.transform);


		}
	}
	//ボタンの動作
	void UpdateButton()
	{
		DeviceTap();
	}


	//指が探知した時の動作
	void ButtonDown(Transform other)
	{
		// Touches select cells only in Select mode.
		if(!editor.HasFlag(EditorType.Select))
			return ;

		InitSelect();

		Select(other);

	}

	//選択マーカーの初期化
	public void InitSelect()
	{

		//もう一度まとめて選択する場合は古い選択マーカーを削除してリストを初期化
		for(int i = 0; i < tapselect.Count; i++)
		{
			GameObject.Destroy(tapselect[i].CacheTransform.gameObject);
		}

		tapselect.Clear();
	}


	//指がスワイプしている時の動作
	void ButtonMove(Transform other)
	{
		//選択モードでなければリターン
		if(!editor.HasFlag(EditorType.Select))
			return ;
		MapCell cell = other.GetComponent<MapCell>();
		//既に選択していたらリターン
		for(int i = 0; i < tapselect.Count; i++)
		{
			// A cell already in tapselect is skipped, so dragging back over it adds no second
			// marker.
			if(tapselect[i].selectid == cell.CellID)
				return ;
		}

		Select(other);

	}

	void Select(Transform other)
	{
		//他を選択していたら選択マーカーを増やして行く
		MapCell cell = other.GetComponent<MapCell>();
		Transform selected = PublicMethod.PrefabMake(tapselect_prefab).transform;
		selected.parent = mapeditor.transform;
		selected.position = other.position;
		// The marker is parented to the map editor, placed on the cell, then moved one unit along
		// local -Z and drawn at three times sprite scale.
		selected.localPosition += Vector3.back;
		selected.localScale = Vector3.one;
		selected.GetComponent<tk2dSprite>().scale = Vector3.one * 3;
		selected.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
		tapselect.Add(new SelectBlock(cell.CellID, selected));
	}

	//指が離れた時の動作
	void ButtonUp(Transform other)
	{
		start_clicktime = Time.timeSinceLevelLoad;
	}



	//ブロックを設置する時
	void SetBlock()
	{
		List<MapCell> cells = mapeditor.Cells;

		// Resetting here makes the next Rotation press start again at 90.
		rote_z = 0;

		for(int i = 0; i < cells.Count; i++)
		{
			for(int j = 0; j < tapselect.Count; j++)
			{
				if(cells[i].CellID != tapselect[j].selectid)
					continue;
				// A cell already holding this exact type and block is left untouched, so its
				// rotation is kept.
				if(cells[i].BlockID == blockid && cells[i].TypeID == blocktypeid)
					continue;
				if(blockid == 0)
					cells[i].CacheTransform.localRotation = Quaternion.identity;
				cells[i].SetBlock(blocktypeid,blockid);
			}
		}

		CheckBlock();
	}

	#region Block設置後のチェック

	public void CheckBlock()
	{
		// Bit 1 marks block 3 or 20, bit 2 marks 4 or 21, and bit 4 marks 19. For example, a map
		// with blocks 4 and 19 gives 6, which disables the goal pair and alice and enables the
		// watch pair.
		int bit = 0;
		List<MapCell> cells = mapeditor.Cells;
		for(int i = 0; i < cells.Count; i++)
		{
			if(cells[i].BlockID == 3)
			{
				bit |= 0x0001;
				continue;
			}else if(cells[i].BlockID == 4)
			{
				bit |= 0x0002;
				continue;
			}else if(cells[i].BlockID == 19)
			{
				bit |= 0x0004;
				continue;
			}else if(cells[i].BlockID == 20)
			{
				bit |= 0x0001;
				continue;
			}else if(cells[i].BlockID == 21)
			{
				bit |= 0x0002;
				continue;
			}

		}

		if(bit.HasFlag(0x0001))
		{
			onceblock.pocketwatch.Disable();
			onceblock.cookiewatch.Disable();
		}else{
			onceblock.pocketwatch.Enable();
			onceblock.cookiewatch.Enable();
		}

		if(bit.HasFlag(0x0002))
		{
			onceblock.goal.Disable();
			onceblock.cookiegoal.Disable();
		}
		else
		{
			onceblock.goal.Enable();
			onceblock.cookiegoal.Enable();
		}
		
		if(bit.HasFlag(0x0004))
			onceblock.alice.Disable();
		else
			onceblock.alice.Enable();
	}

	#endregion
}
