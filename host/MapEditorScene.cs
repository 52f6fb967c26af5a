using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The MapEditor scene: the cell sheet under the map camera, the block palette, the toolbar, the
/// time, file, level and section popups and the package input.
/// </summary>
public static class MapEditorScene
{
	// Block ids of the palette, as the map data and the game's block prefabs use them.
	static readonly int[] blocks = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 15, 16, 17, 18, 19, 20, 21 };

	public static void Load()
	{
		Common.Add("MapEditor");

		// The map side, in the UI's scale (960 units to the screen's height): the map camera sees
		// 2 units at orthographicSize 1, which MapCamera's zoom changes.
		GameObject map = Build.Make("MapRoot");
		GameObject view = Build.Make("MapCamera");
		view.transform.position = new Vector3(0, 0, -10);
		Camera camera = view.AddComponent<Camera>();
		camera.orthographicSize = 1;
		UICamera mapcamera = view.AddComponent<UICamera>();

		GameObject scroll = Build.Make("ScrollView", map);
		scroll.AddComponent<UIPanel>();
		UIScrollView scrollview = scroll.AddComponent<UIScrollView>();
		// 17 x 13 cells of 32 units, centred across and above the drag area.
		GameObject sheet = Build.Make("Sheet", scroll, -272, -100);
		sheet.AddComponent<MapSheet>();

		GameObject area = Build.Make("Area", map, 0, -240);
		UIWidget widget = area.AddComponent<UIWidget>();
		BoxCollider2D areacollider = area.AddComponent<BoxCollider2D>();
		areacollider.size = new Vector2(640, 240);

		// The cell: its sprite shows "ブロック<type>-<id>", its collider is what a touch selects.
		tk2dSprite cellsprite = Build.Sprite("Cell", null, 0, 0, 32, 32);
		cellsprite.spriteName = "ブロック0-0";
		cellsprite.tag = "Cell";
		cellsprite.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(32, 32);
		cellsprite.gameObject.AddComponent<MapCell>().block = cellsprite;
		Build.Prefab(cellsprite.gameObject);
		GameObject marker = Build.Prefab(Build.Sprite("SelectMarker", null, 0, 0, 32, 32).gameObject);

		MapEditor editor = Build.Make("MapEditor", map).AddComponent<MapEditor>();
		editor.cell = cellsprite.gameObject;
		editor.sheet_parent = sheet.transform;

		GameObject managerobj = Build.Make("UIManager", null, 0, 0, "UIManager");
		UIManager manager = managerobj.AddComponent<UIManager>();
		manager.mapeditor = editor;
		manager.tapselect_prefab = marker;
		Build.Set(manager, "mapcamera", camera);
		// Scaled once its children are in place, so their local values stay as given.
		map.transform.localScale = Vector3.one * (2f / 960);

		// The UI side: palette, toolbar, popups.
		GameObject ui = Build.Make("UI");
		manager.mode = Build.Make("Mode", ui, -240, 440).AddComponent<UILabel>();
		manager.mode.text = "選択";

		GameObject palette = Build.Make("Palette", ui, -288, -200);
		Dictionary<int, tk2dSprite> sprites = new Dictionary<int, tk2dSprite>();
		for (int i = 0; i < blocks.Length; i++)
		{
			tk2dSprite sprite = Build.Sprite("ブロック0-" + blocks[i], palette, (i % 10) * 64, -(i / 10) * 64, 64, 64);
			Build.Box(sprite.gameObject, 64, 64);
			GameObject block = sprite.gameObject;
			block.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => manager.ClickBlock(block)));
			sprites[blocks[i]] = sprite;
		}
		manager.onceblock = new UIManager.OnceBlock();
		manager.onceblock.alice = sprites[19];
		manager.onceblock.pocketwatch = sprites[3];
		manager.onceblock.goal = sprites[4];
		manager.onceblock.cookiewatch = sprites[20];
		manager.onceblock.cookiegoal = sprites[21];

		GameObject toolbar = Build.Make("Toolbar", ui, -288, -360);
		string[] tools = { "Select", "Set", "Rotation", "Delete", "Entry", "Zoom" };
		UIButton[] buttons = new UIButton[tools.Length];
		for (int i = 0; i < tools.Length; i++)
		{
			UIButton button = Build.Button(tools[i], toolbar, null);
			button.transform.localPosition = new Vector3(i * 96, 0, 0);
			GameObject click = button.gameObject;
			button.onClick.Add(new EventDelegate(() => manager.OnClick(click)));
			buttons[i] = button;
		}
		Build.Button("XReversal", toolbar, manager.OnXReversal).transform.localPosition = new Vector3(0, -80, 0);
		Build.Button("YReversal", toolbar, manager.OnYReversal).transform.localPosition = new Vector3(96, -80, 0);

		MapCamera zoom = view.AddComponent<MapCamera>();
		zoom.mapcamera = mapcamera;
		zoom.scrollview = scrollview;
		zoom.area = widget;
		zoom.areacollider = areacollider;
		zoom.setbutton = buttons[1];
		buttons[5].onClick.Add(new EventDelegate(zoom.OnZoom));

		// Shown when a setting changes, hidden again by saving.
		editor.tab = Build.Sprite("Tab", ui, 0, 400, 200, 64).gameObject;
		editor.tab.SetActive(false);
		buttons[4].onClick.Add(new EventDelegate(editor.TabDisable));

		Build.Button("TestPlay", toolbar, editor.OnTestPlay).transform.localPosition = new Vector3(480, -80, 0);
		EditorToPlay play = Build.Make("Play", toolbar, 384, -80).AddComponent<EditorToPlay>();
		Build.Box(play.gameObject);
		play.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(play.OnTap));

		// The time limit: minutes, tens of seconds, seconds.
		GameObject time = Build.Make("Time", ui, 0, 440);
		string[] digits = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
		editor.limitpopup = new MapEditor.LimitTime();
		editor.limitpopup.minute = Popup("Minute", time, 0, digits, "0", () => editor.MinuteChange(UIPopupList.current.value));
		editor.limitpopup.sec10 = Popup("Sec10", time, 64, digits, "0", () => editor.Sec10Change(UIPopupList.current.value));
		editor.limitpopup.sec1 = Popup("Sec1", time, 128, digits, "0", () => editor.Sec1Change(UIPopupList.current.value));

		// The package name, shown only for the download file.
		GameObject package = Build.Make("Package", ui, 0, 360);
		UIInput input = package.AddComponent<UIInput>();
		input.onChange.Add(new EventDelegate(() => editor.PackageNameChange(input)));
		input.onSubmit.Add(new EventDelegate(() => editor.PackageNameSubmit(input)));
		package.SetActive(false);

		GameObject data = Build.Make("Data", ui, -288, 360);
		Popup("File", data, 0, new[] { "プリイン", "ダウンロード" }, "プリイン", () => editor.FlieChange(UIPopupList.current.value, package, input));
		Popup("Level", data, 96, new[] { "1", "2", "3" }, "1", () => editor.MapLevelChange(UIPopupList.current.value));
		Popup("Section", data, 160, new[] { "1", "2", "3" }, "1", () => editor.MapSectionChange(UIPopupList.current.value));

		GameObject language = Build.Make("Language", ui, 240, 440);
		language.AddComponent<UIPopupList>();
		language.AddComponent<LanguageSelection>();

		UISprite fill = Build.Make("Fill", ui).AddComponent<UISprite>();
		fill.gameObject.AddComponent<SetActiveSprite>().target = fill;
		editor.fill = fill;
	}

	static UIPopupList Popup(string name, GameObject parent, float x, string[] items, string value, EventDelegate.Callback change)
	{
		GameObject obj = Build.Make(name, parent, x, 0);
		Build.Box(obj, 64, 64);
		UIPopupList popup = obj.AddComponent<UIPopupList>();
		popup.items = new List<string>(items);
		popup.value = value;
		popup.onChange.Add(new EventDelegate(change));
		return popup;
	}
}
