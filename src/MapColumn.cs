/*
 * Holds a list of map cells; CellList returns the list itself, so callers can change it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 配列をリストで保管
/// </summary>
public class MapColumn : MonoBehaviour {
	
	private List<MapCell> mapcell = new List<MapCell>();
	public List<MapCell> CellList {get{return mapcell;}}
	
	void Awake(){
		
	}
}
