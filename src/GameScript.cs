/*
 * Sets up the game scene. Awake attaches in-app purchase listeners and starts billing. Start
 * pauses the game with a time scale of zero, then fills the shared MainManager with audio clips,
 * the saved premium flag, the high score, localized text and ad setup. It then finds the scene's
 * UI objects, stores them on the manager and hides most of them. DoLocalization must run before
 * the ad setup because it sets bForJapan, which picks the ad networks. A successful no-ads
 * purchase stores PREMIUM in PlayerPrefs and reloads the Game scene, so the next Start skips all
 * ad setup.
 */
using System.Collections.Generic;
using ChartboostSDK;
using UnionAssets.FLE;
using UnityEngine;

public class GameScript : MonoBehaviour
{
	/// <summary>
	/// Product identifier that PurchaseNoAds hands to the purchase manager.
	/// </summary>
	public static readonly string NOADS_PRODUCT_ID = "YOUR_NOADS_PRODUCT_ID";

	/// <summary>
	/// Fetched in Start and used for all later game-state reads and writes, so methods that use it
	/// depend on Start having run first.
	/// </summary>
	private MainManager m_MainManager;

	/// <summary>
	/// Clips are set in the Inspector, and Start copies this one and the five below onto the
	/// MainManager.
	/// </summary>
	public AudioClip EndSound;

	public AudioClip DropSound;

	public AudioClip CatSound;

	public AudioClip CatSound2;

	public AudioClip CatSound3;

	public AudioClip CatSound4;

