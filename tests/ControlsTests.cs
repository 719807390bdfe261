/*
 * Tests the controls inside a level that Driving.Start has opened: tutorial pages, pause, the
 * camera cycle, lights, wiper, horn, retry, restart and home, the dashboard needles and lamps,
 * route arrows, traffic signals shown only in view, and pedestrians. Each test presses buttons by
 * their "Class.Method" names through Do and then reads component state, PlayerPrefs or the printed
 * log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlsTests : Driving
{
    [Fact]
    public void J21_PauseTutorialCameraLightsWiperHornAndLinks()
    {
        // The tutorial is left open here so that its pages can be stepped through; the number
        // after each click is the argument passed to the button method.
        Start(true, false, 1, 1, closeTutorial: false);
        Do("PlayArea.NextTutorialClick 1");
        Assert.True(Play.TutorialMenu[1].enabled);
        Assert.False(Play.TutorialMenu[0].enabled || Play.PlayAreaMenu.enabled);
        Do("PlayArea.CloseTutorialClick 2");
        Assert.True(Play.PlayAreaMenu.enabled);
        Assert.False(Play.TutorialMenu[1].enabled);

        Do("PlayArea.PauseClick");
        // Pausing zeroes both the time scale and the listener volume, and resuming puts both back
        // to 1.
        Assert.Equal((0f, 0f, true), (Time.timeScale, AudioListener.volume, Play.PauseMenu.enabled));
        Do("PlayArea.ResumeClick");
        Assert.Equal((1f, 1f, false), (Time.timeScale, AudioListener.volume, Play.PauseMenu.enabled));

        BusDrive bus = Play.PlayerBus.GetComponent<BusDrive>();
        RCC_Camera cam = Find<RCC_Camera>();
        // The camera button cycles FPS, then FIXED, then one more mode, and the fourth click lands
        // on TPS; FPS also turns on the mirror and hides the driver model.
        Do("PlayArea.Cam_Click");
        Assert.Equal(RCC_Camera.CameraMode.FPS, cam.cameraMode);
        Assert.True(bus.Mirror.enabled);
        Assert.False(bus.Driver.activeSelf);
        Do("PlayArea.Cam_Click");
        Assert.Equal(RCC_Camera.CameraMode.FIXED, cam.cameraMode);
        Assert.False(bus.Mirror.enabled);
        Do("PlayArea.Cam_Click", "PlayArea.Cam_Click");
        Assert.Equal(RCC_Camera.CameraMode.TPS, cam.cameraMode);
        Do("wait 0.1");
        // After 0.1 s the TPS camera sits 10 units behind and 4 above the bus; a bus at the origin
        // facing +z gives (0, 4, -10).
        Assert.Equal(Play.PlayerBus.transform.position - Play.PlayerBus.transform.forward * 10 + Vector3.up * 4, cam.transform.position);

        Do("PlayArea.HLight");
        Assert.True(bus.HeadLight.activeSelf);
        Assert.Same(Play.HeadT[1], Play.headL.texture);
        Do("PlayArea.HLight");
        Assert.False(bus.HeadLight.activeSelf);

        // Two wiper clicks reach the third texture and an animation speed of 1.5, and a third
        // click plays the stop clip.
        Do("PlayArea.WiperClick", "PlayArea.WiperClick");
        Assert.Same(Play.WiperTex[2], Play.Wiper.texture);
        Assert.Equal(1.5f, bus.Wiper["Wipar"].speed);
        Do("PlayArea.WiperClick");
        Assert.Equal("WiparStop", bus.Wiper.lastPlayed);

        // The horn plays only while the button is held down.
        Do("PlayArea.HornDown");
        Assert.True(BGSound.Instance.Horn.isPlaying);
        Do("PlayArea.HornUp", "PlayArea.MoreGame");
        Assert.False(BGSound.Instance.Horn.isPlaying);
        Assert.True(Said("open url: https://play.google.com/store/apps/developer?id="));
    }

    [Fact]
    public void J21_TheVehiclesOwnCameraAndHeadLightButtons()
    {
        Start(false, false, 1);
        // The vehicle's own camera button prints TOP on its way from FPS back to TPS; its head
        // light button steps from both beams off to low beam to high beam alone.
        Do("Play_AreaBus.Cam_Click");
        Assert.Equal(RCC_Camera.CameraMode.FPS, Find<RCC_Camera>().cameraMode);
        Do("Play_AreaBus.Cam_Click", "Play_AreaBus.Cam_Click");
        Assert.Contains("camera: TOP", Printed);
        Assert.Equal(RCC_Camera.CameraMode.TPS, Find<RCC_Camera>().cameraMode);
        Do("Play_AreaBus.Head_Light");
        Assert.False(Car.lowBeamHeadLightsOn || Car.highBeamHeadLightsOn);
        Do("Play_AreaBus.Head_Light");
        Assert.True(Car.lowBeamHeadLightsOn);
        Do("Play_AreaBus.Head_Light");
        Assert.True(Car.highBeamHeadLightsOn && !Car.lowBeamHeadLightsOn);
    }

    [Fact]
    public void J21_TheTaxiHeadLight()
    {
        // A taxi's head light sits on Car_Driver rather than BusDrive.
        Start(false, true, 1);
        Do("PlayArea.HLight");
        Assert.True(Play.PlayerBus.GetComponent<Car_Driver>().headLight.activeSelf);
    }

    [Fact]
    public void J21_RetryRestartAndHome()
    {
        // The saved route value reads 2 after retry and after restart, retry adds to the saved
        // driving time, and the menu sound object gets its AudioListener back while the level
        // reloads.
        Start(true, false, 1, 3);
        Do("PlayArea.RetryClick");
        Assert.Equal(2, PlayerPrefs.GetInt("Map1Route"));
        Assert.True(PlayerPrefs.GetFloat("Total_HR") > 0);
        Assert.NotNull(Obj("forSound").GetComponent<AudioListener>());
        Do("wait 4.5");
        Assert.Equal("Playarea", Engine.ActiveScene);
        Do("PlayArea.RestartClick", "wait 4.5");
        Assert.Equal(2, PlayerPrefs.GetInt("Map1Route"));
        Assert.Equal("Playarea", Engine.ActiveScene);
        // Going home sets Scene to 0 and shows one interstitial before Splash opens.
        Do("PlayArea.HomeClick", "wait 4.5");
        Assert.Equal(0, PlayerPrefs.GetInt("Scene"));
        Assert.Equal(1, AndroidAdMob.Client.InterstitialsShown);
        Assert.Equal("Splash", Engine.ActiveScene);
    }

    [Fact]
    public void J22_TheDashboardFollowsTheBus()
    {
        Start(false, false, 1);
        Bus_Interior dash = Find<Bus_Interior>();
        Assert.Same(Car, dash.carController);
        // Two head light presses leave the low beam on, which turns the dashboard lamp green.
        Do("Play_AreaBus.Head_Light", "Play_AreaBus.Head_Light", "throttle 1", "wait 2");
        // The RPM needle is at 360 - rpm / 45 and the speed needle at 360 - speed * 1.9; at 2700
        // rpm and 50 km/h they read 300 and 265 degrees.
        Assert.Equal(360 - Car.engineRPM / 45, dash.RPMNeedle.transform.eulerAngles.z, 1);
        Assert.Equal(360 - Car.speed * 1.9f, dash.KMHNeedle.transform.eulerAngles.z, 1);
        Assert.Equal(Color.green, dash.Headlight.color);
        Assert.Equal(Color.white, dash.ParkLight.color);
        RCC_Settings.Instance.units = RCC_Settings.Units.MPH;
        // With MPH the speed needle angle also takes a factor of 0.62, so 50 km/h reads 301.1; the
        // handbrake turns the park lamp red and a left indicator shows orange against a white
        // right one.
        Do("handbrake 1", "indicators Left", "look");
        Assert.Contains(Printed, l => l.Contains("Interior dashboard:") && l.Contains("park lamp " + Color.red) && l.Contains("indicators " + new Color(1, 0.5f, 0) + "/" + Color.white));
        Assert.Equal(360 - Car.speed * 1.9f * 0.62f, dash.KMHNeedle.transform.eulerAngles.z, 1);
        Do("handbrake 0", "indicators Off");
        Assert.Equal(new[] { Color.white, Color.white, Color.white }, new[] { dash.ParkLight.color, dash.LeftIndicator.color, dash.RightIndicator.color });
        // With the UI type set to None the dashboard disables itself and its object within one
        // 0.02 s step.
        RCC_Settings.Instance.uiType = RCC_Settings.UIType.None;
        Do("wait 0.02");
        Assert.False(dash.gameObject.activeSelf || dash.enabled);
    }

    [Fact]
    public void J23_ArrowsShowTheWayAhead()
    {
        Start(true, false, 2, 3);
        Arrow arrow = Find<Arrow>();
        Assert.Equal("Map2_3(Clone)", arrow.name);
        Do("PlayArea.SeatbeltClick");
        // After 6 s at 0.6 throttle the current arrow is 2 and, of the first five, the arrows at
        // indices 1 to 3 are shown.
        Drive(0.6f, 6);
        Assert.Equal(2, arrow.current_Arrow);
        Assert.Equal(new[] { false, true, true, true, false }, arrow.Arrows.Take(5).Select(a => a.activeSelf));
    }

    [Fact]
    public void J24_SignalsAreActiveOnlyInTheCamerasView()
    {
        Start(false, false, 1);
        // Signal 0 starts in front of the camera and is active while signal 1 behind it is not;
        // driving past signal 0 hides it, and reversing for 14 s after the gear click brings it
        // back into view.
        GameObject ahead = Find<Object_Pooling_Script>().TrafficSignals[0], behind = Find<Object_Pooling_Script>().TrafficSignals[1];
        Assert.True(ahead.activeSelf);
        Assert.False(behind.activeSelf);
        Do("throttle 1", "wait 8");
        Assert.False(ahead.activeSelf);
        Do("throttle 0", "brake 1", "wait 4", "brake 0", "PlayArea.Gear_Click", "wait 0.3", "throttle 1", "wait 14");
        Assert.True(ahead.activeSelf);
    }

    [Fact]
    public void J25_TownLife()
    {
        Start(true, false, 1, 2);
        Do("wait 0.5");
        CharacterWalking[] idle = UnityEngine.Object.FindObjectsOfType<CharacterWalking>();
        // Two idle characters plus three more are spawned; the two idle ones stand still, carry no
        // TriggerAICharacter, and the first stands on CharacterSpawner1.
        Assert.Equal(2 + 3, idle.Length);
        Assert.All(idle.Take(2), c => Assert.False(c.GetComponent<Animator>().bools["Walk"]));
        Assert.All(idle.Take(2), c => Assert.Null(c.GetComponentInChildren<TriggerAICharacter>()));
        Assert.Equal(Obj("CharacterSpawner1").transform.position, idle[0].transform.position);
        Assert.Equal(3, PlayerPrefs.GetInt("Out_Passenger"));

        CharacterWalking1 walker = Find<CharacterWalking1>();
        // The walker's rs is 1 after 16 s and back to 0 by 26 s with curentObj at 2; ResetMe puts
        // it back within 0.1 of WalkPath.
        Do("wait 16");
        Assert.Equal(1, walker.rs);
        Do("wait 10");
        Assert.Equal(0, walker.rs);
        Assert.Equal(2, walker.curentObj);
        Vector3 start = Obj("WalkPath").transform.position;
        Do("CharacterWalking1.ResetMe");
        Assert.InRange(Vector3.Distance(start, walker.transform.position), 0, 0.1f);
    }
}
