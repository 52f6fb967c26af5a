// Replaces NGUI's Localization (stand-in): no language files ship, so no languages are known; the choice is kept in PlayerPrefs.
using UnityEngine;

public static class Localization
{
	// Null until languages are loaded, as in NGUI when no localization data exists.
	public static string[] knownLanguages;

	public static string language
	{
		get { return PlayerPrefs.GetString("Language", "English"); }
		set { PlayerPrefs.SetString("Language", value); }
	}
}
