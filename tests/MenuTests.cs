/*
 * Tests the splash menu: the saved state shown on opening, the mode buttons and banner, browsing,
 * buying and share-unlocking buses and taxis, settings, languages, panels, the career route locks,
 * free drive weather and map paging, the rewarded video and the decorations. Locked and MapButton
 * read a route's lock image and a map's button; the tests press buttons through Do or call Splash
 * methods directly, then check PlayerPrefs, labels, sprite names and animations.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    /// <summary>
    /// map and route are 1-based: Locked(s, 2, 4) reads RoutesLocks[1].Locks[3], and an enabled
    /// lock image means the route is locked.
    /// </summary>
    static bool Locked(Splash s, int map, int route) { return s.RoutesLocks[map - 1].Locks[route - 1].enabled; }
    /// <summary>
    /// J6 reads the enabled flag of this button to see which maps the current mode allows.
    /// </summary>
    static UIButton MapButton(int map) { return Obj("Map" + map).GetComponent<UIButton>(); }

    [Fact]
    public void J5_TheMenuShowsTheSavedState()
    {
        PlayerPrefs.SetInt("Total_KM", 25000);
        PlayerPrefs.SetFloat("Total_HR", 3725);
        PlayerPrefs.SetInt("Map2RouteUnlock", 3);
        PlayerPrefs.SetInt("Controller", 2);
        PlayerPrefs.SetInt("AutoStart", 1);
        PlayerPrefs.SetInt("Tranmission", 0);
        PlayerPrefs.SetInt("Language", 3);
        PlayerPrefs.SetFloat("Sensitivity", 0.4f);
        Splash s = Menu();
        // 25000 km is shown as 2.50 and 3725 hours as 1.2; Map2RouteUnlock 3 leaves routes 1 to 3
        // open and 4 and 5 locked, while map 1 still has route 2 locked.
        Assert.Equal("2.50", s.KMTxt.text);
        Assert.Equal("1.2", s.HRTxt.text);
        Assert.Equal("0", s.XPTxt.text);
        Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(r => Locked(s, 2, r)));
        Assert.True(Locked(s, 1, 2));
        // Controller 2 selects tilt, AutoStart 1 hides the auto start image, and Tranmission 0
        // shows Manual and turns off RCC's automatic gear.
        Assert.Equal("tilt_select", s.Tilt_Button.spriteName);
        Assert.False(s.AutoStartImg.enabled);
        Assert.Equal("Manual", s.TransmissionTxt.text);
        Assert.Equal("Manual", s.TransmissionTxt.GetComponent<Localize>().Term);
        Assert.False(RCC_Settings.Instance.useAutomaticGear);
        // Language 3 is Spanish and switches the localisation code to es; the saved sensitivity of
        // 0.4 sets the slider, and FCheck is written as 50.
        Assert.Equal("Spanish", s.LanguageTxt.text);
        Assert.Equal("es", LocalizationManager.CurrentLanguageCode);
        Assert.Equal(0.4f, s.mainSlider.value, 3);
        Assert.Equal(50, PlayerPrefs.GetInt("FCheck"));
        Assert.True(BGSound.Instance.BackGroundSound.isPlaying);
        Assert.Equal("bt_select", s.Sound.spriteName);
    }

    [Fact]
    public void J5_LaterMenusKeepTheUnitAndMusicChoices()
    {
        Splash s = Menu();
        // The default MeterUnit is 1, which marks MPH; the first menu plays no button sound.
        Assert.True(s.MPHimg.enabled && !s.KMHimg.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("MeterUnit"));
        Assert.DoesNotContain("audio play: BTSound", Printed);
        // The unit and music choices are saved, so after reopening Splash the menu shows km/h and
        // the music stays stopped.
        Do("Splash.KMH", "Splash.musicOnOff");
        Engine.LoadScene("Splash");
        Do("wait 0.1");
        s = Find<Splash>();
        Assert.Equal(0, PlayerPrefs.GetInt("MeterUnit"));
        Assert.True(s.KMHimg.enabled && !s.MPHimg.enabled);
        Assert.False(BGSound.Instance.BackGroundSound.isPlaying);
        Assert.Equal("bt_blank", s.Sound.spriteName);
        Assert.Equal("bt_select", s.M_OnOff.spriteName);
    }

    [Fact]
    public void J6_GameModeButtons()
    {
        Splash s = Menu();
        Animation cam = s.GetComponent<Animation>();
        // Free mode saves Mode 0, shows the banner, enables map 3's button and plays the camera
        // animation forward at speed 1; career saves Mode 1 and disables map 1's button.
        Do("Splash.Free_Mode");
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        Assert.True(AndroidAdMob.Client.Banner.IsShown);
        Assert.True(MapButton(3).enabled);
        Assert.Equal(1, cam["MainCamera"].speed);
        Assert.Equal("MainCamera", cam.lastPlayed);
        Do("Splash.Career_Mode");
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        Assert.False(MapButton(1).enabled);
        Do("Splash.BackClick");
        // Back plays the same camera clip in reverse at -0.8, starting from its end, and hides the
        // banner.
        Assert.Equal(-0.8f, cam["MainCamera"].speed);
        Assert.Equal(cam["MainCamera"].length, cam["MainCamera"].time);
        Assert.False(AndroidAdMob.Client.Banner.IsShown);
        Assert.False(s.UnlockBus.activeSelf);
        // The free mode button's own ModeClick also saves Mode 0.
        Do("FreeModeButton.ModeClick");
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
    }

    [Fact]
    public void J7_ChoosingAndBrowsingVehicles()
    {
        Splash s = Menu();
        Assert.Equal(new[] { true, false, false }, new[] { s.Bus[0], s.Taxi[0], s.Taxi[1] }.Select(g => g.activeSelf));
        // Switching to taxis saves SelectVehical 1, relabels the switch and hides the bus-only
        // items.
        Do("Splash.Choose_Bus_Taxi_Click");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectVehical"));
        Assert.Equal("Taxi", s.ChooseBusTaxi.text);
        Assert.Equal("Taxi", s.ChooseBusTaxi.GetComponent<Localize>().Term);
        Assert.False(s.AllUnlockB.activeSelf || s.BusDetail.activeSelf || s.Bus[0].activeSelf);
        // In taxi mode one left click from taxi 0 gives Taxi_ 1.
        Do("Splash.BusLeftClick");
        Assert.Equal(1, PlayerPrefs.GetInt("Taxi_"));
        Assert.True(s.Taxi[1].activeSelf && s.TaxiSelect.activeSelf);
        Assert.False(s.Taxi[0].activeSelf);

        // Back on buses, one left click from bus 0 gives Bus_ 3 and two right clicks then give 0
        // and 1, so browsing wraps over four buses.
        Do("Splash.Choose_Bus_Taxi_Click", "Splash.BusLeftClick");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectVehical"));
        Assert.Equal("bus", s.ChooseBusTaxi.GetComponent<Localize>().Term);
        Assert.Equal(3, PlayerPrefs.GetInt("Bus_"));
        Assert.Equal(new[] { "420 HP", "1600 NM", "55 P", "15000 XP" }, new[] { s.HPPowerTxt, s.TorqueTxt, s.PassengerTxt, s.BusXPTxt }.Select(l => l.text));
        // Bus 3 is locked, so its stats come with the Buy and unlock buttons and no Select; bus 1
        // shows the share unlock and bus 0 shows Select.
        Assert.True(s.Buy.activeSelf && s.UnlockBus.activeSelf);
        Assert.False(s.SelectB.activeSelf || s.FBShareUnlock.activeSelf);
        Do("Splash.BusRightClick", "Splash.BusRightClick");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus_"));
        Assert.True(s.FBShareUnlock.activeSelf);
        Do("Splash.BusLeftClick");
        Assert.True(s.SelectB.activeSelf);
        Assert.False(s.Buy.activeSelf);
    }

    [Fact]
    public void J8_BuyingBusesWithXpAndOtherUnlocks()
    {
        PlayerPrefs.SetInt("Total_XP", 6000);
        Splash s = Menu();
        Do("Splash.BusRightClick", "Splash.BusRightClick");
        // With 6000 XP bus 2 stays locked, no XP is taken, and the not-enough popup has scaled to
        // one after 0.5 s.
        s.Buy_Bus();
        Assert.Equal(0, PlayerPrefs.GetInt("Bus_2Lock"));
        Assert.Equal(6000, PlayerPrefs.GetInt("Total_XP"));
        Do("wait 0.5");
        Assert.Equal(Vector3.one, s.EnoughCoin.transform.localScale);

        Do("Splash.BusLeftClick");
        // Bus 1 costs 5000 XP: 6000 drops to 1000, shown as 1,000, and the bus is unlocked and
        // selectable.
        s.Buy_Bus();
        Assert.Equal("1,000", s.XPTxt.text);
        Assert.Equal(1000, PlayerPrefs.GetInt("Total_XP"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bus_1Lock"));
        Assert.True(s.SelectB.activeSelf);
        Assert.False(s.Buy.activeSelf);

        // Unlock-all followed by the popup's OK unlocks buses 1 to 3, hides the unlock-all button
        // and plays EnoughClose.
        Do("Splash.UnlockBusall", "Splash.Ok_Enough");
        Assert.Equal(new[] { 1, 1, 1 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Bus_" + i + "Lock")));
        Assert.False(s.AllUnlockB.activeSelf);
        Assert.Equal("EnoughClose", s.SplashAnim.lastPlayed);
    }

    [Fact]
    public void J8_ALockedTaxiIsBoughtAsATaxi()
    {
        PlayerPrefs.SetInt("Taxi_1Lock", 0);
        PlayerPrefs.SetInt("Total_XP", 6000);
        Splash s = Menu();
        Do("Splash.Choose_Bus_Taxi_Click", "Splash.BusRightClick");
        Assert.True(s.Buy.activeSelf);
        Assert.False(s.TaxiSelect.activeSelf);
        Do("Splash.Buy_Bus");
        // Buying in taxi mode unlocks the taxi, not bus 1, for the same 5000 XP.
        Assert.Equal(new[] { 1, 0, 1000 }, new[] { "Taxi_1Lock", "Bus_1Lock", "Total_XP" }.Select(PlayerPrefs.GetInt));
        Assert.True(s.TaxiSelect.activeSelf);
        Assert.False(s.SelectB.activeSelf || s.Buy.activeSelf);
    }

    [Fact]
    public void J8_TheShareUnlockOpensTaxiOneOrBusOne()
    {
        PlayerPrefs.SetInt("Taxi_1Lock", 0);
        Splash s = Menu();
        // The share unlock opens taxi 1 in taxi mode; switching back to buses and moving to bus 1
        // lets it open that bus and hide the share button.
        Do("Splash.Choose_Bus_Taxi_Click", "Splash.BusRightClick", "Splash.ShowFBBus");
        Assert.Equal(new[] { 1, 0 }, new[] { "Taxi_1Lock", "Bus_1Lock" }.Select(PlayerPrefs.GetInt));
        Do("Splash.Choose_Bus_Taxi_Click", "Splash.BusRightClick", "Splash.ShowFBBus");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus_1Lock"));
        Assert.False(s.FBShareUnlock.activeSelf);
    }

    [Fact]
    public void J9_Settings()
    {
        Splash s = Menu();
        Do("Splash.Arrow_Click");
        // Steering, arrow and tilt save Controller 0, 1 and 2, and only the chosen button has a
        // _select sprite.
        Assert.Equal(1, PlayerPrefs.GetInt("Controller"));
        Assert.Equal(new[] { "steering", "arrow_select", "tilt" }, new[] { s.Sterring_Button, s.Arrow_Button, s.Tilt_Button }.Select(b => b.spriteName));
        Do("Splash.Tilt_Click", "Splash.Sterring_Click");
        Assert.Equal(0, PlayerPrefs.GetInt("Controller"));
        Assert.Equal("steering_select", s.Sterring_Button.spriteName);

        Do("Splash.KMH");
        Assert.Equal(0, PlayerPrefs.GetInt("MeterUnit"));
        Assert.True(s.KMHimg.enabled);
        Assert.False(s.MPHimg.enabled);
        // Auto start becomes 1 with its image hidden.
        Do("Splash.AutoStartClick");
        Assert.Equal(1, PlayerPrefs.GetInt("AutoStart"));
        Assert.False(s.AutoStartImg.enabled);
        // From the default Tranmission of 1, one click saves 0 (manual) and a second shows Auto
        // with the AUTO term and turns RCC's automatic gear on.
        Do("Splash.TransmissionClick");
        Assert.Equal(0, PlayerPrefs.GetInt("Tranmission"));
        Assert.False(RCC_Settings.Instance.useAutomaticGear);
        Do("Splash.TransmissionClick");
        Assert.Equal("Auto", s.TransmissionTxt.text);
        Assert.Equal("AUTO", s.TransmissionTxt.GetComponent<Localize>().Term);
        Assert.True(RCC_Settings.Instance.useAutomaticGear);
        Do("slide SensitivitySlider 0.75");
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("Sensitivity"));

        // Music off saves soundImage 1; the volume button leaves the music stopped, and music on
        // plays it again.
        Do("Splash.musicOnOff");
        Assert.False(BGSound.Instance.BackGroundSound.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("soundImage"));
        Do("Splash.VolumeONOFF");
        Assert.False(BGSound.Instance.BackGroundSound.isPlaying);
        Do("Splash.musicOnOff");
        Assert.True(BGSound.Instance.BackGroundSound.isPlaying);
        Assert.Equal("bt_select", s.Sound.spriteName);
    }

    [Fact]
    public void J9_LanguagesStayWithinTheSevenNames()
    {
        Splash s = Menu();
        // Language indices run from 0 to 6 and stop at both ends: left stays at 0 and eight right
        // clicks stop at 6, which is Arabic with code ar.
        Do("Splash.LanguageLeftClick");
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));
        for (int i = 0; i < 8; i++) Do("Splash.LanguageRightClick");
        Assert.Equal(6, PlayerPrefs.GetInt("Language"));
        Assert.Equal("Arabic", s.LanguageTxt.text);
        Assert.Equal("ar", LocalizationManager.CurrentLanguageCode);
    }

    [Fact]
    public void J9_PanelsExitAndPrivacy()
    {
        Splash s = Menu();
        RectTransform exit = s.ExitAnim.GetComponent<RectTransform>();
        // The exit panel's pivot y reads 0.5 once it is open and 1 once another panel opens or the
        // exit is declined.
        Do("Splash.ExitClick");
        Assert.Equal(0.5f, exit.pivot.y);
        Do("Splash.LeaderBoardClick");
        Assert.Equal(1f, exit.pivot.y);
        Assert.Equal(1f, s.LeaderRect.localScale.y);
        // ExitClick while the leaderboard is open closes the leaderboard to a y scale of 0.
        Do("Splash.ExitClick");
        Assert.Equal(0f, s.LeaderRect.localScale.y);
        Do("Splash.SettingClick");
        Assert.Equal(1f, exit.pivot.y);
        Assert.Equal("SettingOpen", s.SplashAnim.lastPlayed);
        Do("Splash.LeaderBoardClick", "Splash.LeaderBoardCloseClick", "Splash.SettingDoneClick");
        Assert.Equal(0f, s.LeaderRect.localScale.y);
        Assert.Equal("SettingClose", s.SplashAnim.lastPlayed);
        Do("Splash.ExitClick", "Splash.ExitNoClick");
        Assert.Equal(1f, exit.pivot.y);
        Do("Splash.Ok_NoInt");
        Assert.Equal("nointclose", s.SplashAnim.lastPlayed);
        // The privacy button opens the policy page and the exit confirmation asks the engine to
        // quit.
        Do("Splash.PrivacyPolicyClick", "Splash.ExitYesClick");
        Assert.True(Said("open url: http://studio.example/privacy_policy.php"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void J10_CareerRoutesOpenOnlyWhenUnlocked()
    {
        PlayerPrefs.SetInt("Map2RouteUnlock", 2);
        Splash s = Menu();
        // In career mode, 0.6 s after the bus select, every lock frame is shown and the map panel
        // is at full scale.
        Do("Splash.Career_Mode", "Splash.Day_Click", "Splash.BusSelectClick", "wait 0.6");
        Assert.True(s.RoutesLocks.All(r => r.Locks.All(l => l.transform.parent.gameObject.activeSelf)));
        Assert.Equal(Vector3.one, s.Map.transform.localScale);
        // Map 1 route 2, map 4 route 1 and map 3 level 2 are locked, so these clicks stay on
        // Splash, and map back plays MapClose.
        Do("Splash.Map1RouteClick 2", "Splash.Map4RouteClick 1", "Map3.Level2Click", "Splash.MapBackClick");
        Assert.Equal("Splash", Engine.ActiveScene);
        Assert.Equal("MapClose", s.SplashAnim.lastPlayed);
        // Map 2 route 2 is open: the click saves Map 2, Map2Route 2 and Scene 1 and opens Loading.
        Do("Splash.Map2RouteClick 2");
        Assert.Equal("Loading", Engine.ActiveScene);
        Assert.Equal(new[] { 2, 2, 1 }, new[] { "Map", "Map2Route", "Scene" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void J10_TheMapButtonsOpenTheirRoutes()
    {
        PlayerPrefs.SetInt("Map3RouteUnlock", 3);
        Menu();
        // Map 3's own level button opens route 3 when three routes are unlocked and hides the
        // banner.
        Do("Splash.Career_Mode", "Map3.Level3Click");
        Assert.Equal("Loading", Engine.ActiveScene);
        Assert.Equal(new[] { 3, 3, 1 }, new[] { "Map", "Map3Route", "Scene" }.Select(PlayerPrefs.GetInt));
        Assert.False(AndroidAdMob.Client.Banner.IsShown);
    }

    [Fact]
    public void J11_FreeDriveWeatherMapAndPages()
    {
        Splash s = Menu();
        // In free mode the taxi select opens the weather panel; choosing snow saves Weather 4,
        // shrinks the panel and hides every lock frame.
        Do("Splash.Free_Mode", "Splash.TaxisSelectClick", "wait 0.6");
        Assert.Equal(Vector3.one, s.wether.transform.localScale);
        Do("Splash.Snow_Click", "wait 0.6");
        Assert.Equal(4, PlayerPrefs.GetInt("Weather"));
        Assert.Equal(Vector3.zero, s.wether.transform.localScale);
        Assert.True(s.RoutesLocks.All(r => r.Locks.All(l => !l.transform.parent.gameObject.activeSelf)));

        // The map page moves in steps of 660 from 0 to 1980 and stops at both ends: four right
        // clicks give 1980, one left gives 1320, and after 3 s the scroll offset has reached
        // -1320.
        for (int i = 0; i < 4; i++) Do("Splash.MaprightClick");
        Assert.Equal(1980, s.RTPos);
        Do("Splash.MapleftClick", "wait 3");
        Assert.Equal(-1320, s.ScrollMap.offsetMin.x, 0);
        for (int i = 0; i < 4; i++) Do("Splash.MapleftClick");
        Assert.Equal(0, s.RTPos);

        // This free map button saves Map 2 and Scene 1.
        Do("Splash.Free_MapS");
        Assert.Equal("Loading", Engine.ActiveScene);
        Assert.Equal(new[] { 2, 1 }, new[] { "Map", "Scene" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void J11_WeatherChoicesAndFreeMapButtons()
    {
        Splash s = Menu();
        var weathers = new[] { "Day_Click", "Night_Click", "fog_Click", "Snow_Click" };
        for (int i = 0; i < 4; i++)
        {
            // Day, Night, fog and Snow save Weather 1 to 4.
            Do("Splash." + weathers[i]);
            Assert.Equal(i + 1, PlayerPrefs.GetInt("Weather"));
        }
        Do("Splash.BusSelectClick", "Splash.Career_Mode", "Splash.BusSelectClick", "Splash.WeatherClick 3", "Splash.WeatherCloseClick");
        Assert.Equal(3, PlayerPrefs.GetInt("Weather"));
        // After these clicks the lock frames of routes 4 and 5 on map 1 are hidden.
        Assert.False(s.RoutesLocks[0].Locks[3].transform.parent.gameObject.activeSelf);
        Assert.False(s.RoutesLocks[0].Locks[4].transform.parent.gameObject.activeSelf);
        Assert.Equal("WeatherClose", s.SplashAnim.lastPlayed);
        // Map 3's free mode button saves Map 3 and Scene 1.
        Do("Map3.FreeModeMapClick");
        Assert.Equal(new[] { 3, 1 }, new[] { "Map", "Scene" }.Select(PlayerPrefs.GetInt));
        Assert.Equal("Loading", Engine.ActiveScene);
    }

    [Fact]
    public void J12_RewardedVideoForXp()
    {
        PlayerPrefs.SetInt("Total_XP", 700);
        GoogleMobileAdsDemoScript ads = Find<GoogleMobileAdsDemoScript>();
        // Show_R plays the no-network panel, and CloseTry closes it.
        ads.Show_R();
        Assert.Equal("NoNetOpen", ads.GetComponentInChildren<Animation>().lastPlayed);
        ads.CloseTry();
        Assert.Equal("NoNetClose", ads.GetComponentInChildren<Animation>().lastPlayed);

        Splash s = Menu();
        int before = GoogleMobileAdsDemoScript.reward;
        // Watching a video from the menu adds 500 XP, so 700 becomes 1200, shown as 1,200, and
        // uses up one daily video.
        s.Watch_Video_Click();
        Assert.Equal(1200, PlayerPrefs.GetInt("Total_XP"));
        Assert.Equal("1,200", s.XPTxt.text);
        Assert.Equal(before - 1, GoogleMobileAdsDemoScript.reward);
    }

    [Fact]
    public void J13_MenuDecorations()
    {
        Splash s = Menu();
        // At the start the logo is left of its target x of 0; after 1 s it rests at (0, 200, 0)
        // and bus 0 has turned 5 degrees.
        float start = s.Bus[0].transform.eulerAngles.y;
        GameObject logo = Obj("Logo");
        Assert.InRange(logo.transform.localPosition.x, -799, -1);
        Assert.Equal(0, logo.GetComponent<TweenPosition>().to.x);
        Assert.True(logo.GetComponent<UISprite>().enabled);
        Assert.True(logo.GetComponent<Tween>().Back.activeSelf);
        Assert.Equal(240, Obj("PlayButton").GetComponent<RectTransform>().sizeDelta.x, 3);
        Assert.Equal(96, Obj("PlayButton").GetComponent<RectTransform>().sizeDelta.y, 3);

        Do("wait 1");
        Assert.Equal(new Vector3(0, 200, 0), logo.transform.localPosition);
        Assert.Equal(start + 5, s.Bus[0].transform.eulerAngles.y, 1);
        // The tap-to-start alpha blinks: 0.5 at 1 s, 0 at 1.48 s and 0.5 again at 1.98 s.
        UnityEngine.UI.RawImage tap = Obj("TapToStart").GetComponent<UnityEngine.UI.RawImage>();
        Assert.Equal(0.5f, tap.color.a, 1);
        Do("wait 0.48");
        Assert.Equal(0f, tap.color.a, 1);
        Do("wait 0.5");
        Assert.Equal(0.5f, tap.color.a, 1);

        // The fader draws one texture at alpha 0; after EndFade it reaches 0.4 in 0.5 s.
        Assert.Equal(0f, GUI.drawn.Single().color.a);
        Obj("Fader").GetComponent<Fading>().EndFade();
        Do("wait 0.5");
        Assert.Equal(0.4f, GUI.drawn.Single().color.a, 1);
    }
}
