/*
 * Keeps the game-over flow, the score display and the rotation of ad networks, reached through a
 * singleton that is found or created on first use. GameOver swaps the bottom banner for a
 * rectangle ad, stops the music and fills the end popup with the score or best score. It then
 * shows a full-screen ad every second game over in Japan and after every game over elsewhere.
 * Banners, rectangle ads and full-screen ads each have a state enum naming the network to use; the
 * hide methods and ShowFullAd advance it, so successive calls cycle through networks. The banner
 * and rectangle paths share iBannerID, m_NendBanner and iMobileAd, so a hide has to run before the
 * next show overwrites them. bPremium stops every ad call.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

public class MainManager : MonoBehaviour {

    /// <summary>
    /// When false, banners and rectangle ads are forced to ADMOB, full-screen ads rotate among
    /// three networks, and a full-screen ad follows every game over instead of every second one.
    /// </summary>
    public bool bForJapan;

	/// <summary>
	/// Label prefixes: strScore is joined to the score with ": ", and strBestScore is joined
	/// directly to the high score.
	/// </summary>
	public string strScore;
	public string strBestScore;
	public string strShare;

	public GameObject m_Pause;
	public GameObject m_Black;
	public GameObject m_Title;
	public GameObject m_Infopopup;
	public GameObject m_Penguin;
	
	public GameObject btnStart;
	public GameObject btnPause;
	public GameObject btnPlay;
	public GameObject btnReplay;
	public GameObject btnMore;
	public GameObject btnSettings;
	public GameObject btnNoAds;
	public GameObject btnRestore;
	
	public GameObject m_ScoreObject;
	public UILabel lblScore;
	
	public GameObject m_Settings;
	public GameObject m_Endpopup;
	public GameObject m_HighscoreObject;
	public GameObject m_BestscoreObject;
	public GameObject m_EndEffectObject;
	public UILabel lblEndScore;
	public UILabel lblBestScore;
	
	public GameObject m_RestoreCover;
	
	public GameObject m_Core;
	public GameObject m_Land;
	
	public bool bMusic = true;
	public bool bSound = true;
	
	public float fSpeed = 0.005f;
	
	public bool bShowInfo;
	public long iScore;
	public long iHighScore;
	
	/// <summary>
	/// When true, each ad method returns before it touches or rotates any ad state.
	/// </summary>
	public bool bPremium;
	
	public bool bShowAd;
	/// <summary>
	/// Game overs since the last full-screen ad; GameOver sets it back to 0 once it reaches the
	/// threshold.
	/// </summary>
	public int iShowAd;
	
	/// <summary>
	/// Shared by the AdMob banner and the AdMob rectangle ad: whichever was created last holds the
	/// id, and both hide paths destroy by it.
	/// </summary>
	public int iBannerID;
	/// <summary>
	/// Holds whichever component ShowBanner or ShowRectangleAd fetched last, banner or rectangle
	/// ad.
	/// </summary>
	public NendAdBanner m_NendBanner;
	/// <summary>
	/// Handle from the last IMOBILE show call, banner and rectangle alike; both hide methods pass
	/// it to setVisibility.
	/// </summary>
	public int iMobileAd;
	
	
	public AudioSource m_MusicSource;
	public AudioSource m_SoundSource;
	public AudioClip m_EndSound;
	public AudioClip m_DropSound;
	public AudioClip m_CatSound;
	public AudioClip m_CatSound2;
	public AudioClip m_CatSound3;
	public AudioClip m_CatSound4;
	
	public bool bStarted;
	public bool bCatSound;

    public bool bAdInited;

    /// <summary>
    /// Network for the next bottom banner; HideBanner moves it NEND, IMOBILE, AMOAD, ADMOB and back
    /// to NEND.
    /// </summary>
    public enum BannerState {
        ADMOB,
        NEND,
        IMOBILE,
        AMOAD,
    }
    public BannerState banner_state = BannerState.NEND;

    /// <summary>
    /// Network for the next full-screen ad, moved on by ShowFullAd after each attempt.
    /// </summary>
    public enum FullBannerState {
        ADMOB,
        FIVE,
        NEND,
        IMOBILE,
        CHARTBOOST,
        APPLOVIN,
        AMOAD,
    }
    public FullBannerState full_banner_state = FullBannerState.IMOBILE;

    /// <summary>
    /// Network for the next rectangle ad; HideRectAd moves it ADMOB, FIVE, NEND, IMOBILE and back
    /// to ADMOB.
    /// </summary>
    public enum RectAdState {
        ADMOB,
        FIVE,
        NEND,
        IMOBILE,
    }
    public RectAdState rect_ad_state = RectAdState.ADMOB;

    /// <summary>
    /// Account and placement ids passed to the ad SDK calls below.
    /// </summary>
    public static readonly string FIVE_IOS_APP_ID = "YOUR_FIVE_IOS_APP_ID";
    public static readonly string FIVE_IOS_RECT_AD_ID = "YOUR_FIVE_IOS_RECT_AD_ID";
    public static readonly string FIVE_IOS_FULL_AD_ID = "YOUR_FIVE_IOS_FULL_AD_ID";
    public static readonly string FIVE_ANDROID_APP_ID = "YOUR_FIVE_ANDROID_APP_ID";
    public static readonly string FIVE_ANDROID_RECT_AD_ID = "YOUR_FIVE_ANDROID_RECT_AD_ID";
    public static readonly string FIVE_ANDROID_FULL_AD_ID = "YOUR_FIVE_ANDROID_FULL_AD_ID";

    public static readonly string IMOBILE_PARTNER_ID = "YOUR_IMOBILE_PARTNER_ID";
    public static readonly string IMOBILE_IOS_MEDIA_ID = "YOUR_IMOBILE_IOS_MEDIA_ID";
    public static readonly string IMOBILE_IOS_BANNER_ID = "YOUR_IMOBILE_IOS_BANNER_ID";
    public static readonly string IMOBILE_IOS_RECT_AD_ID = "YOUR_IMOBILE_IOS_RECT_AD_ID";
    public static readonly string IMOBILE_IOS_FULL_AD_ID = "YOUR_IMOBILE_IOS_FULL_AD_ID";
    public static readonly string IMOBILE_ANDROID_MEDIA_ID = "YOUR_IMOBILE_ANDROID_MEDIA_ID";
    public static readonly string IMOBILE_ANDROID_BANNER_ID = "YOUR_IMOBILE_ANDROID_BANNER_ID";
    public static readonly string IMOBILE_ANDROID_RECT_AD_ID = "YOUR_IMOBILE_ANDROID_RECT_AD_ID";
    public static readonly string IMOBILE_ANDROID_FULL_AD_ID = "YOUR_IMOBILE_ANDROID_FULL_AD_ID";

    public static readonly string NEND_IOS_FULL_AD_API_KEY = "YOUR_NEND_IOS_FULL_AD_API_KEY";
    public static readonly string NEND_IOS_FULL_AD_SPOT_ID = "YOUR_NEND_IOS_FULL_AD_SPOT_ID";
    public static readonly string NEND_ANDROID_FULL_AD_API_KEY = "YOUR_NEND_ANDROID_FULL_AD_API_KEY";
    public static readonly string NEND_ANDROID_FULL_AD_SPOT_ID = "YOUR_NEND_ANDROID_FULL_AD_SPOT_ID";

    public static readonly string AMOAD_IOS_BANNER_SID = "YOUR_AMOAD_IOS_BANNER_SID";
    public static readonly string AMOAD_IOS_FULL_AD_SID = "YOUR_AMOAD_IOS_FULL_AD_SID";
    public static readonly string AMOAD_ANDROID_BANNER_SID = "YOUR_AMOAD_ANDROID_BANNER_SID";
    public static readonly string AMOAD_ANDROID_FULL_AD_SID = "YOUR_AMOAD_ANDROID_FULL_AD_SID";

	/// <summary>
	/// The first read searches the scene and creates a new object only if none exists; only that
	/// created object is kept across scene loads, and a manager found in the scene is not marked
	/// that way.
	/// </summary>
	public static MainManager _instance;
	public static MainManager Instance { 
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<MainManager>();
				if(_instance == null)
				{
					GameObject go = new GameObject("Main Manager");
					_instance = go.AddComponent<MainManager>();
					DontDestroyOnLoad(go);
				}
			}
			return _instance;
		} 
	}
	
	private void Start () {
	}
	
	public void SetScore(int score)
	{
		iScore = score;

        // The label is optional; with none assigned, only the stored score changes.
        if (lblScore != null) {
            lblScore.text = this.strScore + ": " + this.iScore;
        }
	}

	public void GameOver() {
		// The early return makes repeat calls while the end popup is open do nothing, so ads,
		// sound and the counter run once per game over.
		if (m_Endpopup.activeSelf)
			return;
		// This hide has to come before the rectangle ad: both use iBannerID, m_NendBanner and
		// iMobileAd, and showing first could make HideBanner act on the new rectangle ad.
		HideBanner();
        ShowRectangleAd();

		bStarted = false;
		if( m_MusicSource )
			m_MusicSource.Stop();
		if( m_SoundSource )
			m_SoundSource.PlayOneShot(m_EndSound);
		btnPause.SetActive(false);
		m_ScoreObject.SetActive(false);
		
		m_Black.SetActive(true);
		m_Endpopup.SetActive(true);

		lblEndScore.text = string.Empty + iScore;
		// A tie counts as a new best and a score of 0 never does. For example, best 120 with score
		// 120 saves 120, while best 0 with score 0 shows the best-score line with 0. iHighScore
		// itself is not updated here.
		if(iScore >= iHighScore && iScore != 0)
		{
			m_HighscoreObject.SetActive(true);
			m_EndEffectObject.SetActive(true);
			m_BestscoreObject.SetActive(false);
			PlayerPrefs.SetInt("HIGHSCORE", (int)iScore);
		}
		else
		{
			m_BestscoreObject.SetActive(true);
			lblBestScore.text = strBestScore + string.Empty + iHighScore;
		}
		
		// In Japan, counter 1 does nothing and counter 2 shows a full-screen ad and resets to 0;
		// elsewhere the threshold is 1. The test is for equality, so the counter has to start
		// below the threshold.
		iShowAd++;
        int iViewAd = 2;
        if (!this.bForJapan) iViewAd = 1;
        if (iShowAd == iViewAd)
        {
            ShowFullAd();
            iShowAd = 0;
        }
	}

	public void HideBanner() {
		if(bPremium)
			return;
        // Hides whatever the current state names, then advances the state, so the next ShowBanner
        // uses the next network.
        if (this.banner_state == BannerState.ADMOB) {
			SA_Singleton<UM_AdManager>.instance.DestroyBanner(iBannerID);
        } else if (this.banner_state == BannerState.NEND) {
            if (this.m_NendBanner != null) {
                m_NendBanner.Destroy();
            }
        } else if (this.banner_state == BannerState.IMOBILE) {
            Debug.Log("HideBanner IMobile: " + iMobileAd);
            IMobileSdkAdsUnityPlugin.setVisibility(iMobileAd, false);
        } else if (this.banner_state == BannerState.AMOAD) {
            AMoAdUnityPlugin.Hide(AMOAD_ANDROID_BANNER_SID);
        }

        if (this.banner_state == BannerState.NEND) {
            this.banner_state = BannerState.IMOBILE;
        } else if (this.banner_state == BannerState.IMOBILE) {
                this.banner_state = BannerState.AMOAD;
        } else if (this.banner_state == BannerState.AMOAD) {
            this.banner_state = BannerState.ADMOB;
        } else if (this.banner_state == BannerState.ADMOB) {
            this.banner_state = BannerState.NEND;
        }
	}

    // 矩形広告は常に表示するため、ローテーションさせる
	public void HideRectAd() {
		if(this.bPremium)
			return;
        // NEND is only hidden here, while HideBanner destroys its banner.
        if (this.rect_ad_state == RectAdState.ADMOB) {
			SA_Singleton<UM_AdManager>.instance.DestroyBanner(this.iBannerID);
        } else if (this.rect_ad_state == RectAdState.NEND) {
            if (m_NendBanner != null) {
                m_NendBanner.Hide();
            }
        } else if (this.rect_ad_state == RectAdState.FIVE) {
            if (this.m_FiveBanner != null) {
                m_FiveBanner.Remove();
            }
        } else if (this.rect_ad_state == RectAdState.IMOBILE) {
            Debug.Log("HideRectAd IMobile: " + iMobileAd);
            IMobileSdkAdsUnityPlugin.setVisibility(iMobileAd, false);
        }

        // ShowRectangleAd resets this state to ADMOB outside Japan, so the rotation only changes
        // the network in Japan.
        if (this.rect_ad_state == RectAdState.ADMOB) {
            this.rect_ad_state = RectAdState.FIVE;
        } else if (this.rect_ad_state == RectAdState.FIVE) {
            this.rect_ad_state = RectAdState.NEND;
        } else if (this.rect_ad_state == RectAdState.NEND) {
            this.rect_ad_state = RectAdState.IMOBILE;
        } else if (this.rect_ad_state == RectAdState.IMOBILE) {
            this.rect_ad_state = RectAdState.ADMOB;
        }
	}

	public void ShowBanner() {
		if(bPremium)
			return;
        // The state advanced by HideBanner is overwritten here, so only ADMOB banners appear
        // outside Japan.
        if (!this.bForJapan) {
            this.banner_state = BannerState.ADMOB;
        }
        if (this.banner_state == BannerState.ADMOB) {
            // The returned id replaces any rectangle ad id still held in iBannerID.
            iBannerID = SA_Singleton<UM_AdManager>.instance.CreateAdBanner(TextAnchor.LowerCenter);
        } else if (this.banner_state == BannerState.NEND) {
            m_NendBanner = NendUtils.GetBannerComponent("NendAdBanner");
            m_NendBanner.Show();
        } else if (this.banner_state == BannerState.IMOBILE) {
			// 320x50
			iMobileAd = IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_BANNER_ID, IMobileSdkAdsUnityPlugin.AdType.Banner320, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, true);
            Debug.Log("ShowBanner IMobile: " + iMobileAd);
        } else if (this.banner_state == BannerState.AMOAD) {
            AMoAdUnityPlugin.Show(AMOAD_ANDROID_BANNER_SID);
        }
	}

	public void ShowRectangleAd() {
		if(bPremium)
			return;
        if (!this.bForJapan) {
            this.rect_ad_state = RectAdState.ADMOB;
        }
        if (this.rect_ad_state == RectAdState.ADMOB) {
			iBannerID = SA_Singleton<UM_AdManager>.instance.CreateRectAd(TextAnchor.LowerCenter);
        } else if (this.rect_ad_state == RectAdState.NEND) {
            m_NendBanner = NendUtils.GetBannerComponent("NendRectAd");
            m_NendBanner.Show();
        } else if (this.rect_ad_state == RectAdState.FIVE) {
            // Sound stays off, and the ad below takes the shorter screen side as its width, for
            // example 1080 on a 1080x1920 screen in either orientation.
            FiveAd.EnableSound(false);
            // 320x180
            m_FiveBanner = new FiveAdW320H180(FIVE_ANDROID_RECT_AD_ID, System.Math.Min(Screen.width, Screen.height));
            // The ad is placed once its load has ended, if it is playable.
            m_FiveBanner.SetListener(new FiveListener(() => {
            // The callback reads the m_FiveBanner field when it runs, so a second call made before
            // the load ends makes it check the newer ad. Placement centres it: with screen width
            // 1080 and ad width 1080, x is 540 - 540 = 0, and y is the screen height minus the ad
            // height.
            if (m_FiveBanner.GetState() == FiveAdState.PLAYABLE) {
                m_FiveBanner.Add(Screen.width / 2 - (m_FiveBanner.GetWidth() / 2), Screen.height - m_FiveBanner.GetHeight());
            }
            }));
            m_FiveBanner.LoadAd();
        } else if (this.rect_ad_state == RectAdState.IMOBILE) {
            // 348x100
            iMobileAd = IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_RECT_AD_ID, IMobileSdkAdsUnityPlugin.AdType.MediumRectangle, IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER, IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM, false);
            Debug.Log("ShowRectangleAd IMobile: " + iMobileAd);
        }
	}

    public FiveAdW320H180 m_FiveBanner;
	/// <summary>
	/// Tries the network named by full_banner_state, then advances the state whether or not an ad
	/// appeared.
	/// </summary>
	public void ShowFullAd () {
        Debug.Log("ShowFullAd");
		if(bPremium)
			return;
        if (this.full_banner_state == FullBannerState.ADMOB) {
            SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        } else if (this.full_banner_state == FullBannerState.NEND) {
            // The ad is shown from the load callback, not here. That handler unsubscribes itself
            // whether the load succeeds or fails.
            NendAdInterstitial.Instance.AdLoaded += new System.EventHandler<NendUnityPlugin.AD.NendAdInterstitialLoadEventArgs>(OnFinishLoadInterstitialAd);
            StartCoroutine(LoadNendInterstitialAd());
        } else if (this.full_banner_state == FullBannerState.FIVE) {
            FiveAd.EnableSound(true);
            FiveAdInterstitial fiveAd = new FiveAdInterstitial(FIVE_ANDROID_FULL_AD_ID);
            // The ad is shown once its load has ended.
            fiveAd.SetListener(new FiveListener(() => {
            // fiveAd is a local variable, so each call's callback checks its own ad, unlike the
            // rectangle callback, which reads the shared field.
            if(fiveAd.GetState() == FiveAdState.PLAYABLE) {
                if(fiveAd.Show()) {
                    Debug.Log("success");
                }
            }else {
                Debug.Log("Not Ready");
            }
            }));
            fiveAd.LoadAd();
        } else if (this.full_banner_state == FullBannerState.IMOBILE) {
            IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_FULL_AD_ID);
        } else if (this.full_banner_state == FullBannerState.CHARTBOOST) {
            // Here and in the two branches below, readiness is only logged, and the show call runs
            // either way.
            Debug.Log("CHARTBOOST: " + Chartboost.hasInterstitial(CBLocation.Default));
            Chartboost.showInterstitial(CBLocation.Default);
        } else if (this.full_banner_state == FullBannerState.APPLOVIN) {
            Debug.Log("APPLOVIN: " + AppLovin.HasPreloadedInterstitial());
            AppLovin.ShowInterstitial();
        } else if (this.full_banner_state == FullBannerState.AMOAD) {
            Debug.Log("AMOAD: " + AMoAdUnityPlugin.IsLoadedInterstitialAd(AMOAD_ANDROID_FULL_AD_SID));
            AMoAdUnityPlugin.ShowInterstitialAd(AMOAD_ANDROID_FULL_AD_SID);
        }

        // Starting from the IMOBILE default, the Japan order is IMOBILE, FIVE, ADMOB, NEND, then
        // FIVE, ADMOB, NEND again. AMOAD, if set, leads to ADMOB, while CHARTBOOST and APPLOVIN
        // have no step and stay as they are.
        if (this.bForJapan) {
            if (this.full_banner_state == FullBannerState.IMOBILE) {
                this.full_banner_state = FullBannerState.FIVE;
            } else if (this.full_banner_state == FullBannerState.FIVE) {
                this.full_banner_state = FullBannerState.ADMOB;
            } else if (this.full_banner_state == FullBannerState.AMOAD) {
                this.full_banner_state = FullBannerState.ADMOB;
            } else if (this.full_banner_state == FullBannerState.ADMOB) {
                this.full_banner_state = FullBannerState.NEND;
            } else if (this.full_banner_state == FullBannerState.NEND) {
                this.full_banner_state = FullBannerState.FIVE;
            }
        } else {
            // Outside Japan only ADMOB, APPLOVIN and CHARTBOOST rotate; any other state, including
            // the IMOBILE default, is not advanced.
            if (this.full_banner_state == FullBannerState.ADMOB) {
                this.full_banner_state = FullBannerState.APPLOVIN;
            } else if (this.full_banner_state == FullBannerState.APPLOVIN) {
                this.full_banner_state = FullBannerState.CHARTBOOST;
            } else if (this.full_banner_state == FullBannerState.CHARTBOOST) {
                this.full_banner_state = FullBannerState.ADMOB;
            }
        }
	}


    /// <summary>
    /// Yields once before loading, so Load runs in a later coroutine step, after ShowFullAd has
    /// subscribed the handler and returned.
    /// </summary>
    private IEnumerator LoadNendInterstitialAd()
    {
        string apiKey = NEND_ANDROID_FULL_AD_API_KEY;
        string spotId = NEND_ANDROID_FULL_AD_SPOT_ID;
        yield return new WaitForSeconds(0f);
        NendAdInterstitial.Instance.Load(apiKey, spotId);
    }
    
    /// <summary>
    /// インタースティシャル広告ロード完了時の処理
    /// </summary>
    /// <param name='sender'>
    /// イベント発生源
    /// </param>
    /// <param name='args'>
    /// 通知される情報 <see cref="NendUnityPlugin.AD.NendAdInterstitialLoadEventArgs" />
    /// </param>
    public void OnFinishLoadInterstitialAd(object sender, NendAdInterstitialLoadEventArgs args)
    {
        NendAdInterstitialStatusCode statusCode = args.StatusCode;
        // Any status other than SUCCESS is treated as a failure. Each NEND ShowFullAd adds the
        // handler again, so a subscription left in place would run the handler, and Show, once per
        // subscriber.
        switch (statusCode)
        {
            // 広告の取得成功
            case NendAdInterstitialStatusCode.SUCCESS:
                Debug.Log(">> OnFinishLoadInterstitialAd: SUCCESS");
                // イベントの登録解除
                NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
                // 取得した広告を表示
                NendAdInterstitial.Instance.Show();
                break;
            // エラー発生
            default:
                Debug.Log(">> OnFinishLoadInterstitialAd: FAILURE");
                NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
                break;
        }
    }

}
