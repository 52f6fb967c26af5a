/*
 * Holds a list of map columns and can store an empty string in DataFile under a given key.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 一段目に配列を格納
/// </summary>
public class MapRow : MonoBehaviour {

	private List<MapColumn> mapsheet = new List<MapColumn>();//Mapの配列
	public List<MapColumn> Sheet {get{return mapsheet;}}
	
	void Awake(){

	}//Start

	public void DataCreate(string command){
		DataFile.SetData(command,string.Empty);
	}
	
}
