using UnityEngine;

/// <summary>
/// The StageSelect scene: three pages of stage buttons in a centred row, the page prefab for
/// downloaded packs, the clear mark, the arrows and stage name, the full-screen ad view, and the
/// pack download page.
/// </summary>
public static class StageSelectScene
{
	const int pagecount = 3;
	const int stagecount = 3;

	public static void Load()
	{
		Camera camera = Common.Add("StageSelect");
		AdManager admanager = GameObject.Find("Ad").GetComponent<AdManager>();

		StageSelect stageselect = Build.Make("StageSelect").AddComponent<StageSelect>();
		stageselect.admanager = admanager;
		stageselect.backcolor = new Color[] { new Color(1f, 0.85f, 0.9f, 1f), new Color(0.85f, 0.9f, 1f, 1f) };

		// The pages sit on the picture above the button panel; ObjectPositionChange keeps the two
		// clear of the banner.
		GameObject ui = Build.Make("UI");
		GameObject layout = Build.Make("Layout", ui, 0, -100);
		tk2dSprite bg = Build.Sprite("StageBG", layout, 0, 300, 640, 600);
		GameObject scroll = Build.Make("Scroll", layout, 0, 300);
		scroll.AddComponent<UIPanel>().height = 600;
		scroll.AddComponent<UIScrollView>();
		GameObject grid = Build.Make("Grid", scroll);
		stageselect.grid = grid.AddComponent<UIGrid>();
		stageselect.grid.cellWidth = Engine.ScreenWidth;
		stageselect.center = grid.AddComponent<UICenterOnChild>();

		stageselect.plistage = new GameObject[pagecount];
		for (int i = 0; i < pagecount; i++)
		{
			stageselect.plistage[i] = Page("Page" + (i + 1), grid);
			UIButton[] buttons = stageselect.plistage[i].GetComponentsInChildren<UIButton>();
			for (int j = 0; j < buttons.Length; j++)
			{
				string number = (j + 1).ToString();
				buttons[j].onClick.Add(new EventDelegate(() => stageselect.GameStart(number)));
			}
		}
		// A downloaded pack's page: its buttons take the first page's clicks.
		stageselect.scrollobj = Build.Prefab(Page("Page", null));
		GameObject clearflag = Build.Sprite("ClearFlag", null, 0, 0, 64, 64).gameObject;
		stageselect.clearflag = Build.Prefab(clearflag);

		GameObject panel = Common.Layout(camera, layout, bg, ui);
		UIButton prev = Build.Button("Prev", panel, stageselect.OnClickPrev);
		prev.transform.localPosition = new Vector3(-200, 140, 0);
		UIButton next = Build.Button("Next", panel, stageselect.OnClickNext);
		next.transform.localPosition = new Vector3(200, 140, 0);
		stageselect.movebutton = new UIButton[] { prev, next };
		stageselect.stagename = Build.Make("StageName", panel, 0, 140).AddComponent<UILabel>();
		UIButton actadbutton = Build.Button("ActAdButton", panel, null);
		actadbutton.transform.localPosition = new Vector3(0, 60, 0);
		actadbutton.onClick.Add(new EventDelegate(() => stageselect.OnActDisplay(actadbutton)));

		// The pack download button and the offer wall button in the lower corners, lifted above
		// the banner.
		GameObject bottom = Build.Make("Bottom", null, 0, -Engine.ScreenHeight * 0.5f);
		tk2dSprite moregame = Build.Sprite("MoreGame", bottom, 0, 0, 160, 80);
		Build.Box(moregame.gameObject, 160, 80);
		UIButton moregamebutton = moregame.gameObject.AddComponent<UIButton>();
		moregamebutton.onClick.Add(new EventDelegate(stageselect.OnMoreGame));
		GameObject moreapp = Engine.FindAny("MoreApp");
		moreapp.transform.parent = bottom.transform;
		stageselect.othergame = moreapp;
		BottomButton corner = bottom.AddComponent<BottomButton>();
		corner.camera = camera;
		corner.left_btn = moregame;
		corner.right_btn = moreapp.GetComponent<tk2dSprite>();
		BannerUp bannerup = bottom.AddComponent<BannerUp>();
		bannerup.view_camera = camera;
		bannerup.obj = bottom.transform;
		bannerup.margin = new Vector3(0, 40, 0);

		stageselect.actad = Common.ActAd(admanager, () => stageselect.OnActClose(actadbutton));
		DownLoader(camera, stageselect, new UIButton[] { moregamebutton, actadbutton });
	}

	// A page: its background first (the page's colour), then the stage buttons in a row.
	static GameObject Page(string name, GameObject grid)
	{
		GameObject page = Build.Make(name, grid);
		Build.Sprite("Screen", page, 0, 0, 560, 500);
		for (int i = 0; i < stagecount; i++)
		{
			UIButton button = Build.Button("Stage" + (i + 1), page, null);
			button.transform.localPosition = new Vector3(-160 + 160 * i, 0, 0);
			Build.Box(button.gameObject, 120, 120);
		}
		// A finger on the page, off its buttons, drags the row.
		Build.Box(page, 560, 500);
		page.AddComponent<UIDragScrollView>();
		return page;
	}

	// The pack download page (a web view under a top bar) and the notice shown after a download.
	static void DownLoader(Camera camera, StageSelect stageselect, UIButton[] buttons)
	{
		GameObject obj = Build.Make("WebDownLoader");
		WebDownLoader downloader = obj.AddComponent<WebDownLoader>();
		downloader.stageselect = stageselect;
		downloader.caemra = camera;
		downloader.url = Common.ServerUrl + "pack.php";
		Build.Set(downloader, "button", buttons);
		stageselect.downloader = downloader;

		downloader.downloadok = Build.Sprite("DownLoadOK", null, 0, 0, 400, 200).gameObject;
		downloader.dot = Build.Text("Dot", downloader.downloadok);
		downloader.dot.transform.localPosition = new Vector3(0, -50, 0);
		downloader.downloadok.SetActive(false);

		// DownLoadButton lays the page out in Start and then closes it until More games opens it.
		GameObject page = Build.Make("DownLoadPage");
		stageselect.moregame = page;
		tk2dSprite topbar = Build.Sprite("TopBar", page, 0, 0, 640, 100);
		UIButton back = Build.Button("Back", topbar.gameObject, stageselect.OnDownLoadPage);
		back.transform.localPosition = new Vector3(-260, 0, 0);
		back.onClick.Add(new EventDelegate(downloader.Hide));
		back.onClick.Add(new EventDelegate(stageselect.OnButton));

		DownLoadButton layout = obj.AddComponent<DownLoadButton>();
		layout.topbar_sprite = topbar;
		layout.camera = camera;
		layout.web_dl = downloader;
	}
}
