/*
 * Builds the stage select screen as a row of pages, one per stage package, centred by a
 * UICenterOnChild. Start makes the built-in pages named Map1 to Map3. NewStageCreate adds a page
 * for each downloaded package listed in PlayerPrefs, and each cleared stage gets a flag on its
 * button. nowstage is the shared page index, and the next and previous buttons, dragging and Start
 * all go through SetPage, which clamps it. GameStart saves the chosen page and stage to Session
 * and loads the game scene, where those keys name the map.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections.Generic;
using System.Text;
using System;

public class StageSelect : MonoBehaviour
{
	public ActAd actad;
	public GameObject othergame;
	public WebDownLoader downloader;
	public AdManager admanager;
	public UILabel stagename;
	public GameObject[] plistage;
	public UICenterOnChild center;
	public UIGrid grid;
	public GameObject scrollobj;
	public GameObject moregame;
	public GameObject clearflag;

	public Color[] backcolor;

	private List<Stageinfo> stagelist = new List<Stageinfo>();
	public UIButton[] movebutton;

	private int nowstage;
	private int stagecount = 3;
	private string stage_name;
	private string prevstage_name;
	private bool started;
	private bool tap;

	private void Awake()
	{
		// Resets global gravity to the standard downward 9.81 each time this scene loads.
		Physics.gravity = Vector3.down * 9.81f;
	}

	private void Start()
	{
		if (PlayerPrefs.GetString("adEnable", "adoff") == "adon")
		{
			othergame.SetActive(true);
		}

		center.onCenter = Drag;
		center.onFinished = DragFinished;

		AudioController.PlayMusic("セレクト");

		// The names come from this three-entry array, so plistage may hold at most three pages.
		string[] stagename = { "STAGE1", "STAGE2", "STAGE3" };

		for (int i = 0; i < plistage.Length; i++)
		{
			stagelist.Add(new Stageinfo(plistage[i], (i + 1), stagename[i]));
			// Page objects are renamed Map1, Map2 and so on, so their names build map keys such as
			// "Map2-3".
			stagelist[i].CacheGameObject.name = "Map" + (i + 1);
		}

		//新ステージを作成
		NewStageCreate();

		//前回のステージを表示
		nowstage = Session.GetInt("StageNumber", 0);
		// Reopens the page last played, as saved by GameStart. SetPage clamps it if there are now
		// fewer pages.
		SetPage(nowstage);
		string[] clearstagetmp = PlayerPrefs.GetString("ClearStage").Split(',');

		//ステージにクリアフラグ表示
		for (int i = 0; i < stagelist.Count; i++)
		{
			for (int j = 0; j < stagelist[i].button.Length; j++)
			{
				for (int k = 0; k < clearstagetmp.Length; k++)
				{
					// A cleared entry "Map2-3" matches button index 2 on page Map2, and a clear
					// flag prefab is parented onto that button.
					if (clearstagetmp[k] == stagelist[i].CacheGameObject.name + "-" + (j + 1))
					{
						Transform button_trans = stagelist[i].button[j].transform;
						Transform clear_trans = PublicMethod.PrefabMake(clearflag).transform;
						clear_trans.parent = button_trans;
						clear_trans.localPosition = Vector3.zero;
						clear_trans.localScale = Vector3.one;
					}
				}
			}
		}
		Invoke("adshow", 0.5f);
	}

	private void Update()
	{
		// Centres the page again on the first frame, after every Start has run.
		if (!started)
		{
			started = true;
			SetPage(nowstage);
		}
	}

	public void OnActDisplay(UIButton button)
	{
		button.isEnabled = false;
		actad.Display();
	}

	public void OnActClose(UIButton button)
	{
		button.isEnabled = true;
		actad.Close();
	}

	private void adshow()
	{
		admanager.AdShowBanner();
	}

	//新ステージを作成
	public void NewStageCreate()
	{
		// PackageID holds comma-separated package ids. For each id n, the page title is in
		// "Package_n" and the object name is in "PackageName_n".
		string[] packagenumbers = PlayerPrefs.GetString("PackageID", string.Empty).Split(',');
		int localstagecount = plistage.Length;

		for (int i = 0; i < packagenumbers.Length; i++)
		{
			if (!string.IsNullOrEmpty(packagenumbers[i]))
			{
				int p_id = 0;
				// An id that can't be parsed leaves p_id at 0, and the keys for 0 are read
				// instead.
				if (int.TryParse(packagenumbers[i], out p_id))
				{
					Debug.Log("StageSelect----->PackageID = " + p_id);
				}

				string package = PlayerPrefs.GetString("Package_" + p_id);
				string border_package_name = PlayerPrefs.GetString("PackageName_" + p_id);
				Debug.Log("StageSelect----->Package = " + package + " : PackageName = " + border_package_name);

				int grp_cnt = stagelist.Count;
				bool newpackage = true;
				// A package counts as new only if no page already has its object name, so calling
				// this twice adds no duplicate pages.
				for (int k = 0; k < grp_cnt; k++)
				{
					if (stagelist[k].CacheGameObject.name != border_package_name)
					{
						newpackage = true;
					}
					else
					{
						newpackage = false;
						break;
					}
				}

				// A new page is built from the scrollobj prefab, and its buttons get the click
				// handlers of the first page's buttons.
				if (!string.IsNullOrEmpty(package) && !string.IsNullOrEmpty(border_package_name) && newpackage)
				{
					Transform prefab_trans = PublicMethod.PrefabMake(scrollobj).transform;
					prefab_trans.parent = grid.transform;
					prefab_trans.localScale = Vector3.one;
					prefab_trans.localRotation = Quaternion.identity;
					prefab_trans.name = border_package_name;
					stagelist.Add(new Stageinfo(prefab_trans.gameObject, p_id, package, stagelist[0].button));

					// Pages are sorted by package id. Built-in pages have ids 1 to 3, so ids "5,4"
					// give the order Map1, Map2, Map3, 4, 5.
					stagelist.Sort((Stageinfo a, Stageinfo b) =>
					{
						return a.packageid - b.packageid;
					});

					Debug.Log("StageSelect----->NewPackageName = "+ prefab_trans.gameObject.name+" : NewPackage = " + package);

					// The page shown afterwards is the newly added package.
					for (int j = 0; j < stagelist.Count; j++)
					{
						if (p_id == stagelist[j].packageid)
						{
							nowstage = j;
							break;
						}
					}
				}
			}
		}

		for (int i = 0; i < stagelist.Count; i++)
		{
			// Pages alternate between the first two backcolor entries by index, so backcolor needs
			// at least two entries.
			MyException.SetColor(stagelist[i].screen, backcolor[i % 2 == 0 ? 0 : 1]);
		}

		grid.Reposition();
		SetPage(nowstage);
	}

	public void OnClickNext()
	{
		if (tap)
		{
			return;
		}

		AudioController.Play("決定音");
		// SetPage clamps the index, so pressing next on the last page stays on that page.
		SetPage(++nowstage);
	}

	public void OnClickPrev()
	{
		if (tap)
		{
			return;
		}

		AudioController.Play("決定音");
		SetPage(--nowstage);
	}

	public void Drag(GameObject obj)
	{
		if (tap)
		{
			return;
		}

		// onCenter only records which page is centred. The page is switched in DragFinished once
		// centring ends.
		stage_name = obj.name;

	}

	private void DragFinished()
	{
		if (tap)
		{
			return;
		}

		// Skips the work when centring finishes on the same page as last time.
		if (prevstage_name == stage_name)
		{
			return;
		}

		for (int i = 0; i < stagelist.Count; i++)
		{
			if (stage_name == stagelist[i].CacheGameObject.name)
			{
				prevstage_name = stage_name;
				SetPage(i);
				break;
			}
		}
	}

	/// <summary>
	/// Clamps no to the page range and stores it in nowstage. It turns off next on the last page
	/// and previous on the first, then centres that page and shows its name. With 5 pages, 7
	/// becomes 4 and -1 becomes 0.
	/// </summary>
	private void SetPage(int no)
	{
		if (stagelist.Count == 0)
		{
			return;
		}

		movebutton[0].isEnabled = true;
		movebutton[1].isEnabled = true;

		nowstage = no;
		if (nowstage >= (stagelist.Count - 1))
		{
			movebutton[1].isEnabled = false;
			nowstage = stagelist.Count - 1;
		}
		else if (nowstage <= 0)
		{
			movebutton[0].isEnabled = false;
			nowstage = 0;
		}
		center.CenterOn(stagelist[nowstage].CacheTransform);
		stagename.text = stagelist[nowstage].packagename;
	}

	public void GameStart(string stagenumber)
	{
		if (tap)
		{
			return;
		}

		// tap blocks navigation and a second start while the scene fades out.
		tap = !tap;
		AudioController.Play("決定音");
		Session.SetInt("StageNumber", nowstage);
		Debug.Log(Session.GetInt("StageNumber"));
		// Page "STAGE2" with stage "3" gives Package "STAGE2-3" for the status bar and MapName
		// "Map2-3". The game and result scenes use MapName as the map key.
		Session.SetString("Package", stagelist[nowstage].packagename + "-" + stagenumber);
		Session.SetString("MapName", stagelist[nowstage].CacheGameObject.name + "-" + stagenumber);
		Debug.Log(Session.GetString("MapName", "Map1-1"));
		FadeManager.LoadLevel("Game");
	}

	public void OnButton()
	{
		AudioController.Play("決定音");
	}

	public void OnDownLoadPage()
	{
		moregame.SetActive(!moregame.activeSelf);
	}

	public void OnMoreGame()
	{
		OnDownLoadPage();
		StringBuilder sb = new StringBuilder();
		// Builds "?hash=...&os=...&packageid=..." from saved values for the downloader page.
		sb.Append("?");
		sb.Append("hash=");
		sb.Append(PlayerPrefs.GetString("hash"));
		sb.Append("&");
		sb.Append("os=");
		sb.Append(Constans.OS);
		sb.Append("&");
		sb.Append("packageid=");
		sb.Append(PlayerPrefs.GetString("PackageID", string.Empty));

		downloader.Show(sb.ToString());
	}

	[Serializable]
	public class Stageinfo
	{
		public Stageinfo(GameObject obj,int id,string name)
		{
			Init(obj, id, name);
		}

		/// <summary>
		/// Copies the first onClick delegate of each template button to the matching button on this
		/// page. The template needs at least as many buttons as this page, and each needs a
		/// handler.
		/// </summary>
		public Stageinfo(GameObject obj, int id, string name, UIButton[] button_action)
		{
			Init(obj, id, name);
			for (int i = 0; i < button.Length; i++)
			{
				button[i].onClick.Add(button_action[i].onClick[0]);
			}
		}

		public string packagename { get; set; }
		public int packageid { get; set; }
		public GameObject CacheGameObject { get; private set; }
		public Transform CacheTransform { get; private set; }
		public tk2dSprite screen { get; private set; }
		public Vector3 Position
		{
			get
			{
				return CacheTransform.position;
			}
			set
			{
				CacheTransform.position = value;
			}
		}
		public Vector3 LocalPosition
		{
			get
			{
				return CacheTransform.localPosition;
			}
			set
			{
				CacheTransform.localPosition = value;
			}
		}
		public UIButton[] button { get; set; }

		/// <summary>
		/// Caches the page object, its transform, every child UIButton and the first child
		/// tk2dSprite, which serves as the page background.
		/// </summary>
		private void Init(GameObject obj, int id, string name)
		{
			this.CacheGameObject = obj;
			this.CacheTransform = CacheGameObject.transform;
			this.button = CacheTransform.GetComponentsInChildren<UIButton>();
			this.screen = CacheTransform.GetComponentInChildren<tk2dSprite>();
			this.packagename = name;
			this.packageid = id;
		}
	}
}
