using UnityEngine;

/// <summary>
/// Attaching this script to a popup list will allow you to change localization language at runtime.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Set the initial language, should it be necessary
			mList.value = Localization.language;
		}

		// Subscribed after the initial value is set, so that assignment does not trigger OnChange.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// UIPopupList.current is the list that raised the change.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
