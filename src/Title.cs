/*
 * Runs the title screen. On first launch, Awake gives the install an id under "hash", and it shows
 * the scrolling opening until the "Opening" flag is saved. When ads are enabled, Start first waits
 * for a one-time registration post and a one-time browser page. It then stores stage data and
 * either plays the opening or shows the title with a flashing prompt. op_flag moves from Start to
 * End: Update scrolls the opening while Start is set, and SubAlpha fades it out, saves the flag
 * and begins the flashing. A tap on the title waits for the click sound and then loads stage
 * select.
 */
using UnityEngine;
using AssemblyCSharp;
using System.Collections;
using System;
using System.Text;

public class Title : MonoBehaviour
{
	public enum DebugMode
	{
		デバッグモード,
		公開モード,
	}

	[SerializeField]
	private DebugMode 開発モード;
	[Flags]
	public enum OpeningFlag
	{
		Start = 1 << 0,
		End = 1 << 1,
	}

	private OpeningFlag op_flag;

	public TextAsset text;
	public ActAd actad;
	public AdManager admanager;
	public GameObject logo;
	public Transform opening;
	public tk2dSprite opening_bg;
	public tk2dSprite tap_start;
	public tk2dSprite[] opnings;
	public Transform last_opening;
	public UIButton skip;
	[SerializeField]
	private UIButton[] button;

	private bool tap;
	private string op;
	private AudioObject opening_sound;
	private Transform logo_transform;

	private void Awake()
	{
		if (!PlayerPrefs.HasKey("hash"))
		{
			string hash_code = string.Empty;

			// In release mode the id is two random 8-digit numbers joined into 16 digits; in debug
			// mode it is "0".
			if (開発モード == DebugMode.公開モード)
			{
				hash_code = UnityEngine.Random.Range(11111111, 99999999).ToString();
				hash_code += UnityEngine.Random.Range(11111111, 99999999).ToString();
			}
			else
			{
				hash_code = "0";
			}
			PlayerPrefs.SetString("hash", hash_code);
		}

		op = PlayerPrefs.GetString("Opening", string.Empty);

		if (op != "OK")
		{
			opening.gameObject.SetActive(true);
		}

		logo_transform = logo.transform;
	}

	private IEnumerator MenberEntry()
	{
		// Sent only once, because "mc" is saved only after a successful reply. A failed post is
		// tried again on the next launch.
		if (!PlayerPrefs.HasKey("mc"))
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("hash=");
			sb.Append(PlayerPrefs.GetString("hash", "000000000000"));
			sb.Append("&");
			sb.Append("os=");
			sb.Append(Constans.OS);
			sb.Append("&");
			sb.Append("version=");
			sb.Append(Constans.バージョン);
			string data = sb.ToString();

			//暗号化
			string enc = Crypt.Encrypt(data);
			// The encrypted query string is posted as the single form field "d".
			WWWForm form = new WWWForm();
			form.AddField("d", enc);

			using (var www = new WWW("http://games.example/newalicecookie/regist_info.php?", form))
			{
				yield return www;

				if (www.isDone && string.IsNullOrEmpty(www.error))
				{
					PlayerPrefs.SetString("mc", "ok");
					Debug.Log("成功 : " + www.text);
				}
				else
				{
					Debug.LogWarning("エラー : " + www.error);
				}
			}

			yield return null;
		}

