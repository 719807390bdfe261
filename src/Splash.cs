/*
 * Runs the main menu: it restores saved settings into the menu widgets, lets the player browse and
 * buy buses or taxis, change settings, and pick a mode, weather, map and route. All state lives in
 * PlayerPrefs keys. Start reads them into labels and sprites, button handlers write them back, and
 * the map and route handlers store the final choices before loading the scene named Loading.
 * Panels open and close through named animation clips and tweens. Whether a panel is open is read
 * back from the transform values those clips change. The bus and taxi views share one index-driven
 * display path, ShowBus or ShowTaxi, which every browse, toggle and purchase goes through.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using I2.Loc;
public class Splash : MonoBehaviour
{
    /// <summary>
    /// Cache for the settings object, filled on first use by the RCCSettings property.
    /// </summary>
    RCC_Settings RCCSettingsInstance;
    /// <summary>
    /// Looks up RCC_Settings.Instance only while the cache is null, so repeated gear changes reuse
    /// one reference.
    /// </summary>
    RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null)
                RCCSettingsInstance = RCC_Settings.Instance;

            return RCCSettingsInstance;
        }
    }
    public UILabel XPTxt, HRTxt, KMTxt, LevelNoTxt, TransmissionTxt, LanguageTxt;
    public UILabel HPPowerTxt, TorqueTxt, PassengerTxt, BusXPTxt, ChooseBusTaxi;
    public Animation SplashAnim, ExitAnim, StatsAnim;
    public Text[] ControllersTxt;
    public UISprite Arrow_Button;
    public Texture[] ArrowT;
    public UISprite Sterring_Button;
    public Texture[] SterringT;
    public UISprite Tilt_Button;
    public Texture[] TiltT;
    public UISprite Sound,M_OnOff;
    public Texture[] SoundT;
    public Texture[] M_OnoffT;
    public UISprite KMHimg;
    public UISprite MPHimg;
    public UISprite AutoStartImg;
    public RawImage[] SoundOn_Off;
    public GameObject UnlockBus, FBShareUnlock;
    public GameObject Buy;
    public GameObject SelectB, TaxiSelect;
    public GameObject AllUnlockB, BusDetail;
    /// <summary>
    /// Serializable so the per-map lock sprite arrays can be filled in the Inspector. Unity cannot
    /// serialize a jagged array directly.
    /// </summary>
    [System.Serializable]
    public class RouteLocks
    {
        public UISprite[] Locks;
    }
    /// <summary>
    /// One entry per map. SetRouteLocks and the route-button loops use entries 0 to 2, so at least
    /// three are needed, and the loops over j assume five locks each.
    /// </summary>
    public RouteLocks[] RoutesLocks;
    public Texture[] LockT;
    public RectTransform LeaderRect;
    public Slider mainSlider;
    public RectTransform ScrollMap;
    /// <summary>
    /// Target horizontal scroll for ScrollMap. The map arrows move it in steps of 660 between 0 and
    /// 1980, and Update eases the rect toward it.
    /// </summary>
    public float RTPos;
    public string[] LanguageNames;
    public GameObject[] Bus;
    /// <summary>
    /// Index into Bus. It is allowed to step one past either end, and ShowBus wraps it back into
    /// range.
    /// </summary>
    int CurrentBus;
    public GameObject[] Taxi;
    int CurrentTaxi;
    /// <summary>
    /// Stat and price tables. ShowBus indexes them with CurrentBus and ShowTaxi with CurrentTaxi,
    /// so each must be at least as long as both Bus and Taxi.
    /// </summary>
    public int[] HPPower,Torque,TotalPassenger,BusXP;
    Animation Anim;
    public Button FreeButton;
    public TweenScale wether,Map,EnoughCoin;
    void Start()
    {
        // Start resets the menu to the bus view on every load, because Choose_Bus_Taxi_Click
        // decides which view is showing from SelectVehical.
        Anim = GetComponent<Animation>();
        PlayerPrefs.SetInt("SelectVehical", 0);
        ChooseBusTaxi.text = "Bus";
        TaxiSelect.SetActive(false);
        // The saved language index must be a valid index into LanguageNames. The arrow handlers
        // keep it between 0 and 6.
        LanguageTxt.text = LanguageNames[PlayerPrefs.GetInt("Language")];
        ChanngeLanguage(PlayerPrefs.GetInt("Language"));
        ShowBus();
        SetRouteLocks();
        Application.targetFrameRate = 60;
        StartCoroutine("Hide_Ad");
        // A first-run check. FCheck stays 0 until this block runs, and then it is set to 50.
        int Match = PlayerPrefs.GetInt("FCheck");
        if (Match == 0)
        {
            // On first run, sound1 is still 0, so musicOnOff stops the music and sets allSound to
            // 1. The next lines put sound1 and soundImage back to 0. The allSound branch below
            // then finds OneTimeSound at 0, and VolumeONOFF starts the music again with the "on"
            // sprites.
            musicOnOff();
            PlayerPrefs.SetInt("FCheck",50);
            PlayerPrefs.SetInt("sound1", 0);

            PlayerPrefs.SetInt("soundImage", 0);
        }
        Time.timeScale = 1.0f;
        int a = PlayerPrefs.GetInt("allSound");
        // allSound is 1 once musicOnOff has run at least once. Until then, the sprites keep
        // whatever the scene set.
        if (a == 1)
        {
            if (PlayerPrefs.GetInt("OneTimeSound") == 0)
            {
                VolumeONOFF();
                PlayerPrefs.SetInt("OneTimeSound", 12345);
            }
            else
            {
                // After the one-time pass, only the sprites are restored from soundImage. Music
                // playback itself is not changed here.
                int v = PlayerPrefs.GetInt("soundImage");
                if (v == 1)
                {
                    Sound.spriteName = ("bt_blank");
                    M_OnOff.spriteName = ("bt_select");
                }
                else
                {
                    Sound.spriteName = ("bt_select");
                    M_OnOff.spriteName = ("bt_blank");
                }
            }
        }
        XPTxt.text = PlayerPrefs.GetInt("Total_XP").ToString();
        // The stored integer is divided by 10000 and shown with two decimals. For example, 25000
        // shows as "2.50".
        float Km = PlayerPrefs.GetInt("Total_KM") / 10000.0f;
        KMTxt.text = Km.ToString("F2");
        // Total_HR holds seconds. Whole hours and the minute component are shown, and minutes are
        // not padded, so 3725 seconds shows as "1.2".
        System.TimeSpan ts = System.TimeSpan.FromSeconds(PlayerPrefs.GetFloat("Total_HR"));
        int hours = (int)ts.TotalHours;
        int minutes = ts.Minutes;
        HRTxt.text = hours + "." + minutes;
        ControlleR();
        // Shows the saved unit as KMH leaves it (0 km/h, 1 mph) without flipping it.
        KMHimg.enabled = PlayerPrefs.GetInt("MeterUnit") == 0;
        MPHimg.enabled = PlayerPrefs.GetInt("MeterUnit") == 1;
        // Called a second time here. It resets every lock sprite from the saved unlock counts
        // again.
        SetRouteLocks();
        if (PlayerPrefs.GetInt("AutoStart") == 0)
        {
            AutoStartImg.enabled = true;
        }
        else
        {
            AutoStartImg.enabled = false;
        }
        // Any saved value other than 1 counts as manual. The branch writes back 0 or 1, so
        // TransmissionClick, which only handles 0 and 1, always finds a value it knows.
        if (PlayerPrefs.GetInt("Tranmission") == 1)
        {
            TransmissionTxt.text = "Auto";
            Localize Cur = TransmissionTxt.GetComponent<Localize>();
            Cur.SetTerm("AUTO");
            RCCSettings.useAutomaticGear = true;
            PlayerPrefs.SetInt("Tranmission", 1);
        }
        else
        {
            TransmissionTxt.text = "Manual";
            Localize Cur = TransmissionTxt.GetComponent<Localize>();
            Cur.SetTerm("Manual");
            RCCSettings.useAutomaticGear = false;
            PlayerPrefs.SetInt("Tranmission", 0);
        }
        // The saved sensitivity is applied before the listener is added. Loading it therefore does
        // not call ValueChangeCheck or write the value straight back.
        mainSlider.value = PlayerPrefs.GetFloat("Sensitivity");
        mainSlider.onValueChanged.AddListener(delegate { ValueChangeCheck(); });
        FBShareUnlock.SetActive(false);
    }
    public void Watch_Video_Click()
    {
        GameObject Add = GameObject.Find("Add");
        if (Add)
        {
            GoogleMobileAdsDemoScript Script = Add.GetComponent<GoogleMobileAdsDemoScript>();
            // The static reward amount is set on GoogleMobileAdsDemoScript before Show_R is
            // called. Nothing happens if no object named "Add" is in the scene.
            GoogleMobileAdsDemoScript.TotalXPReward = 500;
            Script.Show_R();
        }
    }
    IEnumerator CheckInternetConnection()
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error == null)
        {
            GameObject Add = GameObject.Find("Add");
            if (Add)
            {
                GoogleMobileAdsDemoScript Script = Add.GetComponent<GoogleMobileAdsDemoScript>();
            }

        }
        else
        {
            // no internet connection
            SplashAnim.CrossFade("Nointopen");
        }
        StopCoroutine("CheckInternetConnection");
    }
    IEnumerator FreebuttonF()
    {
        // Re-enables FreeButton ten seconds after the coroutine starts.
        yield return new WaitForSeconds(10.0f);
        FreeButton.interactable = true;
        StopCoroutine("FreebuttonF");
    }
    public void Ok_NoInt()
    {
        SplashAnim.CrossFade("nointclose");
    }

    /// <summary>
    /// For each of maps 1 to 3, every lock sprite is shown first, then the first N are hidden,
    /// where N is the saved Map{i}RouteUnlock count. For example, Map2RouteUnlock = 3 hides locks 0
    /// to 2 of entry 1 and leaves the rest visible. N must not exceed that map's Locks length,
    /// because the count is used as an index directly.
    /// </summary>
    void SetRouteLocks()
    {
        for (int i = 1; i < 4; i++)
        {
            for (int MapRouteNo = 1; MapRouteNo <= RoutesLocks[i - 1].Locks.Length; MapRouteNo++)
            {
                RoutesLocks[i - 1].Locks[MapRouteNo - 1].enabled = true;
            }
            for (int MapRouteNo = 1; MapRouteNo <= PlayerPrefs.GetInt("Map" + i + "RouteUnlock"); MapRouteNo++)
            {
                RoutesLocks[i - 1].Locks[MapRouteNo - 1].enabled = false;
            }
        }
    }
    /// <summary>
    /// Toggles music on sound1. 0 means it is playing, so a click stops it and stores 1, and the
    /// reverse restarts it. soundImage mirrors sound1 for the sprite restore in Start. allSound is
    /// set to 1 either way. An object named "forSound" with a BGSound component must exist, because
    /// it is not null-checked here.
    /// </summary>
    public void musicOnOff()
    {
        int a = PlayerPrefs.GetInt("sound1");
        if (a == 0)
        {
            GameObject BGSoundObj = GameObject.Find("forSound");
            BGSound objBGSound = BGSoundObj.GetComponent<BGSound>();
            objBGSound.bgStop();
            objBGSound.playAreaStop();
            Sound.spriteName = ("bt_blank");
            M_OnOff.spriteName = ("bt_select");
            PlayerPrefs.SetInt("sound1", 1);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 1);
        }
        else
        {
            GameObject BGSoundObj = GameObject.Find("forSound");
            BGSound objBGSound = BGSoundObj.GetComponent<BGSound>();
            objBGSound.bgPlay();
            objBGSound.playAreaStop();
            Sound.spriteName = ("bt_select");
            M_OnOff.spriteName = ("bt_blank");
            PlayerPrefs.SetInt("sound1", 0);
            PlayerPrefs.SetInt("allSound", 1);
            PlayerPrefs.SetInt("soundImage", 0);
        }
    }
    /// <summary>
    /// Applies the saved soundImage state without toggling or saving anything. Both branches force
    /// the background volume to 1 before playing or stopping.
    /// </summary>
    public void VolumeONOFF()
    {
        int a = PlayerPrefs.GetInt("soundImage");
        if (a != 1)
        {
            GameObject BGSoundObj = GameObject.Find("forSound");
            BGSound objBGSound = BGSoundObj.GetComponent<BGSound>();
            objBGSound.BackGroundSound.volume = 1;
            objBGSound.bgPlay();
            objBGSound.playAreaStop();
            Sound.spriteName = ("bt_select");
            M_OnOff.spriteName = ("bt_blank");
        }
        else
        {
            GameObject BGSoundObj = GameObject.Find("forSound");
            BGSound objBGSound = BGSoundObj.GetComponent<BGSound>();
            objBGSound.BackGroundSound.volume = 1;
            objBGSound.bgStop();
            objBGSound.playAreaStop();
            Sound.spriteName = ("bt_blank");
            M_OnOff.spriteName = ("bt_select");
        }
    }

    void ClickSound()
    {
        // Plays the button effect only when the "forSound" object is present, so buttons still
        // work in a scene without it.
        GameObject playSound = GameObject.Find("forSound");
        if (playSound)
        {
            BGSound SoundScript = playSound.GetComponent<BGSound>();
            SoundScript.BTEffect();
        }
    }

    void Update()
    {
        // XP is re-read from PlayerPrefs every frame, so balance changes made anywhere show up at
        // once. It also replaces the formatted text that Buy_Bus writes.
        XPTxt.text = PlayerPrefs.GetInt("Total_XP").ToString();
        // Lerping with Time.deltaTime * 3 covers about 5% of the remaining gap per frame at 60
        // fps. The scroll eases out instead of moving at a fixed speed. Both offsets get the same
        // target, so the rect slides without changing width.
        ScrollMap.offsetMin = Vector2.Lerp(ScrollMap.offsetMin, new Vector2(-RTPos, 0), Time.deltaTime * 3.0f);
        ScrollMap.offsetMax = Vector2.Lerp(ScrollMap.offsetMax, new Vector2(-RTPos, 0), Time.deltaTime * 3.0f);
        // The controller sprites are refreshed each frame from the Controller key.
        ControlleR();        
    }
    public void Free_Mode()
    {
        ClickSound();
        // Mode 0 is free mode. BusSelectClick and TaxisSelectClick read it to open the weather
        // tween instead of the map.
        PlayerPrefs.SetInt("Mode", 0);
        SplashAnim.CrossFade("BusOpen");
        Anim["MainCamera"].speed = 1;
        Anim.CrossFade("MainCamera");
        for (int i = 1; i < 4; i++)
        {
            // The UIButton three parents above each map's first lock sprite is enabled in free
            // mode. Career_Mode disables it.
            RoutesLocks[i - 1].Locks[0].transform.parent.parent.parent.GetComponent<UIButton>().enabled = true;
        }
        GameObject ad = GameObject.Find("Add");
        if (ad)
        {
            GoogleMobileAdsDemoScript adscript = ad.GetComponent<GoogleMobileAdsDemoScript>();
            adscript.ShowBannerAds();
        }
        // The camera clip is reset to forward speed and cross-faded a second time after the banner
        // call.
        Anim["MainCamera"].speed = 1;
        Anim.CrossFade("MainCamera");
    }
    public void Career_Mode()
    {
        ClickSound();
        // Mode 1 is career mode. The select buttons then open the route map, and route access is
        // gated by the unlock counts.
        PlayerPrefs.SetInt("Mode", 1);
        SplashAnim.CrossFade("BusOpen");
        for (int i = 1; i < 4; i++)
        {
            RoutesLocks[i - 1].Locks[0].transform.parent.parent.parent.GetComponent<UIButton>().enabled = false;
        }
        GameObject ad = GameObject.Find("Add");
        if (ad)
        {
            GoogleMobileAdsDemoScript adscript = ad.GetComponent<GoogleMobileAdsDemoScript>();
            adscript.ShowBannerAds();
        }
        Anim["MainCamera"].speed = 1;
        Anim.CrossFade("MainCamera");
    }

    public void BackClick()
    {
        ClickSound();
        SplashAnim.CrossFade("BusClose");
        FBShareUnlock.SetActive(false);
        UnlockBus.SetActive(false);
        // Plays the camera clip backward. The time is moved to the clip's end first, so the
        // reverse playback has something to run through and does not stop at 0 at once.
        Anim["MainCamera"].speed = -0.8f;
        Anim["MainCamera"].time = Anim["MainCamera"].length;
        Anim.CrossFade("MainCamera");
        GameObject ad = GameObject.Find("Add");
        if (ad)
        {
            GoogleMobileAdsDemoScript adscript = ad.GetComponent<GoogleMobileAdsDemoScript>();
            adscript.HideBannerAds();
        }
    }
    public void SettingClick()
    {
        ClickSound();
        // A stats panel scale above 0.5, or an exit panel pivot below 1, is taken to mean that
        // panel is open. Each open one is closed before settings open.
        if (LeaderRect.localScale.y > 0.5f)
        {
            StatsAnim.CrossFade("StatsClose");
        }
        if (ExitAnim.GetComponent<RectTransform>().pivot.y < 1.0f)
        {
            ExitAnim.CrossFade("ExitClose");
        }
        SplashAnim.CrossFade("SettingOpen");
    }
    public void SettingDoneClick()
    {
        ClickSound();
        SplashAnim.CrossFade("SettingClose");
    }
    public void ControlleR()
    {
        // Controller 0 is steering, 1 is arrows and 2 is tilt. Any other value leaves the sprites
        // unchanged.
        int ID = PlayerPrefs.GetInt("Controller");
        if (ID == 0)
        {
            Sterring_Button.spriteName = ("steering_select");
            Arrow_Button.spriteName = ("arrow");
            Tilt_Button.spriteName = ("tilt");
        }
        else if (ID == 1)
        {
            Sterring_Button.spriteName = ("steering");
            Arrow_Button.spriteName = ("arrow_select");
            Tilt_Button.spriteName = ("tilt");
        }
        else if (ID == 2)
        {
            Sterring_Button.spriteName = ("steering");
            Arrow_Button.spriteName = ("arrow");
            Tilt_Button.spriteName = ("tilt_select");
        }
    }

    /// <summary>
    /// The three controller handlers set the sprites and save the choice directly. Unlike most
    /// handlers, they play no click sound.
    /// </summary>
    public void Arrow_Click()
    {
        Sterring_Button.spriteName = ("steering");
        Arrow_Button.spriteName = ("arrow_select");
        Tilt_Button.spriteName = ("tilt");
        PlayerPrefs.SetInt("Controller", 1);
    }
    public void Sterring_Click()
    {
        Sterring_Button.spriteName = ("steering_select");
        Arrow_Button.spriteName = ("arrow");
        Tilt_Button.spriteName = ("tilt");
        PlayerPrefs.SetInt("Controller", 0);
    }
    public void Tilt_Click()
    {
        Sterring_Button.spriteName = ("steering");
        Arrow_Button.spriteName = ("arrow");
        Tilt_Button.spriteName = ("tilt_select");
        PlayerPrefs.SetInt("Controller", 2);
    }
    public void KMH()
    {
        ClickSound();
        // Toggles MeterUnit between 0 (KMH image) and 1 (MPH image). A saved value other than 0 or
        // 1 matches neither branch and is never changed by clicking.
        if (PlayerPrefs.GetInt("MeterUnit") == 1)
        {
            KMHimg.enabled = true;
            MPHimg.enabled = false;
            PlayerPrefs.SetInt("MeterUnit", 0);
        }
        else if (PlayerPrefs.GetInt("MeterUnit") == 0)
        {
            KMHimg.enabled = false;
            MPHimg.enabled = true;
            PlayerPrefs.SetInt("MeterUnit", 1);
        }
    }
    public void AutoStartClick()
    {
        ClickSound();
        // AutoStart 0 shows AutoStartImg and 1 hides it, matching how Start restores it.
        if (PlayerPrefs.GetInt("AutoStart") == 0)
        {
            AutoStartImg.enabled = false;
            PlayerPrefs.SetInt("AutoStart", 1);
        }
        else
        {
            AutoStartImg.enabled = true;
            PlayerPrefs.SetInt("AutoStart", 0);
        }
    }
    public void TransmissionClick()
    {
        ClickSound();
        // The pref is written before the settings object is updated. Both stay in step because
        // each branch writes the same choice to both.
        if (PlayerPrefs.GetInt("Tranmission") == 0)
        {
            TransmissionTxt.text = "Auto";
            Localize Cur = TransmissionTxt.GetComponent<Localize>();
            Cur.SetTerm("AUTO");
            PlayerPrefs.SetInt("Tranmission", 1);
            RCCSettings.useAutomaticGear = true;
        }
        else if (PlayerPrefs.GetInt("Tranmission") == 1)
        {
            TransmissionTxt.text = "Manual";
            Localize Cur = TransmissionTxt.GetComponent<Localize>();
            Cur.SetTerm("Manual");
            PlayerPrefs.SetInt("Tranmission", 0);
            RCCSettings.useAutomaticGear = false;
        }
    }

    public void Choose_Bus_Taxi_Click()
    {
        ClickSound();
        // SelectVehical 0 is the bus view and 1 is the taxi view. BusLeftClick, BusRightClick,
        // Buy_Bus and ShowFBBus all branch on it.
        if (PlayerPrefs.GetInt("SelectVehical") == 0)
        {
            ChooseBusTaxi.text = "Taxi";
            SelectB.SetActive(false);
            Localize Cur = ChooseBusTaxi.GetComponent<Localize>();
            Cur.SetTerm("Taxi");
            for (int i = 0; i < Bus.Length; i++)
            {
                Bus[i].SetActive(false);
            }
            TaxiSelect.SetActive(true);
            AllUnlockB.SetActive(false);
            BusDetail.SetActive(false);
            // Buy is hidden here, but ShowTaxi shows it again when the current taxi is still
            // locked.
            Buy.SetActive(false);
            ShowTaxi();
            PlayerPrefs.SetInt("SelectVehical", 1);
        }
        else if (PlayerPrefs.GetInt("SelectVehical") == 1)
        {
            ChooseBusTaxi.text = "Bus";
            Localize Cur = ChooseBusTaxi.GetComponent<Localize>();
            Cur.SetTerm("bus");
            for (int i = 0; i < Taxi.Length; i++)
            {
                Taxi[i].SetActive(false);
            }
            TaxiSelect.SetActive(false);
            SelectB.SetActive(true);
            AllUnlockB.SetActive(true);
            BusDetail.SetActive(true);
            ShowBus();
            PlayerPrefs.SetInt("SelectVehical", 0);
        }
    }
    public void LanguageLeftClick()
    {
        ClickSound();
        // The index is saved first and then clamped to 0, so it never goes negative. LanguageNames
        // must have an entry for each index from 0 to 6.
        PlayerPrefs.SetInt("Language", PlayerPrefs.GetInt("Language") - 1);
        if (PlayerPrefs.GetInt("Language") < 0)
        {
            PlayerPrefs.SetInt("Language", 0);
        }
        ChanngeLanguage(PlayerPrefs.GetInt("Language"));
        LanguageTxt.text = LanguageNames[PlayerPrefs.GetInt("Language")];
    }
    public void LanguageRightClick()
    {
        ClickSound();
        PlayerPrefs.SetInt("Language", PlayerPrefs.GetInt("Language") + 1);
        // Clamped to 6, the last code ChanngeLanguage knows. At index 6, a click writes 7 and then
        // puts it back to 6.
        if (PlayerPrefs.GetInt("Language") > 6)
        {
            PlayerPrefs.SetInt("Language", 6);
        }
        ChanngeLanguage(PlayerPrefs.GetInt("Language"));
        LanguageTxt.text = LanguageNames[PlayerPrefs.GetInt("Language")];
    }
    /// <summary>
    /// Maps the saved index to a language code for the localization manager. Any value outside 0 to
    /// 6 leaves the current language unchanged.
    /// </summary>
    void ChanngeLanguage(int temp)
    {
        if (temp == 0)
        {
            LocalizationManager.CurrentLanguageCode = "en";
        }
        else if (temp == 1)
        {
            LocalizationManager.CurrentLanguageCode = "zh-tw";
        }
        else if (temp == 2)
        {
            LocalizationManager.CurrentLanguageCode = "ko";
        }
        else if (temp == 3)
        {
            LocalizationManager.CurrentLanguageCode = "es";
        }
        else if (temp == 4)
        {
            LocalizationManager.CurrentLanguageCode = "ru";
        }
        else if (temp == 5)
        {
            LocalizationManager.CurrentLanguageCode = "ja";
        }
        else if (temp == 6)
        {
            LocalizationManager.CurrentLanguageCode = "ar";
        }
    }
    public void ValueChangeCheck()
    {
        PlayerPrefs.SetFloat("Sensitivity", mainSlider.value);
    }
    public void ExitClick()
    {
        ClickSound();
        // The stats panel is closed if it is open, then the exit panel is toggled. The open state
        // is read from the RectTransform pivot that the exit clips change.
        if (LeaderRect.localScale.y > 0.5f)
        {
            StatsAnim.CrossFade("StatsClose");
        }
        if (ExitAnim.GetComponent<RectTransform>().pivot.y < 1.0f)
        {
            ExitAnim.CrossFade("ExitClose");
        }
        else
        {
            ExitAnim.CrossFade("ExitOpen");
        }
    }
    public void ExitYesClick()
    {
        Application.Quit();
    }
    public void ExitNoClick()
    {
        ClickSound();
        ExitAnim.CrossFade("ExitClose");
    }

    public void BusLeftClick()
    {
        ClickSound();
        if (PlayerPrefs.GetInt("SelectVehical") == 0)
        {
            // The index may reach -1 here. ShowBus wraps it to the last bus.
            CurrentBus--;
            ShowBus();
        }
        else
        {
            CurrentTaxi--;
            ShowTaxi();
        }
    }
    public void BusRightClick()
    {
        ClickSound();
        if (PlayerPrefs.GetInt("SelectVehical") == 0)
        {
            // The index may reach Bus.Length here. ShowBus wraps it to 0.
            CurrentBus++;
            ShowBus();
        }
        else
        {
            CurrentTaxi++;
            ShowTaxi();
        }
    }
    void ShowBus()
    {
        // Wrap-around browsing. With four buses, stepping right from 3 gives 4 and becomes 0, and
        // stepping left from 0 gives -1 and becomes 3.
        if (CurrentBus > Bus.Length - 1)
        {
            CurrentBus = 0;
        }
        else if (CurrentBus < 0)
        {
            CurrentBus = Bus.Length - 1;
        }
        for (int i = 0; i < Bus.Length; i++)
        {
            Bus[i].SetActive(false);
        }
        // A "Bus_{n}Lock" value of 1 means the bus is owned, so Select shows. Otherwise Buy and
        // the unlock panel show.
        if (PlayerPrefs.GetInt("Bus_" + CurrentBus + "Lock") == 1)
        {
            UnlockBus.SetActive(false);
            FBShareUnlock.SetActive(false);
            SelectB.SetActive(true);
            Buy.SetActive(false);
        }
        else
        {
            SelectB.SetActive(false);
            Buy.SetActive(true);
            UnlockBus.SetActive(true);
            // Only the bus at index 1 offers the share unlock, which ShowFBBus grants.
            if (CurrentBus == 1)
            {
                FBShareUnlock.SetActive(true);
            }
            else
            {
                FBShareUnlock.SetActive(false);
            }
        }
        HPPowerTxt.text = HPPower[CurrentBus].ToString() + " HP";
        TorqueTxt.text = Torque[CurrentBus].ToString() + " NM";
        PassengerTxt.text = TotalPassenger[CurrentBus].ToString() + " P";
        BusXPTxt.text = BusXP[CurrentBus].ToString() + " XP";
        Bus[CurrentBus].SetActive(true);
        // The shown index is saved under "Bus_" every time, whether or not that bus is owned.
        PlayerPrefs.SetInt("Bus_", CurrentBus);
    }
    public void Buy_Bus()
    {
        ClickSound();
        // The price is the shown vehicle's BusXP value. XP is deducted before the lock key is set,
        // and nothing changes if the balance is short. In the taxi view the taxi is bought.
        bool taxi = PlayerPrefs.GetInt("SelectVehical") == 1;
        int Amt = BusXP[taxi ? CurrentTaxi : CurrentBus];
        // For example, with Total_XP 1200 and a price of 1000 for index 2, the balance becomes 200
        // and the key for index 2 is set to 1. With 900, only the EnoughCoin tween plays.
        if (PlayerPrefs.GetInt("Total_XP") >= Amt)
        {
            PlayerPrefs.SetInt("Total_XP", PlayerPrefs.GetInt("Total_XP") - Amt);
            PlayerPrefs.SetInt(taxi ? "Taxi_" + CurrentTaxi + "Lock" : "Bus_" + CurrentBus + "Lock", 1);
            SelectB.SetActive(!taxi);
            TaxiSelect.SetActive(taxi);
            Buy.SetActive(false);
            FBShareUnlock.SetActive(false);
            XPTxt.text = PlayerPrefs.GetInt("Total_XP").ToString("#,#");
        }
        else
        {
            EnoughCoin.PlayForward();
        }
    }
    public void Ok_Enough()
    {
        SplashAnim.CrossFade("EnoughClose");
    }
    public void ShowFBBus()
    {
        // Unlocks index 1 of whichever vehicle type is showing, the one ShowBus and ShowTaxi offer
        // this unlock for. The Select button is not shown until the view is refreshed.
        PlayerPrefs.SetInt(PlayerPrefs.GetInt("SelectVehical") == 1 ? "Taxi_1Lock" : "Bus_1Lock", 1);
        FBShareUnlock.SetActive(false);
    }
    public void BusSelectClick()
    {
        ClickSound();
        // In career mode, the parent of each of the first five locks on maps 1 to 3 is
        // re-activated before the map tween plays. The weather handlers deactivate them. In free
        // mode the weather tween opens instead.
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            for (int i = 1; i < 4; i++)
            {
                for (int j = 1; j < 6; j++)
                {
                    RoutesLocks[i - 1].Locks[j - 1].transform.parent.gameObject.SetActive(true);
                }
            }
            Map.PlayForward();
        }
        else
        {
            wether.PlayForward();
        }
    }
    void ShowTaxi()
    {
        // Same wrap-around as ShowBus, over the Taxi array.
        if (CurrentTaxi > Taxi.Length - 1)
        {
            CurrentTaxi = 0;
        }
        else if (CurrentTaxi < 0)
        {
            CurrentTaxi = Taxi.Length - 1;
        }
        for (int i = 0; i < Taxi.Length; i++)
        {
            Taxi[i].SetActive(false);
        }
        // Taxi ownership uses "Taxi_{n}Lock". The stats come from the same tables as buses,
        // indexed by the taxi number.
        if (PlayerPrefs.GetInt("Taxi_" + CurrentTaxi + "Lock") == 1)
        {
            UnlockBus.SetActive(false);
            FBShareUnlock.SetActive(false);
            TaxiSelect.SetActive(true);
            SelectB.SetActive(false);
            Buy.SetActive(false);
        }
        else
        {
            SelectB.SetActive(false);
            TaxiSelect.SetActive(false);
            Buy.SetActive(true);
            UnlockBus.SetActive(true);
            if (CurrentTaxi == 1)
            {
                FBShareUnlock.SetActive(true);
            }
            else
            {
                FBShareUnlock.SetActive(false);
            }
        }
        HPPowerTxt.text = HPPower[CurrentTaxi].ToString() + " HP";
        TorqueTxt.text = Torque[CurrentTaxi].ToString() + " NM";
        PassengerTxt.text = TotalPassenger[CurrentTaxi].ToString() + " P";
        BusXPTxt.text = BusXP[CurrentTaxi].ToString() + " XP";
        Taxi[CurrentTaxi].SetActive(true);
        // The shown taxi index is saved under "Taxi_", whether or not that taxi is owned.
        PlayerPrefs.SetInt("Taxi_", CurrentTaxi);
    }
    public void TaxisSelectClick()
    {
        ClickSound();
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            for (int i = 1; i < 4; i++)
            {
                for (int j = 1; j < 6; j++)
                {
                    RoutesLocks[i - 1].Locks[j - 1].transform.parent.gameObject.SetActive(true);
                }
            }
            Map.PlayForward();
        }
        else
        {
            wether.PlayForward();
        }
    }
    public void MapBackClick()
    {
        ClickSound();
        SplashAnim.CrossFade("MapClose");
    }
    public void Map1RouteClick(int No)
    {
        ClickSound();
        // A route opens only if its number is no greater than the saved unlock count. For example,
        // with Map1RouteUnlock 2, routes 1 and 2 load and route 3 does nothing. Map, route and
        // Scene are saved before the Loading scene is loaded.
        if (PlayerPrefs.GetInt("Map1RouteUnlock") >= No)
        {
            PlayerPrefs.SetInt("Map", 1);
            PlayerPrefs.SetInt("Map1Route", No);
            PlayerPrefs.SetInt("Scene", 1);
            SceneManager.LoadScene("Loading");
        }
    }
    public void Map2RouteClick(int No)
    {
        ClickSound();
        if (PlayerPrefs.GetInt("Map2RouteUnlock") >= No)
        {
            PlayerPrefs.SetInt("Map", 2);
            PlayerPrefs.SetInt("Map2Route", No);
            PlayerPrefs.SetInt("Scene", 1);
            SceneManager.LoadScene("Loading");
        }
    }
    public void Map3RouteClick(int No)
    {
        ClickSound();
        if (PlayerPrefs.GetInt("Map3RouteUnlock") >= No)
        {
            PlayerPrefs.SetInt("Map", 3);
            PlayerPrefs.SetInt("Map3Route", No);
            PlayerPrefs.SetInt("Scene", 1);
            SceneManager.LoadScene("Loading");
        }
    }
    public void Map4RouteClick(int No)
    {
        ClickSound();
        if (PlayerPrefs.GetInt("Map4RouteUnlock") >= No)
        {
            PlayerPrefs.SetInt("Map", 4);
            PlayerPrefs.SetInt("Map4Route", No);
            PlayerPrefs.SetInt("Scene", 1);
            SceneManager.LoadScene("Loading");
        }
    }
    public void Map5RouteClick(int No)
    {
        ClickSound();
        if (PlayerPrefs.GetInt("Map5RouteUnlock") >= No)
        {
            PlayerPrefs.SetInt("Map", 5);
            PlayerPrefs.SetInt("Map5Route", No);
            PlayerPrefs.SetInt("Scene", 1);
            SceneManager.LoadScene("Loading");
        }
    }
    public void Map6RouteClick(int No)
    {
        ClickSound();
        if (PlayerPrefs.GetInt("Map6RouteUnlock") >= No)
        {
            PlayerPrefs.SetInt("Map", 6);
            PlayerPrefs.SetInt("Map6Route", No);
            PlayerPrefs.SetInt("Scene", 1);
            SceneManager.LoadScene("Loading");
        }
    }
    public void Map7RouteClick(int No)
    {
        ClickSound();
        if (PlayerPrefs.GetInt("Map7RouteUnlock") >= No)
        {
            PlayerPrefs.SetInt("Map", 7);
            PlayerPrefs.SetInt("Map7Route", No);
            PlayerPrefs.SetInt("Scene", 1);
            SceneManager.LoadScene("Loading");
        }
    }

    /// <summary>
    /// Free mode skips any unlock check. Any map number passed in is saved and the Loading scene
    /// starts.
    /// </summary>
    public void FreeModeMapClick(int Map)
    {
        ClickSound();
        PlayerPrefs.SetInt("Map", Map);
        PlayerPrefs.SetInt("Scene", 1);
        SceneManager.LoadScene("Loading");
    }
    public void Free_MapF()
    {
        ClickSound();
        PlayerPrefs.SetInt("Map", 1);
        PlayerPrefs.SetInt("Scene", 1);
        SceneManager.LoadScene("Loading");
    }
    public void Free_MapS()
    {
        ClickSound();
        PlayerPrefs.SetInt("Map", 2);
        PlayerPrefs.SetInt("Scene", 1);
        SceneManager.LoadScene("Loading");
    }
    public void Free_MapT()
    {
        ClickSound();
        PlayerPrefs.SetInt("Map", 3);
        PlayerPrefs.SetInt("Scene", 1);
        SceneManager.LoadScene("Loading");
    }
    public void MapleftClick()
    {
        ClickSound();
        // Steps stop at the ends, so RTPos stays on one of 0, 660, 1320 or 1980. This holds as
        // long as it starts on a multiple of 660 in that range.
        if (RTPos > 0)
        {
            RTPos -= 660;
        }
    }
    public void MaprightClick()
    {
        ClickSound();
        if (RTPos < 1980)
        {

            RTPos += 660;
        }

    }
    public void WeatherCloseClick()
    {
        ClickSound();
        SplashAnim.CrossFade("WeatherClose");
    }
    public void WeatherClick(int No)
    {
        ClickSound();
        // The route buttons' parents are hidden and the weather number is saved. Then the
        // weather-select clip plays.
        for (int i = 1; i < 4; i++)
        {
            for (int j = 1; j < 6; j++)
            {
                RoutesLocks[i - 1].Locks[j - 1].transform.parent.gameObject.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("Weather", No);
        SplashAnim.CrossFade("WeatherSelect");
    }
    /// <summary>
    /// Day, Night, fog and Snow store Weather as 1, 2, 3 and 4. They hide the route button parents,
    /// close the weather tween and open the map tween.
    /// </summary>
    public void Day_Click()
    {
        ClickSound();
        for (int i = 1; i < 4; i++)
        {
            for (int j = 1; j < 6; j++)
            {
                RoutesLocks[i - 1].Locks[j - 1].transform.parent.gameObject.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("Weather", 1);
        wether.PlayReverse();
        Map.PlayForward();
    }
    public void Night_Click()
    {
        ClickSound();
        for (int i = 1; i < 4; i++)
        {
            for (int j = 1; j < 6; j++)
            {
                RoutesLocks[i - 1].Locks[j - 1].transform.parent.gameObject.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("Weather", 2);
        wether.PlayReverse();
        Map.PlayForward();
    }
    public void fog_Click()
    {
        ClickSound();
        for (int i = 1; i < 4; i++)
        {
            for (int j = 1; j < 6; j++)
            {
                RoutesLocks[i - 1].Locks[j - 1].transform.parent.gameObject.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("Weather", 3);
        wether.PlayReverse();
        Map.PlayForward();
    }
    public void Snow_Click()
    {
        ClickSound();
        for (int i = 1; i < 4; i++)
        {
            for (int j = 1; j < 6; j++)
            {
                RoutesLocks[i - 1].Locks[j - 1].transform.parent.gameObject.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("Weather", 4);
        wether.PlayReverse();
        Map.PlayForward();
    }
    public void LeaderBoardClick()
    {
        ClickSound();
        // The exit panel is closed if open, then the stats panel is toggled using the same scale
        // test as SettingClick.
        if (ExitAnim.GetComponent<RectTransform>().pivot.y < 1.0f)
        {
            ExitAnim.CrossFade("ExitClose");
        }
        if (LeaderRect.localScale.y > 0.5f)
        {
            StatsAnim.CrossFade("StatsClose");
        }
        else
        {
            StatsAnim.CrossFade("StatsOpen");
        }
    }
    public void UnlockBusall()
    {
        // Sets the lock keys for bus indices 1 to 3. The bus at index 0 and all taxis are not
        // touched.
        PlayerPrefs.SetInt("Bus_1Lock", 1);
        PlayerPrefs.SetInt("Bus_2Lock", 1);
        PlayerPrefs.SetInt("Bus_3Lock", 1);
        AllUnlockB.SetActive(false);
    }
    public void LeaderBoardCloseClick()
    {
        ClickSound();
        StatsAnim.CrossFade("StatsClose");
    }

    public void PrivacyPolicyClick()
    {
        ClickSound();
        Application.OpenURL("http://studio.example/privacy_policy.php");
    }

    IEnumerator Hide_Ad()
    {
        // Hides the banner one second after Start. The banner is shown again by the mode buttons.
        yield return new WaitForSeconds(1.0f);
        GameObject AD = GameObject.Find("Add");
        if (AD)
        {
            GoogleMobileAdsDemoScript Script = AD.GetComponent<GoogleMobileAdsDemoScript>();
            Script.HideBannerAds();
        }
        StopCoroutine("Hide_Ad");
    }
}
