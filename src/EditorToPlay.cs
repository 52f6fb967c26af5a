/*
 * On tap, starts the FadeManager's darkening transition to "Game" over 0.25.
 */
using UnityEngine;

public class EditorToPlay : MonoBehaviour {

	public void OnTap(){
		Singleton<FadeManager>.Instance.GraduallyDarkly("Game",0.25f);
	}//OnTap

}//EditorToPlay
