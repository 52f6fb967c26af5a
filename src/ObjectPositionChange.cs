/*
 * Moves this object and a UI button out of the way of a banner ad whose pixel height comes from
 * "WebDpiRatio". Start picks TopBannaer or BottomBannaer from "BannerPos" and converts between
 * screen, view-camera world and UI-camera world coordinates. It also shows the decoration on the
 * side opposite the banner on screens over 960 pixels tall. On Title the resulting Y is saved as
 * the Session value "BannerYPos". Awake on Game and Result reads that value to align their icon or
 * big-banner sprite, so those scenes depend on Title having stored it.
 */
using UnityEngine;

public class ObjectPositionChange : MonoBehaviour
{
	public Camera view_camera;
	public Camera ui_camera;
	public tk2dSprite bg;
	public tk2dSprite buttonbg;
	public Transform button;								//広告を表示していないときの場合の位置

	private Transform CacheTransform;
	private float ad_size;									//広告のサイズ(ピクセル単位)
	public tk2dSprite bigbannerpos;
	public tk2dSprite iconpos;

	private Transform bigbanner;
	private Transform icon;
	public Decoration deco;

	private float ratio;
	/// <summary>
	/// Gap used by both layouts: it is in world units in TopBannaer and in screen pixels in
	/// BottomBannaer.
	/// </summary>
	private float margin = 20f;

	void Awake()
	{
		float bannerpos = Session.GetFloat("BannerYPos");	//セション情報で取得

		//ゲーム画面だったら
		if(Application.loadedLevelName == "Game")
			{
				icon = iconpos.transform;															//広告のオブジェクトを代入
				icon.position = new Vector3(icon.position.x, bannerpos, icon.position.z);			//Y軸のズレをなくす
			}
		else if(Application.loadedLevelName == "Result")
			{
				bigbanner = bigbannerpos.transform;													//広告のオブジェクトを代入
				bigbanner.position = new Vector3(bigbanner.position.x, bannerpos, bigbanner.position.z);	//Y軸のズレをなくす
			}
	}

	// Use this for initialization
	void Start ()
	{
		ratio = PlayerPrefs.GetFloat("WebDpiRatio");		//大きさの比率を取得
		// A ratio of 0.5 or less, including the 0 returned for a missing key, gives 100 pixels.
		// Otherwise the size is 50 per unit of ratio, so 1.5 gives 75 and 2 gives 100.
		ad_size = ratio <= 0.5F ? 100 : 50 * ratio ;		//大きさを調整
		CacheTransform = transform;							//自分のオブジェクトを代入

		deco.top.SetActive(false);
		deco.bottom.SetActive(false);

		//bannarの位置によって場所を調整
		if(PlayerPrefs.GetString("BannerPos") == "header")
			{
				if(Screen.height > 960)
					{
				deco.bottom.SetActive(true);
					}
				TopBannaer();
			}
		else
			{
				if(Screen.height > 960)
					{
				deco.top.SetActive(true);
					}
				BottomBannaer();
			}
		//バナーの位置をセションに保存
		if(Application.loadedLevelName == "Title")
			{
				Session.SetFloat("BannerYPos",CacheTransform.position.y);		//セションに保存
			}
	}
	//トップにバナーを表示するボタンの配置調整
	void TopBannaer()
	{

		//スクリーン座標から3D座標に変換するのに使用
		float sprt_to_screen = (view_camera.WorldToScreenPoint(bg.renderer.bounds.max)-view_camera.WorldToScreenPoint(bg.renderer.bounds.min)).y;

		//3D座標系に変換
		Vector3 bannerpos = view_camera.ScreenToWorldPoint(new Vector3(0,Screen.height-sprt_to_screen-ad_size,0));
		//位置を調整
		CacheTransform.position = new Vector3(CacheTransform.position.x,bannerpos.y,CacheTransform.position.z);

		//バナーの位置によって場所を調整
		float y_size = button.GetComponent<UIPanel>().height;		//UIPanelの大きさ

		//UI座標系に変換
		Vector3 sc_to_world = view_camera.WorldToScreenPoint(CacheTransform.position + Vector3.down * (y_size + margin));

		// This object sits the background's on-screen height plus ad_size below the screen top.
		// The point y_size plus margin below it is projected to screen and mapped into UI-camera
		// world space. StageSelect instead offsets the button's local Y from this object's local Y
		// by the same amount.
		Vector3 uipos = ui_camera.ScreenToWorldPoint(sc_to_world);
		//位置を調整
		if(Application.loadedLevelName != "StageSelect" )
			button.position = new Vector3(button.position.x, uipos.y, button.position.z);
		else
			button.localPosition = new Vector3(button.localPosition.x, CacheTransform.localPosition.y - y_size - margin, button.localPosition.z);

	}

	//バナーの位置によって場所を調整
	void BottomBannaer()
	{

		// In bottom mode the button sits ad_size pixels above the screen bottom, and this object
		// goes above it. For example, ad_size 100, a button background 80 pixels high and margin
		// 20 place it 200 pixels up.
		Vector3 uipos = ui_camera.ScreenToWorldPoint(new Vector3(0,ad_size,0));		//広告のサイズ分UI座標系をずらす
		//位置を調整
		button.position = new Vector3(button.position.x, uipos.y, button.position.z);


		//スクリーン座標から3D座標に変換するのに使用
		//バナーのオブジェクトのサイズをスクリーン座標系に変換
		float sprt_to_screen = (ui_camera.WorldToScreenPoint(buttonbg.renderer.bounds.max)-ui_camera.WorldToScreenPoint(buttonbg.renderer.bounds.min)).y;

		//3D座標系に変換
		Vector3 bannerpos = view_camera.ScreenToWorldPoint(new Vector3(0,ad_size + sprt_to_screen + margin,0));
		//位置を調整
		CacheTransform.position = new Vector3(CacheTransform.position.x,bannerpos.y,CacheTransform.position.z);

	}

	[System.Serializable]
	public class Decoration
	{
		public GameObject top;
		public GameObject bottom;
	}
}
