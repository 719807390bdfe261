/*
 * Tests the start of the game: the first launch writes default PlayerPrefs, the boot scene hands
 * over to the splash menu, the loading screen counts up and opens the scene picked by the saved
 * Scene and Map values, and the ad object's banner, interstitial, links and daily video counter
 * behave. Each test drives the game through World helpers such as Menu, Do, Find and Obj, then
 * checks PlayerPrefs, Engine.ActiveScene and the AndroidAdMob client.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : World
{
    [Fact]
    public void J1_FirstLaunchWritesDefaultsAndKeepsTheSoundAndAdObjects()
    {
        Menu();
        Assert.Equal(1, PlayerPrefs.GetInt("Map3RouteUnlock"));
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 1 }, new[] { "Bus_0Lock", "Bus_1Lock", "Bus_2Lock", "Bus_3Lock", "Taxi_0Lock", "Taxi_1Lock" }
            .Select(PlayerPrefs.GetInt));
        Assert.Equal(1, PlayerPrefs.GetInt("Tranmission"));
        Assert.NotNull(Obj("forSound"));
        Assert.NotNull(Obj("Add"));

        // A second pass through the boot scene must add no second BGSound or ad object and must
        // not write defaults over a Total_XP already saved.
        PlayerPrefs.SetInt("Total_XP", 700);
        Engine.LoadScene(Scenes.BootScene);
        Do("wait 0.1");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<BGSound>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GoogleMobileAdsDemoScript>());
        Assert.Equal(700, PlayerPrefs.GetInt("Total_XP"));
    }

    [Fact]
    public void J2_BootScreenOpensTheMenu()
    {
        // Without a Menu() call the test begins in the Boot scene, which has moved on to Splash
        // within half a second.
        Assert.Equal("Boot", Engine.ActiveScene);
        Do("wait 0.5", "look");
        Assert.Equal("Splash", Engine.ActiveScene);
        Assert.Contains("  UIRoot/XPTxt label: 0", Printed);
    }

    [Theory]
    [InlineData(0, 0, "Splash")]
    [InlineData(1, 1, "Playarea")]
    [InlineData(1, 3, "main")]
    [InlineData(1, 0, "Splash")]
    public void J3_LoadingCountsToAHundredThenOpensTheScene(int scene, int map, string next)
    {
        // Scene 0 with map 0 opens Splash; with Scene 1, map 1 opens Playarea, map 3 opens main
        // and map 0 falls back to Splash.
        Menu();
        PlayerPrefs.SetInt("Scene", scene);
        PlayerPrefs.SetInt("Map", map);
        PlayerPrefs.SetInt("Mode", 0);
        Engine.LoadScene("Loading");
        var loading = Find<Loading>();
        Do("wait 0.1");
        Assert.Equal("2%", loading.LevelText.text);
        // The bar fill is the percentage over 100, so 2% gives 0.02; at 3.92 s the counter reads
        // 96% and the next scene opens within 0.2 s more.
        Assert.Equal(0.02f, loading.LevelSCR.fillAmount, 3);
        Do("wait 3.82");
        Assert.Equal("96%", loading.LevelText.text);
        Assert.Equal("Loading", Engine.ActiveScene);
        Do("wait 0.2");
        Assert.Equal(next, Engine.ActiveScene);
        Assert.False(AndroidAdMob.Client.Banner.IsShown);
    }

    [Fact]
    public void J4_BannerInterstitialDailyVideosAndLinks()
    {
        Menu();
        AndroidAdMobClient ads = AndroidAdMob.Client;
        Assert.Equal(TextAnchor.LowerCenter, ads.Banner.anchor);
        Do("Splash.Free_Mode");
        Assert.True(ads.Banner.IsShown);
        Do("Splash.BackClick");
        Assert.False(ads.Banner.IsShown);

        Do("GoogleMobileAdsDemoScript.Show_I");
        Assert.Equal(1, ads.InterstitialsShown);
        Assert.True(ads.InterstitialLoaded);

        Do("GoogleMobileAdsDemoScript.RateUsLink", "GoogleMobileAdsDemoScript.MoreGamesLink");
        Assert.True(Said("open url: https://play.google.com/store/apps/details?id="));
        Assert.True(Said("open url: https://play.google.com/store/apps/developer?id="));
    }

    [Fact]
    public void J4_TheVideoCounterIsSetBackToThreeOnANewDayOnly()
    {
        Menu();
        // reward is static, so it outlives Engine.Reset; a reboot on the same day keeps it at 1,
        // and only a LastDate that differs from today makes the boot set it to 3 and store today's
        // short date.
        GoogleMobileAdsDemoScript.reward = 1;
        Engine.Reset();
        Host.Boot();
        Do("wait 0.1");
        Assert.Equal(1, GoogleMobileAdsDemoScript.reward);

        PlayerPrefs.SetString("LastDate", "a day before");
        Engine.Reset();
        Host.Boot();
        Do("wait 0.1");
        Assert.Equal(3, GoogleMobileAdsDemoScript.reward);
        Assert.Equal(DateTime.Today.ToString("d"), PlayerPrefs.GetString("LastDate"));
    }
}
