/*
 * Shows the result of the last stage from Session values set by the game scene. Awake counts
 * visits, disables the buttons and picks the clear or game-over branch. On clear it records the
 * stage as cleared and saves the best time, and StageEnd starts from the rabbit's walk animation
 * event; on game over StageEnd starts at once. StageEnd turns the buttons back on and then shows
 * ads or the review prompt. The Review button opens the saved review address, and the app's resume
 * afterwards marks the review as done.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;

public class Result : MonoBehaviour
{
	public AdManager admanager;
	[SerializeField]
	private StageEndAnimation stageend_anima;
	[SerializeField]
	private UIButton[] button;
	[SerializeField]
	private GameObject rectangle;

	public GameObject review;

	private bool tap;
	private AudioObject sound;

	private void Awake()
	{
		// ReviewCount stops growing once the player has opened the review page. StageEnd uses this
		// count to show the prompt on every fifth visit.
		if (PlayerPrefs.GetString("ReviewTap") != "OK")
		{
			int reviewcount = PlayerPrefs.GetInt("ReviewCount", 0);
			PlayerPrefs.SetInt("ReviewCount", reviewcount + 1);
		}

		// On clear, StageEnd is started from this callback when the rabbit clip reaches its walk
		// event.
		stageend_anima.rabbit.AnimationEventTriggered = HandledAnimationEvent;
		for (int i = 0; i < button.Length; i++)
		{
			// The buttons stay disabled until StageEnd finishes its animation or its wait.
			button[i].isEnabled = false;
		}

		bool clear = Session.GetBoolean("StageClear", false);

		if (clear)
		{
			sound = AudioController.Play("リザルト(クリア)");
			stageend_anima.clear.SetActive(true);
			LimitTimeFont();
		}
		else
		{
			sound = AudioController.Play("リザルト(ノットクリア)");
			stageend_anima.gameover.SetActive(true);
			StartCoroutine("StageEnd");
		}

		// Counted on every result, clear or not.
		int i_retrycnt = PlayerPrefs.GetInt("RetryCnt", 0);
		PlayerPrefs.SetInt("RetryCnt", i_retrycnt + 1);
	}

	//残り時間表示
	private void LimitTimeFont()
	{
		// This is the elapsed time the game scene saved on clear. It is formatted as 0M:SS the
		// same way the game scene does it.
		int limittime = Session.GetInt("LimitTime", 0);

		//残り時間
		StringBuilder sb = new StringBuilder();
		int t = limittime / 60;
		int f = (limittime % 60) == 0 ? 0 : (limittime % 60) / 10;
		int s = (limittime % 60) == 0 ? 0 : (limittime % 60) - (f * 10);
		sb.Append("0");
		sb.Append(t);
		sb.Append(":");
		sb.Append(f);
		sb.Append(s);
		stageend_anima.time.text = sb.ToString();

		//クリアしたステージ
		string mapname = Session.GetString("MapName");
		// ClearStage is a comma-separated list of map names, such as "Map1-1,Map2-3".
		string clearstage = PlayerPrefs.GetString("ClearStage", string.Empty);
		StringBuilder stage = new StringBuilder();
		stage.Append(clearstage);
		bool write = false;
		
		// An empty list splits into one empty entry, so a new name is still added with no comma
		// before it. A name already in the list breaks out with write false, and the list is left
		// unchanged.
		string[] str = clearstage.Split(',');
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] != mapname)
			{
				write = true;
			}
			else
			{
				write = false;
				break;
			}
		}

		if (write)
		{
			if (clearstage != string.Empty)
			{
				stage.Append(",");
			}
			stage.Append(mapname);
		}

		PlayerPrefs.SetString("ClearStage", stage.ToString().TrimEnd(','));

		int maxlimittime = Session.GetInt(mapname + "LimitTime");
        // With no saved best, the stage's full time limit is the default, so any clear within it
        // is recorded. A smaller elapsed time replaces a larger one: with a best of 80 and a clear
        // in 75, 75 is saved.
        int cleartime = PlayerPrefs.GetInt(mapname + "ClearTime", maxlimittime);

		if (cleartime > limittime)
		{
			PlayerPrefs.SetInt(mapname + "ClearTime", limittime);
		}
	}

	private void Start()
	{
	}

	//ステージセレクト
	public void StageSelect()
	{
		FadeManager.LoadLevel("StageSelect");
	}

	//同じステージをリトライ
	public void Retry()
	{
		FadeManager.LoadLevel("Game");
	}

	private void OnButtonUp(GameObject tapobj)
	{
		if (tapobj.name == "Review")
		{
			Application.OpenURL(PlayerPrefs.GetString("reviewurl", string.Empty));
			// Remembered so that OnApplicationPause can mark the review as done when the app comes
			// back.
			tap = true;
		}
		else if (tapobj.name == "Skip")
		{
			review.SetActive(false);
			adshow();
		}
	}

	private void OnApplicationPause(bool arg_pause)
	{
		if (arg_pause)
		{

		}
		else
		{
			// Runs on the resume that follows a Review tap. From then on, ReviewTap "OK" turns off
			// both the prompt and the review counter.
			if (tap && PlayerPrefs.GetString("ReviewTap") != "OK")
			{
				tap = false;
				PlayerPrefs.SetString("ReviewTap", "OK");
				review.SetActive(false);

				adshow();
			}
		}
	}

	private IEnumerator StageEnd()
	{
		bool clear = Session.GetBoolean("StageClear", false);
		float addtime = 0.0f;
		float interval = 3.0f;

		if (clear)
		{
			Transform rabbit = stageend_anima.rabbit.transform;
			Vector3 screen_pos = Camera.main.WorldToScreenPoint(rabbit.position);
			// The walk target is half a screen width to the right of the rabbit. It is found in
			// screen space and converted back to world coordinates.
			Vector3 target = Camera.main.ScreenToWorldPoint(screen_pos + Vector3.right * (Screen.width * 0.5f));

			//うさぎ歩いて退場
			while (addtime <= interval)
			{
				addtime += Time.deltaTime;

				// The lerp fraction grows from 0 to 0.1 over the 3 seconds and starts from the
				// rabbit's current position each frame, so the rabbit eases toward the target
				// rather than moving at a constant speed.
				rabbit.position = Vector3.Lerp(rabbit.position, target, addtime / (interval * 10.0f));
				yield return null;
			}

			stageend_anima.rabbit.Stop();
		}
		else
		{
			yield return new WaitForSeconds(interval);
		}

		for (int i = 0; i < button.Length; i++)
		{
			button[i].isEnabled = true;
		}

		yield return null;

		if (PlayerPrefs.GetString("adEnable", "adoff") == "adon")
		{
			rectangle.SetActive(true);
		}

		admanager.AdShowBanner();

		//5回に1回の確率で表示
		if (PlayerPrefs.GetInt("ReviewCount", 0) % 5 == 0)
		{
			//一回でもレビューで飛んでいたら表示しない
			if (PlayerPrefs.GetString("ReviewTap") != "OK")
			{
				// The prompt appears when ReviewCount is a multiple of five, e.g. on visits 5 and
				// 10, until the review page has been opened once. Otherwise the large ad may show
				// instead.
				review.SetActive(true);
			}
			else
			{
				adshow();
			}
		}
		else
		{
			adshow();
		}
		yield return null;
	}

	private void OnDestroy()
	{
		StopCoroutine("StageEnd");
	}

	private void HandledAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frame_no)
	{
		tk2dSpriteAnimationFrame frame = clip.GetFrame(frame_no);
		// Only the frame tagged with the walk event switches to the walking clip and starts
		// StageEnd.
		if (frame.eventInfo == "歩く")
		{
			animator.Play("うさぎ歩く");
			StartCoroutine("StageEnd");
		}
	}

	private void adshow()
	{
		// The large banner shows only when ads are enabled.
		if (PlayerPrefs.GetString("adEnable", "adoff") == "adon")
		{
			admanager.AdShowBigBanner();
		}
	}

	[Serializable]
	public class StageEndAnimation
	{
		public GameObject clear;
		public tk2dSpriteAnimator rabbit;
		public tk2dTextMesh time;

		public GameObject gameover;
	}
}
