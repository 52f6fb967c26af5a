using UnityEngine;

/// <summary>
/// The Result scene: the clear and game-over views, the rabbit, the buttons, the review panel,
/// the statistics post and the share buttons.
/// </summary>
public static class ResultScene
{
	public static void Load()
	{
		Common.Add("Result");
		AdManager admanager = GameObject.Find("Ad").GetComponent<AdManager>();

		GameObject root = Build.Make("Result");
		Result result = root.AddComponent<Result>();
		result.admanager = admanager;

		// The clear view: the rabbit comes in, and its first clip's last frame (歩く) starts the walk off.
		Result.StageEndAnimation anima = new Result.StageEndAnimation();
		anima.clear = Build.Make("Clear", root);
		anima.clear.SetActive(false);
		tk2dSprite rabbit = Build.Sprite("Rabbit", anima.clear, 0, -100, 128, 128);
		anima.rabbit = Build.Animator(rabbit.gameObject, Build.Clip("うさぎ", 6, "歩く"), Build.Clip("うさぎ歩く", 4, null, true));
		anima.rabbit.playAutomatically = true;
		anima.time = Build.Text("Time", anima.clear, "00:00");
		anima.time.transform.localPosition = new Vector3(0, 150, 0);
		anima.gameover = Build.Make("GameOver", root);
		anima.gameover.SetActive(false);
		Build.Sprite("GameOverLogo", anima.gameover, 0, 100, 400, 120);
		Build.Set(result, "stageend_anima", anima);

		UIButton retry = Build.Button("Retry", root, result.Retry);
		retry.transform.localPosition = new Vector3(-160, -300, 0);
		UIButton stageselect = Build.Button("StageSelect", root, result.StageSelect);
		stageselect.transform.localPosition = new Vector3(160, -300, 0);

		Twitter twitter = Build.Make("Twitter", root, -160, -400).AddComponent<Twitter>();
		UIButton tweet = twitter.gameObject.AddComponent<UIButton>();
		Build.Box(twitter.gameObject);
		tweet.onClick.Add(new EventDelegate(twitter.OnTwitter));
		Build.Set(result, "button", new UIButton[] { retry, stageselect, tweet });

		// LINE and FaceBook are matched by name in Social.OnButtonUp.
		GameObject share = Build.Make("Share", root, 0, -400);
		Social social = share.AddComponent<Social>();
		Social.URL url = new Social.URL();
		url.line = "http://chat.example/msg/text/?";
		url.facebook = "http://social.example/app";
		Build.Set(social, "url", url);
		Build.Tap(Build.Make("LINE", share, 0, 0), share);
		Build.Tap(Build.Make("FaceBook", share, 160, 0), share);

		// The big banner's frame, shown with ads on; its ActiveCloseButton closes the banner after
		// the stored delay.
		GameObject rectangle = Build.Sprite("Rectangle", root, 0, 0, 600, 500).gameObject;
		rectangle.AddComponent<ActiveCloseButton>().admanager = admanager;
		rectangle.SetActive(false);
		Build.Set(result, "rectangle", rectangle);

		// The review prompt: Review and Skip report to Result.OnButtonUp by name.
		result.review = Build.Make("ReviewPanel", root);
		Build.Sprite("ReviewBack", result.review, 0, 0, 480, 320);
		Build.Tap(Build.Sprite("Review", result.review, -100, -100, 160, 64).gameObject, root);
		Build.Tap(Build.Sprite("Skip", result.review, 100, -100, 160, 64).gameObject, root);
		result.review.SetActive(false);

		DataTransmission transmission = Build.Make("DataTransmission", root).AddComponent<DataTransmission>();
		transmission.result = result;
		transmission.transmission = true;
		transmission.auto = true;
	}
}
