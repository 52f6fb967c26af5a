/*
 * Pauses the game from a button or when the app is sent to the background, using the static Pause
 * flag shared by every instance. OnPause stops audio, disables the listed buttons, sets
 * Time.timeScale to 0, shows the pause object and ad icons; OffPause reverses these.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
	#region Serializable variables
	[SerializeField]
	GameObject pause;
	[SerializeField]
	AdManager admanager;
	[SerializeField]
	UIButton[] button;
	#endregion

	#region private variables
	bool background;
	#endregion

	#region static variables
	static bool _pause;
	#endregion

	#region Properties
	public static bool Pause{
		get{return _pause;}
		set{_pause = value;}
	}
	#endregion

	void OnApplicationPause (bool arg_pause)
	{
		// Going to the background pauses once, and only if the game is not already paused. Coming
		// back clears the flag but leaves the game paused.
		if( arg_pause){
			if(!background && !Pause)
			{
				background = true;
				OnPause();
			}
		}else{
			if(background){
				background = false;
			}
		}
	}

	public void OnPause()
	{
		Pause = true;
		
		AudioController.PauseAll(0.0f);

		for(int i = 0; i < button.Length; i++)
			button[i].isEnabled = false;
		
		AudioController.Play("ポーズ音");
		Time.timeScale = 0.0f;
		pause.SetActive(Pause);
		
		if(admanager != null){
			admanager.AdShowIcon();
		}
	}

	public void OffPause()
	{
		if(admanager !=null){
			admanager.AdHideIcon();
		}

		Pause = false;
		
		pause.SetActive(Pause);
		
		Time.timeScale = 1.0f;
		
		for(int i = 0; i < button.Length; i++)
			button[i].isEnabled = true;
		
		AudioController.Play("決定音");
		AudioController.UnpauseAll(0.0f);
	}
}
