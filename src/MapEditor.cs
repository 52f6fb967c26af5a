/*
 * Runs a tile map editor. It builds a 13 by 17 grid of MapCell prefabs, loads a saved layout into
 * them, and writes the cells and a time limit back through DataFile. The map key is datakey +
 * level + "-" + section, and it is rebuilt when the package, file, level or section changes.
 * MapLoad skips loading when the key has not changed. Each cell is saved as typeid-blockid-x-y-z
 * rotation, with cells joined by commas, and the limit in seconds is saved under the key plus
 * "Time". MapSheetCreate must run before loading, because DataSet reads one entry per cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MapEditor : MonoBehaviour {

	[Serializable]
	public class LimitTime{
		public UIPopupList minute,sec10,sec1;
	}//Time

	public UnityEngine.GameObject cell;

	public Transform parent;
	public Transform sheet_parent;
	public UISprite fill;
	public LimitTime limitpopup;
	public GameObject tab;
	public UILabel label;

	UIManager ui_manager;

	public List<MapCell> cells = new List<MapCell>();

	string mapname;
	string level = "1";
	string section = "1";
	
	int limit_minute,limit_sec10,limit_sec1;

	bool firstload;

	/// <summary>
	/// The key prefix: "Map" for preinstalled data, otherwise the entered package name.
	/// </summary>
	string datakey;
	string filename = "PreInstalle";

	public List<MapCell> Cells{
		get{return cells;}
	}//get
	
	void Awake(){
		ui_manager = Singleton<UIManager>.Instance;
		datakey = "Map";
		// With the defaults this is "Map1-1".
		mapname = datakey+level+"-"+section;
	}//Start

	void Start(){

	}//Start
	
	public void MapSheetCreate(float posy){
		int cellid = 0;
		
		// Makes 221 cells with ids 0 to 220, row by row; each sits at its 32-unit cell centre, so
		// row 0, column 1 is at (48,16).
		for(int row = 0;row < 13;row++){
			for(int column = 0;column < 17;column++){
				MapCell mapcell = PublicMethod.PrefabMake(cell).GetComponent<MapCell>();
				// Cache must come before CellID, because the CellID setter renames through the
				// cached GameObject.
				mapcell.Cache();
				mapcell.CellID = cellid++;
				mapcell.Parent = sheet_parent;
				mapcell.LocalPosition = new Vector3(column*32+16,row*32+16);
				mapcell.LocalScale = Vector3.one;
				cells.Add(mapcell);
			}//列
		}//段
		
	}//MakeCell

	#region MapInfoChange
	/// <summary>
	/// 複製するパッケージ名を変更
	/// </summary>
	/// <param name="package">Package.入力用UIInpt</param>
	public void PackageNameChange(UIInput package){
		// Only stores the name; PackageNameSubmit also reloads.
		datakey = package.value;
	}//PackageNameChange

	/// <summary>
	///複製するパッケージ名を変更と読み込み
	/// </summary>
	/// <param name="package">Package.入力用UIInput</param>
	public void PackageNameSubmit(UIInput package){
		datakey = package.value;
		MapLoad(datakey+level+"-"+section);
	}//PackageNameSubmit

	/// <summary>
	/// ファイルを変更
	/// </summary>
	/// <param name="option">Option.リストの種類</param>
	/// <param name="package">Package.入力用ゲームオブジェクト</param>
	/// <param name="input">Input.入力UIInput</param>
	public void FlieChange(string option,GameObject package,UIInput input){

		// Preinstalled data always uses the "Map" prefix and hides the package input.
		if(option == "プリイン"){
			filename = "PreInstalle";
			datakey = "Map";
			package.SetActive(false);
		}//if

		else{
			filename = "Download";
			datakey = input.value;
			package.SetActive(true);
		}

		MapLoad(datakey+level+"-"+section);

	}//FlieChange

	/// <summary>
	/// マップレベルを変更
	/// </summary>
	/// <param name="option">Option.リストの種類</param>
	public void MapLevelChange(string option){
		level = option;
		MapLoad(datakey+level+"-"+section);
		tab.SetActive(true);
	}//MapLevelChange

	/// <summary>
	/// マップセクションを変更
	/// </summary>
	/// <param name="option">Option.リストの種類</param>
	public void MapSectionChange(string option){
		section = option;
		MapLoad(datakey+level+"-"+section);
		tab.SetActive(true);
	}//MapSectionChange

	/// <summary>
	/// 制限時間を変更(分)
	/// </summary>
	/// <param name="option">Option.リストの種類</param>
	public void MinuteChange(string option){
		// Popup values are digits; minutes become seconds, so "2" gives 120.
		limit_minute = Convert.ToInt32(option) * 60;
		tab.SetActive(true);
	}//MinuteChoose

	/// <summary>
	/// 制限時間を変更(10秒台)
	/// </summary>
	/// <param name="option">Option.リストの種類</param>
	public void Sec10Change(string option){
		// So "3" gives 30 seconds.
		limit_sec10 = Convert.ToInt32(option) * 10;
		tab.SetActive(true);
	}//MinuteChoose

	/// <summary>
	/// 制限時間を変更(秒)
	/// </summary>
	/// <param name="option">Option.リストの種類</param>
	public void Sec1Change(string option){
		limit_sec1 = Convert.ToInt32(option);
		tab.SetActive(true);
	}//MinuteChoose

	public void TabDisable(){
		tab.SetActive(false);
	}//TabDisable
	#endregion

	/// <summary>
	/// デバイスに保存されたマップデータを読み込む
	/// </summary>
	public void MapDataLoad(){

		// Cells are filled only when the file loads, and DataSet reads the current mapname.
		if(DataFile.Load(Application.persistentDataPath))DataSet ();
	}
	
	/// <summary>
	///テキストからセルにデータを設定する
	/// </summary>
	private void DataSet(){
		
		// An empty first entry means no saved map, and the cells are left as they are.
		string[] data = DataFile.GetData(mapname).Split(',');
		
		if(string.IsNullOrEmpty(data[0])) return;
		
		// Needs at least as many entries as cells; each entry is typeid-blockid-rotx-roty-rotz.
		for(int i = 0;i < cells.Count;i++){
			
			string[] dataparts = data[i].Split('-');
			
			int typeid = System.Convert.ToInt32(dataparts[0]);
			int blockid = System.Convert.ToInt32(dataparts[1]);
			Vector3 datarote = new Vector3(System.Convert.ToSingle(dataparts[2]),System.Convert.ToSingle(dataparts[3]),System.Convert.ToSingle(dataparts[4]));
			
			// The rotation is reset first because Rotate adds to the current rotation.
			cells[i].CacheTransform.localRotation = Quaternion.identity;
			cells[i].CacheTransform.Rotate(datarote);
			cells[i].SetBlock(typeid,blockid);
			
		}//i
		
		// テキストからの数字を分秒に変換
		int time = System.Convert.ToInt32(DataFile.GetData(mapname+"Time"));
		// Splits the seconds into popup indices: 135 gives minute index 2, tens index 1 (15/10)
		// and units index 5.
		int sec10 = time/60;
		int sec1;
		if(time%60 == 0)sec1 = 0;
		else sec1 = (time%60)/10;
		int sec = time%60 == 0 ? 0 : (time%60)-(sec1*10);
		
		// ポップアップボタンセッティング
		limitpopup.minute.value = limitpopup.minute.items[sec10];
		// Each index picks an item, so each popup needs an item at every digit index it can get.
		limitpopup.sec10.value = limitpopup.sec10.items[sec1];
		limitpopup.sec1.value = limitpopup.sec1.items[sec];		
	}//DataSet
	
	/// <summary>
	/// マップを読み込み
	/// </summary>
	/// <param name="dataname">Dataname.PlayerPrefsのkyを入力</param>
	public void MapLoad(string dataname){

		// The selection is reset even when the key is unchanged and nothing reloads.
		ui_manager.InitSelect();

		if(dataname == mapname) return;

		mapname = dataname;

		string[] data = DataFile.GetData(mapname).Split(',');

		// With no saved data, every cell is cleared to block 0-0 with no rotation.
		if(string.IsNullOrEmpty(data[0])) MapDataDelete();

		else DataSet();

		ui_manager.CheckBlock ();

	}//読み込み

	/// <summary>
	/// マップデータを作成
	/// </summary>
	public void MapDataCreate(){
		// Saving runs as a coroutine so the half-dark overlay and the activity indicator can show.
		StartCoroutine("DataCreate");
	}

	System.Collections.IEnumerator DataCreate(){

		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		FadeManager.SetHalfTexture(true);

		// Waits one frame so the overlay is drawn before the work starts.
		yield return null;

		Handheld.StartActivityIndicator();

		//テキストにデータを保存
		DataAdd();
		
		//テキストファイルを作成
		DataFile.Create (Application.persistentDataPath+"/"+filename+".txt",datakey);
		Debug.Log ("File->"+Application.persistentDataPath+filename+".txt");

		// Keeps the indicator showing for one second after the file is written.
		yield return new WaitForSeconds(1);

		Handheld.StopActivityIndicator();

		FadeManager.SetHalfTexture(false);
	
		yield return null;

	}//DataCreate
	
	/// <summary>
	///テキストにセル情報を入力する
	/// </summary>
	private void DataAdd(){
		
		System.Text.StringBuilder local = new System.Text.StringBuilder();
		
		for(int i = 0;i < cells.Count;i++){

			local.Append(cells[i].TypeID);
			local.Append("-");
			local.Append(cells[i].BlockID);
			local.Append("-");
			// For block ids 0, 1, 3, 4, 7, 8, 9 and 19, every rotation axis is saved as 0, so
			// these blocks always reload unrotated.
			if(cells[i].BlockID == 0 || 
			   cells[i].BlockID == 19 || 
			   cells[i].BlockID == 1 || 
			   cells[i].BlockID == 3 ||
			   cells[i].BlockID == 4 ||
			   cells[i].BlockID == 7 ||
			   cells[i].BlockID == 8 ||
			   cells[i].BlockID == 9){

				local.Append(0);
			}
			else local.Append(Mathf.Abs(Mathf.Round(cells[i].CacheTransform.localEulerAngles.x))); //ブロック性質指定したらセーブしない
			local.Append("-");
			if(cells[i].BlockID == 0 || 
			   cells[i].BlockID == 19 || 
			   cells[i].BlockID == 1 || 
			   cells[i].BlockID == 3 ||
			   cells[i].BlockID == 4 ||
			   cells[i].BlockID == 7 ||
			   cells[i].BlockID == 8 ||
			   cells[i].BlockID == 9){
				local.Append(0);
			}
				
			else local.Append(Mathf.Abs(Mathf.Round (cells[i].CacheTransform.localEulerAngles.y)));
			local.Append("-");
			if(cells[i].BlockID == 0 || 
			   cells[i].BlockID == 19 || 
			   cells[i].BlockID == 1 || 
			   cells[i].BlockID == 3 ||
			   cells[i].BlockID == 4 ||
			   cells[i].BlockID == 7 ||
			   cells[i].BlockID == 8 ||
			   cells[i].BlockID == 9){
				local.Append(0);
			}
			else {
				// Rounding can give 360 for angles just under it, so 359.7 is saved as 360.
				float rotez  = Mathf.Round(cells[i].CacheTransform.localEulerAngles.z);
				if(rotez < 0) rotez = 360 + rotez;
				local.Append(rotez);
			}
			local.Append(",");
			
		}//i
		
		// The total limit in seconds: 2 minutes, 1 ten and 5 gives 120 + 10 + 5 = 135.
		int time = limit_minute + limit_sec10 + limit_sec1;
		
		// Saving rebuilds mapname, so the data is stored under the current package, level and
		// section.
		mapname = datakey+level+"-"+section;
		
		// Drops the comma written after the last cell.
		DataFile.SetData(mapname,local.ToString().Remove(local.ToString().Length-1,1));//最後の,を削除
		DataFile.SetData(mapname+"Time",time.ToString());
		
	}//DataAdd
	
	/// <summary>
	/// 表示しているマップ情報を削除
	/// </summary>
	public void MapDataDelete(){
		for(int i = 0;i < cells.Count;i++){
			cells[i].SetBlock(0,0);
			cells[i].CacheTransform.localRotation = Quaternion.identity;
		}//i
	}//Delete
	
	/// <summary>
	/// エディットからテストプレイ
	/// </summary>
	public void OnTestPlay(){

		// Passes the current map key to the game through Session before the fade.
		Session.SetString ("MapName",mapname);
		Singleton<FadeManager>.Instance.GraduallyDarkly("Game",0.25f);

	}//TestPlay

}
