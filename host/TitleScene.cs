using System.IO;
using UnityEngine;

/// <summary>
/// The Title scene: the settings loader, the logo, the opening panels with their skip button,
/// the full-screen ad view and the built-in stage data.
/// </summary>
public static class TitleScene
{
	public static void Load()
	{
		// Settings first, so the scripts that read them in Awake see this launch's values.
		LoadXml loadxml = Build.Make("LoadXml").AddComponent<LoadXml>();
		loadxml.XMLFilePath = Common.ServerUrl + "settings.xml";
		loadxml.updateRag = -15;

		Camera camera = Common.Add("Title");
		AdManager admanager = GameObject.Find("Ad").GetComponent<AdManager>();

		Title title = Build.Make("Title").AddComponent<Title>();
		Build.Set(title, "開発モード", Title.DebugMode.公開モード);
		title.admanager = admanager;
		title.text = new TextAsset(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(TitleScene).Assembly.Location), "StageData.txt")));

		// The logo sits on the picture above the button panel; ObjectPositionChange keeps the two
		// clear of the banner.
		GameObject layout = Build.Make("Layout", null, 0, -160);
		tk2dSprite bg = Build.Sprite("BG", layout, 0, 300, 640, 600);
		title.logo = Build.Sprite("Logo", layout, 0, 400, 400, 200).gameObject;
		Build.Tap(title.logo, title.gameObject);
		title.logo.collider.enabled = false;
		title.tap_start = Build.Sprite("TapStart", layout, 0, 150, 300, 50);

		Common.Layout(camera, layout, bg, null);

		// The opening scrolls up over the screen until its last panel passes the logo.
		GameObject opening = Build.Make("Opening");
		title.opening = opening.transform;
		title.opening_bg = Build.Sprite("OpeningBG", opening, 0, 0, 640, 960);
		title.opnings = new tk2dSprite[3];
		for (int i = 0; i < title.opnings.Length; i++)
		{
			title.opnings[i] = Build.Sprite("Opening" + (i + 1), opening, 0, -300 * i, 560, 280);
		}
		title.last_opening = title.opnings[title.opnings.Length - 1].transform;
		title.skip = Build.Button("Skip", opening, title.OpSkip);
		title.skip.transform.localPosition = new Vector3(250, 430, 0);
		title.skip.isEnabled = false;
		opening.SetActive(false);

		title.actad = Common.ActAd(admanager, () => title.actad.Close(), title.ActAdClose, title.OnTitleCollider);
		Build.Set(title, "button", new UIButton[0]);

		Build.Make("InatalCheck").AddComponent<InatalCheck>();
	}
}
