using UnityEngine;

/// <summary>
/// ワープ
/// </summary>
public class Warp : BaseCell {

	MapManager map_manager;
	Vector3 warppos;
	Warp pair;
	// Set while the player that this warp received is still on it.
	bool arrived;

	public override void Init(){
		base.Init ();
		map_manager = Singleton<MapManager>.Instance;


	}

	public override void Rote(Vector3 rote){
		CacheTransform.Rotate (rote);
	}

	public override void UpdateCell () {
		//ポーズ中のみ止める
		if(Pause ()) return;

	}//UpdateCell

	public override void EndInit (){

		// The destination is the other Warp cell of the map.
		for(int i = 0; i < map_manager.Cells.Count; i++){
			if(map_manager.Cells[i] is Warp && map_manager.Cells[i] != this){
				pair = (Warp)map_manager.Cells[i];
				warppos = pair.Position;
			}//if
		}//for

	}//Start

	void OnTriggerEnter(Collider other){

		if(other.tag == "Player" && !arrived){
			pair.arrived = true;
			// Only x and y change, so the player keeps its depth.
			other.transform.position = new Vector3(warppos.x,warppos.y,other.transform.position.z);
		}//if

	}

	void OnTriggerExit(Collider other){

		if(other.tag == "Player"){
			arrived = false;
		}//if

	}

}
