/*
 * A persistent singleton that saves first-run defaults in PlayerPrefs, sets up Android AdMob
 * banner, interstitial and rewarded video units, and adds XP when a rewarded video closes. Awake
 * keeps only the first instance across scene loads. Start sets the unit IDs, subscribes the event
 * handlers, preloads both ad types, creates a bottom banner and resets the daily reward count when
 * the date changes. The handlers keep the readiness flags current and request a fresh ad after a
 * close or a failure. The public static fields reward and TotalXPReward are the values callers
 * read and set.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;


/// <summary>
/// Demo script shows how to init and how to work with banners, interestisials and rewarded video
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	
	private const string MY_BANNERS_AD_UNIT_ID       = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

	private const string MY_REWARDED_VIDEO_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/ZZZZZZZZZZ";
    /// <summary>
    /// Rewarded videos left for the day: Start puts it back to 3 when the saved date is not today,
    /// and each closed rewarded video lowers it by one.
    /// </summary>
    public static int reward = 3;

    public static bool adscheck;

    private GoogleMobileAdBanner banner;
	private bool IsInterstisialsAdReady    = false;


	
	private bool IsRewardedVideoAdReady = false;
		/// <summary>
		/// Found on a child in Awake; Show_R and CloseTry cross-fade its clips, so without a child
		/// Animation those calls throw.
		/// </summary>
		private UnityEngine.Animation TryAgain;

    /// <summary>
    /// Read when a rewarded video closes, so it must be set before the video is shown.
    /// </summary>
    public static int TotalXPReward;

    private static GoogleMobileAdsDemoScript instance = null;

    private bool ShowAddExit = true;
    private bool BannerShow = true;

    // Game Instance Singleton
    public static GoogleMobileAdsDemoScript Instance
    {
        get
        {
            return instance;
        }
    }

    void OnEnable()
    {
        PlayerPrefs.SetInt("RateAlert", 0);
        PlayerPrefs.SetInt("OneTimeSound", 0);
        PlayerPrefs.SetInt("GameRunning", 0);


    }

    void Awake()
    {
      
        TryAgain = GetComponentInChildren<UnityEngine.Animation>();

        // A second copy, such as one in a reloaded scene, destroys itself before any setup, so the
        // defaults and the ad setup run only once.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        DontDestroyOnLoad(gameObject);
        // GetInt returns 0 for a missing key, so this block runs until FirstTime is written with a
        // nonzero value at its end.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            for (int map = 1; map <= 3; map++)
            {
                PlayerPrefs.SetInt("Map" + map + "RouteUnlock", 1);
                PlayerPrefs.SetInt("Current_Level", 1);

            }
            PlayerPrefs.SetInt("Bus_0Lock", 1);
            PlayerPrefs.SetInt("Bus_1Lock", 0);
            PlayerPrefs.SetInt("Bus_2Lock", 0);
            PlayerPrefs.SetInt("Bus_3Lock", 0);
            PlayerPrefs.SetInt("Taxi_0Lock", 1);
            PlayerPrefs.SetInt("Taxi_1Lock", 1);
            PlayerPrefs.SetInt("Total_XP", 0);

            PlayerPrefs.SetInt("FirstTime", 123456);
            PlayerPrefs.SetInt("Tranmission", 1);
            PlayerPrefs.SetInt("MeterUnit", 1);
        }

    }



    void Start()
    {
        // Init
        AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);
		// The unit IDs are set before the loads at the end of Start request any ads.
		AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

		// set reward ad ID
		AndroidAdMobController.Instance.SetRewardedVideoAdUnitID(MY_REWARDED_VIDEO_AD_UNIT_ID);
		// subscribe on interestisial add events
		AndroidAdMob.Client.OnInterstitialLoaded +=  OnInterstisialsLoaded;
		AndroidAdMob.Client.OnInterstitialOpened +=  OnInterstisialsOpen;
		AndroidAdMob.Client.OnInterstitialClosed += OnInterstisialsClosed;
		AndroidAdMob.Client.OnInterstitialFailedLoading += OnInterstisialsFailedLoading;
		AndroidAdMob.Client.OnInterstitialLeftApplication += OnInterstisialsLeftApplication;



		// subscribe on rewarded add events
		
		AndroidAdMobController.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
		AndroidAdMobController.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
		AndroidAdMobController.Instance.OnRewardedVideoAdLeftApplication += HandleOnRewardedVideoAdLeftApplication;
		AndroidAdMobController.Instance.OnRewardedVideoStarted += HandleOnRewardedVideoAdStarted;

		// load free ads
		LoadInterstitialAd();
		LoadRewardedVideoAd();

        // The banner's visibility after loading follows BannerShow through BannerOpen.
        SmartBottom();
        System.DateTime date = System.DateTime.Today;
        // Today's short-date string, formatted in the current culture, is compared with the saved
        // one, and a missing LastDate never matches. For example, a first launch sets reward to 3
        // and saves today's string.
        if (PlayerPrefs.GetString("LastDate") != date.ToString("d"))
        {
            reward = 3;
            PlayerPrefs.SetString("LastDate", date.ToString("d"));
        }
    }

    public void RateUsLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.parkingsimulator");
    }
    public void MoreGamesLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    void Update()
    {
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("RateAlert", 0);
        PlayerPrefs.SetInt("OneTimeSound", 0);
        PlayerPrefs.SetInt("GameRunning", 0);
    }


    // ------------------------------------------
    // Interstisial Ads
    // ------------------------------------------

    private void StartInterstitialAd() {
        AndroidAdMob.Client.StartInterstitialAd ();
    }

    private void LoadInterstitialAd() {
        AndroidAdMob.Client.LoadInterstitialAd ();
    }

    /// <summary>
    /// Shows the ad and asks for the next one at once, without checking IsInterstisialsAdReady.
    /// </summary>
    public void Show_I()
    {
        AndroidAdMob.Client.ShowInterstitialAd();
        LoadInterstitialAd ();
    }



	// ------------------------------------------
	// Rewarded Video  Ads
	// ------------------------------------------
	private void LoadRewardedVideoAd() {
		AndroidAdMobController.Instance.LoadRewardedVideo ();
	}

	public void Show_R()
	{
		// When no video is ready, it requests one and opens the NoNetOpen animation, which
		// CloseTry dismisses.
		if(IsRewardedVideoAdReady)
		{
            AndroidAdMobController.Instance.ShowRewardedVideo();
            LoadRewardedVideoAd();
        }
		else
		{
            LoadRewardedVideoAd();
            TryAgain.CrossFade("NoNetOpen");
        }
    }


	
	public void CloseTry()
	{
		TryAgain.CrossFade("NoNetClose");
	}

    // ------------------------------------------
    // Smart Banner Ads
    // ------------------------------------------

    public void SmartTOP()
    {
        banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
    }

    /// <summary>
    /// Only this banner subscribes to OnLoadedAction. A banner from SmartTOP replaces the field
    /// without that link to BannerShow.
    /// </summary>
    public void SmartBottom()
    {
        banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        banner.OnLoadedAction += BannerOpen;
    }

    /// <summary>
    /// Acts on the banner field, not on the Banner argument.
    /// </summary>
    public void BannerOpen(GoogleMobileAdBanner Banner)
    {
        if (!BannerShow)
        {
            banner.Hide();
        }
        else
        {
            banner.Show();
        }
    }
    /// <summary>
    /// BannerShow keeps the choice, so a banner that finishes loading later stays hidden.
    /// </summary>
    public void HideBannerAds()
    {
        banner.Hide();
        BannerShow = false;
    }

    public void ShowBannerAds()
    {
        banner.Show();
        BannerShow = true;
    }

    private void RefreshBanner()
    {
        banner.Refresh();
    }

    /// <summary>
    /// Afterwards banner is null, so a new banner must be created before Hide, Show or Refresh are
    /// called.
    /// </summary>
    private void DestroyBanner()
    {
        AndroidAdMob.Client.DestroyBanner(banner.id);
        banner = null;
    }

    // ------------------------------------------
    // Interstisial Events Handlers
    // ------------------------------------------
    void OnInterstisialsLoaded()  {
        IsInterstisialsAdReady = true;
    }

    void OnInterstisialsOpen()  {
        IsInterstisialsAdReady = false;
    }

    void OnInterstisialsClosed()  {
        LoadInterstitialAd();
    }

    void OnInterstisialsFailedLoading()  {
        LoadInterstitialAd();
    }

    void OnInterstisialsLeftApplication()  {
        LoadInterstitialAd();
    }
    // ------------------------------------------
	// Rewarded Video Event Handlers
	// ------------------------------------------
	void HandleOnRewardedVideoAdClosed()  {
        // For example, a Total_XP of 1200 and a TotalXPReward of 300 give 1500, and reward drops
        // from 3 to 2.
        PlayerPrefs.SetInt("Total_XP", PlayerPrefs.GetInt("Total_XP") + TotalXPReward);
        reward--;
        // Splash shows the new total and PlayArea shows only this video's reward. In "#,#", 1500
        // becomes "1,500" where the culture separator is a comma, and 0 becomes empty text.
        if (FindObjectOfType<Splash>())
        {
            FindObjectOfType<Splash>().XPTxt.text = PlayerPrefs.GetInt("Total_XP").ToString("#,#");
        }
        else if (FindObjectOfType<PlayArea>())
        {
            FindObjectOfType<PlayArea>().TotalXpTxt.text = TotalXPReward.ToString("#,#");
        }
        
        // Clears readiness so Show_R waits for HandleOnRewardedVideoLoaded after the new request.
        IsRewardedVideoAdReady = false;
		LoadRewardedVideoAd();
	}

	void HandleOnRewardedVideoLoaded()  {
		IsRewardedVideoAdReady = true;
	}

	void HandleOnRewardedVideoAdFailedToLoad()  {
		LoadRewardedVideoAd();
	}

	void HandleOnRewardedVideoAdLeftApplication()  {
		LoadRewardedVideoAd();
	}

	void HandleOnRewardedVideoAdStarted()  {
	}



}
