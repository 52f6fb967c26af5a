using UnityEngine;
using System.Collections;

public class ActiveCloseButton : MonoBehaviour {

	float close_delay_time;
	public AdManager admanager;

	void Awake () {

	}

	void OnEnable () {
	}
		
	// Use this for initialization
	void Start () {
		close_delay_time = PlayerPrefs.GetFloat("close_delay_time", 2f);
		StartCoroutine("ActiveClose");
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so a Time.timeScale of 0 stalls this. The delay comes from
	/// close_delay_time, default 2 s, read in Start.
	/// </summary>
	IEnumerator ActiveClose () {

		yield return new WaitForSeconds(close_delay_time);
		// The banner swap runs only in the Result scene. The button always hides itself.
		if (Application.loadedLevelName == "Result") {
				admanager.ResultAdShowBanner();
				admanager.AdHideBigBanner();
		}
		gameObject.SetActive(false);

	}

	void AdShow () {

	}
}