		yield break;
	}

	private IEnumerator rootcheck()
	{
		// The "ic" flag is saved before the browser opens, so this page opens at most once per
		// install.
		if (PlayerPrefs.HasKey("ic") && PlayerPrefs.HasKey("hash"))
		{
			Debug.Log("aso__icOK");
			//すでに送信済み
		}
		else
		{
			Debug.Log("aso__already");

			//アプリでブラウザを開く
			PlayerPrefs.SetString("ic", "ok");
			Debug.Log("aso__http://games.example/newalicecookie/routecheck.php?myHash=" + PlayerPrefs.GetString("hash"));
			Application.OpenURL("http://games.example/newalicecookie/routecheck.php?myHash=" + PlayerPrefs.GetString("hash"));
		}
		yield return null;
	}

	//初期化
	private IEnumerator Start()
	{
		if (PlayerPrefs.GetString("adEnable", "adoff") == "adon")
		{
			// Each yield waits for its coroutine to finish, so registration runs before the
			// browser page, and both run before the stage data is stored.
			yield return StartCoroutine("MenberEntry");
			yield return StartCoroutine("rootcheck");
		}

		DataFile.StageDL(text);
		// Saved once, so that DataFile.Load finds the built-in maps beside DownLoad.txt.
		if (!DataFile.FileExists(Application.persistentDataPath + "/PreInstalle.txt"))
		{
			DataFile.Create(Application.persistentDataPath + "/PreInstalle.txt");
		}

		if (op == "OK")
		{
			if (actad.View)
			{
				actad.Display();
			}
			else
			{
				// The banner is shown after 0.5 s, and only when the ad panel is not showing.
				Invoke("adshow", 0.5f);
			}

			AudioController.PlayMusic("タイトル");
		}
		else
		{
			// Skip works only while the opening runs. opening_sound is set only on this path,
			// which is the only path that can reach SubAlpha.
			skip.isEnabled = true;
			opening_sound = AudioController.PlayMusic("オープニング");
		}

		// The opening is active only when Awake found the Opening flag unset.
		if (opening.gameObject.activeSelf)
		{
			op_flag |= OpeningFlag.Start;
		}
		else
		{

			// The logo can't be touched while the ad panel is showing. OnTitleCollider turns it on
			// 0.2 s after it is called.
			if (!actad.View)
			{
				logo.collider.enabled = true;
			}
			StartCoroutine("AplhaFlashing");
		}

		yield return null;
	}

	public void OnTitleCollider()
	{
		Invoke("LogoCollider", 0.2f);
	}

	private void LogoCollider()
	{
		logo.collider.enabled = true;
	}

	//バナー表示
	private void adshow()
	{
		admanager.AdShowBanner();
	}

	public void ActAdClose()
	{
		for (int i = 0; i < button.Length; i++)
		{
			button[i].isEnabled = true;
		}
	}

	public void OnButtonUp(GameObject tapobj)
	{
		if (tap)
		{
			return;
		}
		// tap blocks repeated taps and also ends the loop in AplhaFlashing.
		tap = !tap;

		StartCoroutine("_LoadLevel");
	}

	private IEnumerator _LoadLevel()
	{
		AudioObject sound = AudioController.Play("決定音");

		// Waits for the click sound to finish before loading stage select.
		yield return new WaitForSeconds(sound.clipLength);

		StopCoroutine("SubAlpha");
		StopCoroutine("AplhaFlashing");

		FadeManager.LoadLevel("StageSelect");

		yield return null;
	}

	private void Update()
	{
		if (MyException.HasFlag(op_flag, OpeningFlag.Start))
		{
			// The opening rises 80 units per second.
			opening.position += Vector3.up * Time.deltaTime * 80.0f;
			Vector3 screen_pos = Camera.main.WorldToScreenPoint(last_opening.position + Vector3.down * 108.0f);

			float finish = Camera.main.WorldToScreenPoint(logo_transform.renderer.bounds.max).y;

			// The scroll ends once the point 108 units below the last opening sprite reaches the
			// logo's top edge on screen. Assigning End also clears the Start bit, so the scrolling
			// stops on the next frame.
			if (screen_pos.y >= finish && !MyException.HasFlag(op_flag, OpeningFlag.End))
			{
				op_flag = OpeningFlag.End;
				StartCoroutine("SubAlpha");
			}
		}
	}

	public void OpSkip()
	{
		skip.isEnabled = false;
		// Leads to the same end state as the opening finishing on its own.
		op_flag = OpeningFlag.End;
		StartCoroutine("SubAlpha");
	}

	private IEnumerator SubAlpha()
	{
		skip.isEnabled = false;
		float addtime = 0.0f;
		float interval = 0.5f;

		// Holds for 0.5 s, then fades the background, the opening sprites and the music volume
		// together from 1 to 0 over 0.5 s.
		yield return new WaitForSeconds(0.5f);
		//フェードアウト
		while (addtime <= interval)
		{
			addtime += Time.deltaTime;
			float alpha = Mathf.Lerp(1.0f, 0.0f, addtime / interval);
			MyException.SetColor(opening_bg, alpha);

			for (int i = 0; i < opnings.Length; i++)
			{
				MyException.SetColor(opnings[i], alpha);
			}

			opening_sound.audioItem.Volume = alpha;

			yield return null;
		}

		opening.gameObject.SetActive(false);

		logo.collider.enabled = true;

		StartCoroutine("AplhaFlashing");
		// Saved so that later launches skip the opening.
		PlayerPrefs.SetString("Opening", "OK");

		AudioController.PlayMusic("タイトル");
		
		if (actad.View)
		{
			actad.Display();
		}

		yield return null;
	}

	//「Tap Start.」表示を更新
	private IEnumerator AplhaFlashing()
	{
		float addtime = 0.0f;
		float interval = 1.0f;

		// Cycles a 1 s fade-out and a 1 s fade-in of the prompt until tap is set. tap is checked
		// only between full cycles.
		while (!tap)
		{
			//フェードアウト
			while (addtime <= interval)
			{
				addtime += Time.deltaTime;
				float alpha = Mathf.Lerp(1.0f, 0.0f, addtime / interval);
				MyException.SetColor(tap_start, alpha);

				yield return null;
			}

			MyException.SetColor(tap_start, 0.0f);

			addtime = 0.0f;

			yield return null;

			//フェードイン
			while (addtime <= interval)
			{
				addtime += Time.deltaTime;
				float alpha = Mathf.Lerp(0.0f, 1.0f, addtime / interval);
				MyException.SetColor(tap_start, alpha);

				yield return null;
			}

			MyException.SetColor(tap_start, 1.0f);

			addtime = 0.0f;

			yield return null;
		}
		yield return null;
	}

	private void OnDestroy()
	{
		
	}
}