	/// <summary>
	/// Listeners are attached before Init so that a connection result raised during Init reaches
	/// them. The delegate handler removes itself after its first call, while the event listener
	/// stays attached.
	/// </summary>
	private void Awake()
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.addEventListener("on_purchase_flow_finished", this.OnPurchaseFinished);
		SA_Singleton<UM_InAppPurchaseManager>.instance.addEventListener("on_billing_connect_finished", this.OnConnectFinished);
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction += this.OnBillingConnectFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
	}

	private void OnPlayerConnected()
	{
		Debug.Log("Player Connected");
	}

	private void OnPlayerDisconnected()
	{
		Debug.Log("Player Disconnected");
	}

	private void Start()
	{
		// Game time stays frozen from here; nothing in Start sets the time scale back.
		Time.timeScale = 0f;
		this.m_MainManager = MainManager.Instance;
		this.m_MainManager.m_EndSound = this.EndSound;
		this.m_MainManager.m_DropSound = this.DropSound;
		this.m_MainManager.m_CatSound = this.CatSound;
		this.m_MainManager.m_CatSound2 = this.CatSound2;
		this.m_MainManager.m_CatSound3 = this.CatSound3;
		this.m_MainManager.m_CatSound4 = this.CatSound4;
		// A successful purchase stores 1 under PREMIUM. Any other or missing value leaves bPremium
		// unchanged.
		if (PlayerPrefs.GetInt("PREMIUM", 0) == 1)
		{
			Debug.Log("PREMIUM OK");
			this.m_MainManager.bPremium = true;
		}
		// Must come before the ad setup, which depends on the bForJapan it sets, and before the
		// score label text, which uses the strScore it sets.
		this.DoLocalization();
		this.m_MainManager.iHighScore = PlayerPrefs.GetInt("HIGHSCORE", 0);
		// Premium players skip ad SDK initialization and the banner entirely.
		if (!this.m_MainManager.bPremium)
		{
			if (!SA_Singleton<UM_AdManager>.instance.IsInited)
			{
				SA_Singleton<UM_AdManager>.instance.Init();
			}
			// bAdInited is kept on the MainManager, so if Start runs again with the same manager
			// the networks are not registered a second time. The banner is still shown on every
			// run.
			if (!this.m_MainManager.bAdInited)
			{
				// Outside Japan, one network serves the banner, rectangle and full-screen slots,
				// and interstitials are cached up front. In Japan, the banner and full-screen
				// slots move to other networks while the rectangle slot stays the same.
				if (!this.m_MainManager.bForJapan)
				{
					this.m_MainManager.banner_state = MainManager.BannerState.ADMOB;
					this.m_MainManager.rect_ad_state = MainManager.RectAdState.ADMOB;
					this.m_MainManager.full_banner_state = MainManager.FullBannerState.ADMOB;
					Chartboost.cacheInterstitial(CBLocation.Default);
					AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
					AppLovin.InitializeSdk();
					AppLovin.PreloadInterstitial();
				}
				else
				{
					this.m_MainManager.banner_state = MainManager.BannerState.NEND;
					this.m_MainManager.rect_ad_state = MainManager.RectAdState.ADMOB;
					this.m_MainManager.full_banner_state = MainManager.FullBannerState.FIVE;
					// Enables the two listed formats with test mode off and binds the SDK to the
					// scene object named FiveAdObject, which must exist at this point.
					FiveAdConfig config = new FiveAdConfig(MainManager.FIVE_ANDROID_APP_ID)
					{
						formats = new HashSet<FiveAdFormat>
						{
							FiveAdFormat.video,
							FiveAdFormat.notice_manga
						},
						isTest = false
					};
					FiveAd.Initialize(config, GameObject.Find("FiveAdObject"));
					FiveAd.EnableLoading(true);
					// Each unit is registered before it is started. The full-screen, banner and
					// rectangle units share one partner id and one media id.
					IMobileSdkAdsUnityPlugin.registerFullScreen(MainManager.IMOBILE_PARTNER_ID, MainManager.IMOBILE_ANDROID_MEDIA_ID, MainManager.IMOBILE_ANDROID_FULL_AD_ID);
					IMobileSdkAdsUnityPlugin.start(MainManager.IMOBILE_ANDROID_FULL_AD_ID);
					IMobileSdkAdsUnityPlugin.registerInline(MainManager.IMOBILE_PARTNER_ID, MainManager.IMOBILE_ANDROID_MEDIA_ID, MainManager.IMOBILE_ANDROID_BANNER_ID);
					IMobileSdkAdsUnityPlugin.start(MainManager.IMOBILE_ANDROID_BANNER_ID);
					IMobileSdkAdsUnityPlugin.registerInline(MainManager.IMOBILE_PARTNER_ID, MainManager.IMOBILE_ANDROID_MEDIA_ID, MainManager.IMOBILE_ANDROID_RECT_AD_ID);
					IMobileSdkAdsUnityPlugin.start(MainManager.IMOBILE_ANDROID_RECT_AD_ID);
					AMoAdUnityPlugin.RegisterInterstitialAd(MainManager.AMOAD_ANDROID_FULL_AD_SID, 30000);
					AMoAdUnityPlugin.LoadInterstitialAd(MainManager.AMOAD_ANDROID_FULL_AD_SID);
					AMoAdUnityPlugin.Register(MainManager.AMOAD_ANDROID_BANNER_SID, AMoAdUnityPlugin.BannerSize.SP320x50, AMoAdUnityPlugin.HorizontalAlign.Center, AMoAdUnityPlugin.VerticalAlign.Bottom, AMoAdUnityPlugin.AdjustMode.PhysicalPixelsAllDevices, AMoAdUnityPlugin.RotateTransition.None, AMoAdUnityPlugin.ClickTransition.None, "banner.gif", 0, 0, AMoAdUnityPlugin.AndroidRotateTransition.None, AMoAdUnityPlugin.AndroidClickTransition.None, 30000);
				}
				this.m_MainManager.bAdInited = true;
			}
			this.m_MainManager.ShowBanner();
		}
		// GameObject.Find returns only active objects, so every lookup here happens before any of
		// these objects is deactivated. Moving a SetActive(false) above a Find of the same object
		// would make that Find return null.
		this.m_MainManager.m_Black = GameObject.Find("black");
		this.m_MainManager.m_Title = GameObject.Find("title");
		this.m_MainManager.btnStart = GameObject.Find("btn_start");
		this.m_MainManager.m_Penguin = GameObject.Find("penguin");
		this.m_MainManager.m_Infopopup = GameObject.Find("Infopopup");
		this.m_MainManager.m_ScoreObject = GameObject.Find("Label - Score");
		this.m_MainManager.lblScore = this.m_MainManager.m_ScoreObject.GetComponent<UILabel>();
		// Builds text such as "SKOR: " followed by the current score, using the word
		// DoLocalization chose.
		this.m_MainManager.lblScore.text = this.m_MainManager.strScore + ": " + this.m_MainManager.iScore;
		this.m_MainManager.m_ScoreObject.SetActive(false);
		this.m_MainManager.btnPause = GameObject.Find("pause");
		this.m_MainManager.btnPlay = GameObject.Find("btn_play");
		this.m_MainManager.btnReplay = GameObject.Find("btn_replay");
		this.m_MainManager.btnPause.SetActive(false);
		this.m_MainManager.btnPlay.SetActive(false);
		this.m_MainManager.btnReplay.SetActive(false);
		this.m_MainManager.m_Endpopup = GameObject.Find("Endpopup");
		this.m_MainManager.lblEndScore = GameObject.Find("Label - End Score").GetComponent<UILabel>();
		this.m_MainManager.lblEndScore.text = "0";
		this.m_MainManager.lblBestScore = GameObject.Find("Label - Best Score").GetComponent<UILabel>();
		this.m_MainManager.m_HighscoreObject = GameObject.Find("Label - Highscore");
		this.m_MainManager.m_HighscoreObject.SetActive(false);
		this.m_MainManager.m_BestscoreObject = GameObject.Find("Label - Best Score");
		this.m_MainManager.m_BestscoreObject.SetActive(false);
		this.m_MainManager.m_EndEffectObject = GameObject.Find("fx_effect");
		this.m_MainManager.m_EndEffectObject.SetActive(false);
		this.m_MainManager.m_Settings = GameObject.Find("Settings");
		this.m_MainManager.btnMore = GameObject.Find("btn_more");
		this.m_MainManager.btnSettings = GameObject.Find("btn_settings");
		this.m_MainManager.btnRestore = GameObject.Find("btn_restore");
		this.m_MainManager.btnNoAds = GameObject.Find("btn_noads");
		this.m_MainManager.m_RestoreCover = GameObject.Find("restore_cover");
		this.m_MainManager.m_Core = GameObject.Find("Core");
		this.m_MainManager.m_Land = GameObject.Find("Land");
		// The restore button and its cover are hidden in both branches; only premium players also
		// lose the no-ads button.
		if (this.m_MainManager.bPremium)
		{
			this.m_MainManager.btnNoAds.SetActive(false);
			this.m_MainManager.btnRestore.SetActive(false);
			this.m_MainManager.m_RestoreCover.SetActive(false);
		}
		else
		{
			this.m_MainManager.btnRestore.SetActive(false);
			this.m_MainManager.m_RestoreCover.SetActive(false);
		}
		// 03_play was already read by DoLocalization while it was still active; both panels start
		// hidden here.
		GameObject.Find("01_home").SetActive(false);
		GameObject.Find("03_play").SetActive(false);
		this.m_MainManager.m_Settings.SetActive(false);
		this.m_MainManager.m_Endpopup.SetActive(false);
		this.m_MainManager.m_Black.SetActive(false);
		this.m_MainManager.m_Core.SetActive(false);
		this.m_MainManager.m_Land.SetActive(false);
		this.m_MainManager.m_MusicSource = GameObject.Find("MusicSource").GetComponent<AudioSource>();
		this.m_MainManager.m_SoundSource = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		// Runs after both audio sources are found, because it changes their volume and starts the
		// music.
		this.CheckSound();
		this.m_MainManager.SetScore(0);
	}

	/// <summary>
	/// Fills English defaults first, then overrides them only for Japanese or Turkish system
	/// languages. Any other language returns early, keeping the English text and skipping the
	/// sprite renaming at the end.
	/// </summary>
	private void DoLocalization()
	{
		string language = Application.systemLanguage.ToString();
		string languageCode = "en";
		this.m_MainManager.strScore = "SCORE";
		this.m_MainManager.strBestScore = "BEST SCORE: ";
		UILabel infoText = GameObject.Find("Label - Info Text").GetComponent<UILabel>();
		UILabel scoreText = GameObject.Find("Label - Score Text").GetComponent<UILabel>();
		scoreText.text = "SCORE";
		UILabel highscoreText = GameObject.Find("Label - Highscore").GetComponent<UILabel>();
		highscoreText.text = "HIGHSCORE !";
		UISprite shareSprite = GameObject.Find("03_play").GetComponent<UISprite>();
		shareSprite.spriteName = "share_en";
		UISprite infoFrame = GameObject.Find("info 1").GetComponent<UISprite>();
		infoFrame.spriteName = "frame1";
		this.m_MainManager.strShare = "I got [POINT] points in Cat Tower! [LINK]";
		this.m_MainManager.bForJapan = false;
		// Japanese keeps the English score labels, clears the info text in favour of a separate
		// frame sprite, and sets a Japanese share message.
		if (language == "Japanese")
		{
			this.m_MainManager.bForJapan = true;
			languageCode = "ja";
			infoText.text = string.Empty;
			infoFrame.spriteName = "frame1_japanese";
			this.m_MainManager.strScore = "SCORE";
			this.m_MainManager.strBestScore = "BEST SCORE: ";
			scoreText.text = "SCORE";
			highscoreText.text = "HIGHSCORE !";
			this.m_MainManager.strShare = "ねこねこキャットタワーで[POINT]ポイントを獲得しました！ [LINK]";
		}
		else
		{
			if (language != "Turkish")
			{
				return;
			}
			languageCode = "tr";
			infoText.text = "Ekrana dokunarak blokları düşürün ve en yüksek kedi kulesini yapmaya çalışın !";
			infoText.fontSize = 25;
			this.m_MainManager.strScore = "SKOR";
			this.m_MainManager.strBestScore = "EN IYI SKOR: ";
			scoreText.text = "SKOR";
			highscoreText.text = "YUKSEK SKOR !";
			this.m_MainManager.strShare = "Kedi Kulesi oyununda [POINT] puan aldım! [LINK]";
			shareSprite.spriteName = "share_tr";
		}
		// Title, start, restore and settings sprites use the full language name, while the
		// more-games and no-ads buttons use the short code. For Japanese this gives
		// "menu_Japanese" and "moregames_ja".
		GameObject.Find("title").GetComponent<UISprite>().spriteName = "menu_" + language;
		GameObject.Find("btn_start").GetComponent<UISprite>().spriteName = "start_" + language;
		GameObject.Find("btn_more").GetComponent<UISprite>().spriteName = "moregames_" + languageCode;
		GameObject.Find("btn_noads").GetComponent<UISprite>().spriteName = "noads_" + languageCode;
		GameObject.Find("restore_cover").GetComponent<UISprite>().spriteName = "restore_" + language;
		GameObject.Find("settings_bg").GetComponent<UISprite>().spriteName = "settings_" + language + "@sprite";
	}

	/// <summary>
	/// Event listener registered in Awake. On success it hides the banner, saves PREMIUM as 1 at
	/// once, and reloads the Game scene so that Start runs again in premium mode.
	/// </summary>
	private void OnPurchaseFinished(CEvent e)
	{
		UM_PurchaseResult result = e.data as UM_PurchaseResult;
		if (result.isSuccess)
		{
			Debug.Log("Product " + result.product.id + " purchase Success");
			this.m_MainManager.HideBanner();
			this.m_MainManager.bPremium = true;
			PlayerPrefs.SetInt("PREMIUM", 1);
			PlayerPrefs.Save();
			Application.LoadLevel("Game");
		}
		else
		{
			Debug.Log("Product " + result.product.id + " purchase Failed");
		}
	}

	/// <summary>
	/// Subscribes the flow handler before starting the purchase so the result is caught. Because
	/// that handler unsubscribes itself, each purchase attempt needs this fresh subscription.
	/// </summary>
	public void PurchaseNoAds()
	{
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += this.OnPurchaseFlowFinishedAction;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(NOADS_PRODUCT_ID);
	}

	private void OnConnectFinished(CEvent e)
	{
		UM_BillingConnectionResult result = e.data as UM_BillingConnectionResult;
		if (result.isSuccess)
		{
			Debug.Log("Billing init Success");
		}
		else
		{
			Debug.Log("Billing init Failed");
		}
	}

	/// <summary>
	/// Only logs the result. Removing itself first keeps repeated PurchaseNoAds calls from stacking
	/// subscriptions once each flow has finished.
	/// </summary>
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= this.OnPurchaseFlowFinishedAction;
		if (result.isSuccess)
		{
			Debug.Log("Product2 " + result.product.id + " purchase Success");
		}
		else
		{
			Debug.Log("Product2 " + result.product.id + " purchase Failed");
		}
	}

	/// <summary>
	/// Removes itself on the first result, so later billing connection results reach only
	/// OnConnectFinished.
	/// </summary>
	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
	{
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= this.OnBillingConnectFinishedAction;
		if (result.isSuccess)
		{
			Debug.Log("Connected");
		}
		else
		{
			Debug.Log("Failed to connect");
		}
	}

	/// <summary>
	/// Each setting is a PlayerPrefs int where 1 means on, and a missing key also counts as on. The
	/// GetInt default of 0 is never used because HasKey is checked first. Music on sets volume 0.5
	/// and starts playback, while music off only mutes it; sound on sets volume 1 and sound off
	/// sets 0.
	/// </summary>
	private void CheckSound()
	{
		if (PlayerPrefs.HasKey("MUSIC"))
		{
			if (PlayerPrefs.GetInt("MUSIC", 0) == 1)
			{
				Debug.Log("MUSIC ON");
				this.m_MainManager.bMusic = true;
				// Unity's object truth check skips the volume change when the source is missing or
				// destroyed.
				if (this.m_MainManager.m_MusicSource)
				{
					this.m_MainManager.m_MusicSource.volume = 0.5f;
					this.m_MainManager.m_MusicSource.Play();
				}
			}
			else
			{
				Debug.Log("MUSIC OFF");
				this.m_MainManager.bMusic = false;
				if (this.m_MainManager.m_MusicSource)
				{
					this.m_MainManager.m_MusicSource.volume = 0f;
				}
			}
		}
		else
		{
			Debug.Log("MUSIC NOT EXIST");
			this.m_MainManager.bMusic = true;
			if (this.m_MainManager.m_MusicSource)
			{
				this.m_MainManager.m_MusicSource.volume = 0.5f;
				this.m_MainManager.m_MusicSource.Play();
			}
		}
		if (PlayerPrefs.HasKey("SOUND"))
		{
			if (PlayerPrefs.GetInt("SOUND", 0) == 1)
			{
				Debug.Log("SOUND ON");
				this.m_MainManager.bSound = true;
				if (this.m_MainManager.m_SoundSource)
				{
					this.m_MainManager.m_SoundSource.volume = 1f;
				}
			}
			else
			{
				Debug.Log("SOUND OFF");
				this.m_MainManager.bSound = false;
				if (this.m_MainManager.m_SoundSource)
				{
					this.m_MainManager.m_SoundSource.volume = 0f;
				}
			}
		}
		else
		{
			Debug.Log("SOUND NOT EXIST");
			this.m_MainManager.bSound = true;
			if (this.m_MainManager.m_SoundSource)
			{
				this.m_MainManager.m_SoundSource.volume = 1f;
			}
		}
		Debug.Log("Check Sound: " + this.m_MainManager.bSound + " " + this.m_MainManager.bMusic);
	}
}
