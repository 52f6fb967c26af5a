using UnityEngine;

/// <summary>
/// Map sheet object with no behaviour.
/// </summary>
public class MapSheet : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
