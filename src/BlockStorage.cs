/*
 * A ScriptableObject asset that holds serialized groups of block prefabs, one array per block
 * type.
 */
using UnityEngine;

internal class BlockStorage : ScriptableObject {

	[System.Serializable]
	public class BlockType{
		[SerializeField]
		private GameObject[] block;

		public GameObject[] Block{get{return block;}}
	}//Block

	public BlockType[] ブロックの種類;

}//class
