using UnityEngine;

/// <summary>
/// The Result scene: the clear and game-over views, the rabbit, the buttons, the review panel,
/// the statistics post and the share buttons.
/// </summary>
public static class ResultScene
{
	public static void Build()
	{
		Common.Add("Result");
		AdManager admanager = GameObject.Find("Ad").GetComponent<AdManager>();

		GameObject root = global::Build.Make("Result");
		Result result = root.AddComponent<Result>();
		result.admanager = admanager;

		// The clear view: the rabbit comes in, and its first clip's last frame (歩く) starts the walk off.
		Result.StageEndAnimation anima = new Result.StageEndAnimation();
		anima.clear = global::Build.Make("Clear", root);
		anima.clear.SetActive(false);
		tk2dSprite rabbit = global::Build.Sprite("Rabbit", anima.clear, 0, -100, 128, 128);
		anima.rabbit = global::Build.Animator(rabbit.gameObject, global::Build.Clip("うさぎ", 6, "歩く"), global::Build.Clip("うさぎ歩く", 4, null, true));
		anima.rabbit.playAutomatically = true;
		anima.time = global::Build.Text("Time", anima.clear, "00:00");
		anima.time.transform.localPosition = new Vector3(0, 150, 0);
		anima.gameover = global::Build.Make("GameOver", root);
		anima.gameover.SetActive(false);
		global::Build.Sprite("GameOverLogo", anima.gameover, 0, 100, 400, 120);
		global::Build.Set(result, "stageend_anima", anima);

		UIButton retry = global::Build.Button("Retry", root, result.Retry);
		retry.transform.localPosition = new Vector3(-160, -300, 0);
		UIButton stageselect = global::Build.Button("StageSelect", root, result.StageSelect);
		stageselect.transform.localPosition = new Vector3(160, -300, 0);

		Twitter twitter = global::Build.Make("Twitter", root, -160, -400).AddComponent<Twitter>();
		UIButton tweet = twitter.gameObject.AddComponent<UIButton>();
		global::Build.Box(twitter.gameObject);
		tweet.onClick.Add(new EventDelegate(twitter.OnTwitter));
		global::Build.Set(result, "button", new UIButton[] { retry, stageselect, tweet });

		// LINE and FaceBook are matched by name in Social.OnButtonUp.
		GameObject share = global::Build.Make("Share", root, 0, -400);
		Social social = share.AddComponent<Social>();
		Social.URL url = new Social.URL();
		url.line = "http://chat.example/msg/text/?";
		url.facebook = "http://social.example/app";
		global::Build.Set(social, "url", url);
		global::Build.Tap(global::Build.Make("LINE", share, 0, 0), share);
		global::Build.Tap(global::Build.Make("FaceBook", share, 160, 0), share);

		// The big banner's frame, shown with ads on; its ActiveCloseButton closes the banner after
		// the stored delay.
		GameObject rectangle = global::Build.Sprite("Rectangle", root, 0, 0, 600, 500).gameObject;
		rectangle.AddComponent<ActiveCloseButton>().admanager = admanager;
		rectangle.SetActive(false);
		global::Build.Set(result, "rectangle", rectangle);

		// The review prompt: Review and Skip report to Result.OnButtonUp by name.
		result.review = global::Build.Make("ReviewPanel", root);
		global::Build.Sprite("ReviewBack", result.review, 0, 0, 480, 320);
		global::Build.Tap(global::Build.Sprite("Review", result.review, -100, -100, 160, 64).gameObject, root);
		global::Build.Tap(global::Build.Sprite("Skip", result.review, 100, -100, 160, 64).gameObject, root);
		result.review.SetActive(false);

		DataTransmission transmission = global::Build.Make("DataTransmission", root).AddComponent<DataTransmission>();
		transmission.result = result;
		transmission.transmission = true;
		transmission.auto = true;
	}
}
