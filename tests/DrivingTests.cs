/*
 * Tests starting a level from the menu and then driving it. The setup tests check which vehicle is
 * spawned, where and facing which way, the route's arrows, weather, traffic amount, buttons and
 * audio listener; the driving tests check pedals, engine, gear and steering, the totals saved on
 * the way home, and career scoring of the seat belt, signals, speeding, braking and crashes, with
 * free drive scoring nothing. Each test builds on Driving.Start and the pedal commands passed to
 * Do.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests : Driving
{
    [Fact]
    public void J14_CareerSetupPlacesTheSavedBusWithArrowsAndTheRoutesWeather()
    {
        // A manual transmission and one right click in the menu make the saved bus index 2 before
        // the level starts with the engine off.
        PlayerPrefs.SetInt("Tranmission", 0);
        Menu();
        Do("Splash.BusRightClick");
        Start(true, false, 1, 4, engineOn: false);
        Assert.Equal("Bus_2(Clone)", Play.PlayerBus.name);
        Assert.Equal(Scenes.Starts[0], Play.PlayerBus.transform.position);
        Assert.Equal(158.71f, Play.PlayerBus.transform.eulerAngles.y, 2);
        Assert.Same(Play.PlayerBus.transform, Find<RCC_Camera>().playerCar);
        Arrow arrows = Find<Arrow>();
        Assert.Equal("Map1_4(Clone)", arrows.name);
        Assert.Equal(3, arrows.Arrows.Count(a => a.activeSelf));
        // Route 4 of map 1 brings 8 traffic cars, fog, the second skybox and rain.
        Assert.Equal(8, Level.AmountCars.amount);
        Assert.True(RenderSettings.fog);
        Assert.Same(Level.Skybox_Mat[1], RenderSettings.skybox);
        Assert.True(Level.Rain.activeSelf);
        Assert.True(Play.PlayAreaMenu.enabled);
        // A manual transmission shows the manual gear button and hides the automatic one.
        Assert.True(Play.SeatBeltButton.activeSelf && Play.ManualGear.activeSelf);
        Assert.False(Play.AutoGear.activeSelf);
        Assert.False(Car.engineRunning);
        // In the level the AudioListener moves from the menu sound object to the camera, and the
        // background music drops to 0.4.
        Assert.NotNull(Find<RCC_Camera>().GetComponent<AudioListener>());
        Assert.Null(Obj("forSound").GetComponent<AudioListener>());
        Assert.Equal(0.4f, BGSound.Instance.BackGroundSound.volume);
    }

    [Fact]
    public void J14_FreeDriveTakesTheSavedTaxiAndTheWeather()
    {
        Start(false, true, 2, weather: "Night_Click");
        Assert.Equal("Taxi_1(Clone)", Play.PlayerBus.name);
        Assert.Equal(Scenes.Starts[1], Play.PlayerBus.transform.position);
        Assert.Same(Level.Skybox_Mat[2], RenderSettings.skybox);
        Assert.Equal(8, Level.AmountCars.amount);
        // Free drive marks the game as over from the start, and has no arrows and no wiper or seat
        // belt buttons.
        Assert.True(Play.GameOver);
        Assert.Null(Find<Arrow>());
        Assert.False(Play.WiperButton.activeSelf || Play.SeatBeltButton.activeSelf);
        Assert.True(Car.engineRunning);
    }

    [Fact]
    public void J14_RouteOneOpensOnTheFirstTutorialPage()
    {
        Start(true, false, 3, 1);
        Assert.True(Play.PlayAreaMenu.enabled);
        // Start closed the first tutorial page, which the printed log shows.
        Assert.Contains("press: PlayArea.CloseTutorialClick 1", Printed);
        Assert.Equal("main", Engine.ActiveScene);
        Assert.Equal(Scenes.Starts[2], Play.PlayerBus.transform.position);
        Assert.False(RenderSettings.fog);
    }

    [Fact]
    public void J15_PedalsEngineGearSpeedAndTotals()
    {
        Start(true, false, 1, 2, engineOn: false);
        // With the engine off, throttle alone does not move the bus; the automatic gear button
        // starts the engine.
        Drive(1, 1);
        Assert.Equal(0, Car.speed);
        Do("PlayArea.AutoClick", "throttle 1", "wait 2");
        Assert.True(Car.speed > 20);
        // The speed label shows the whole number at or one below the car's speed.
        Assert.InRange(int.Parse(Play.Speedt.text), (int)Car.speed - 1, (int)Car.speed);
        Do("throttle 0", "brake 1", "wait 3", "brake 0");
        Assert.Equal(0, Car.speed);
        Vector3 before = Car.transform.position;
        // The gear click selects reverse: throttle after it moves the bus more than 1 unit
        // backwards along its heading.
        Do("PlayArea.Gear_Click", "wait 0.3", "throttle 1", "wait 1", "throttle 0");
        Assert.True(Vector3.Dot(Car.transform.position - before, Car.transform.forward) < -1);
        Do("steer 1", "throttle 1", "wait 1");
        Assert.NotEqual(158.71f, Car.transform.eulerAngles.y, 1);
        // A second automatic gear click stops the engine again.
        Do("PlayArea.AutoClick", "wait 0.1");
        Assert.False(Car.engineRunning);

        Do("PlayArea.HomeClick", "wait 4.5");
        Assert.Equal("Splash", Engine.ActiveScene);
        // The trip adds between 170 and 270 to Total_KM, which the menu shows as 0.02, on the same
        // scale on which 25000 shows as 2.50.
        Assert.InRange(PlayerPrefs.GetInt("Total_KM"), 170, 270);
        Assert.Equal("0.02", Find<Splash>().KMTxt.text);
        Assert.InRange(PlayerPrefs.GetFloat("Total_HR"), 8.5f, 9.5f);
    }

    [Fact]
    public void J16_CareerRulesScoreTheDriver()
    {
        Start(true, false, 1, 2);
        // Driving unbelted costs 50 XP and a mistake and turns the XP label red; fastening the
        // belt then brings XP from -50 to 200 and the label back to white.
        Drive(0.5f, 1);
        Assert.Equal((-50, 1), (XP, Mistakes));
        Assert.Equal(Color.red, Play.XPTxt.color);
        Do("PlayArea.SeatbeltClick");
        Assert.Equal(200, XP);
        Assert.Equal(Color.white, Play.XPTxt.color);

        // Full throttle passes a green signal and then speeds: XP stays at 200 while the mistakes
        // go up to 2.
        Do("throttle 1", "wait 5");
        Assert.Contains("animation Play: MsgGoodSignal ShowGoodSignal", Printed);
        Assert.Contains("animation Play: MsgOverSpeed ShowOverSpeed", Printed);
        Assert.Equal((200, 2), (XP, Mistakes));
        Assert.Same(Play.SmillyT[0], Play.Smilly.texture);
        // Light braking for 3 s costs another 50 XP and a mistake, making 150 and 3.
        Do("throttle 0", "brake 0.15", "wait 3", "brake 0");
        Assert.Equal((150, 3), (XP, Mistakes));
    }

    [Fact]
    public void J16_RedLightsAndCrashesCost()
    {
        Start(true, false, 1, 2);
        // The 15.5 s wait lets the light turn red, so driving on scores a red signal.
        Do("PlayArea.SeatbeltClick", "wait 15.5");
        Drive(1, 4);
        Assert.Contains("animation Play: MsgRedSignal ShowRedSignal", Printed);
        Assert.Equal((200, 1), (XP, Mistakes));
        Do("brake 1", "wait 3", "brake 0", "PlayArea.Gear_Click", "wait 0.3");
        // Reversing for 10 s adds two mistakes and takes 100 XP, and the smiley changes to its
        // third texture.
        Drive(1, 10);
        Assert.Equal((100, 3), (XP, Mistakes));
        Assert.Same(Play.SmillyT[2], Play.Smilly.texture);
    }

    [Fact]
    public void J16_TheTaxiScoresAYellowLight()
    {
        Start(true, true, 1, 2);
        Do("PlayArea.SeatbeltClick", "wait 10");
        // After 10 s the light index is 1; passing on it counts as a good signal for the taxi and
        // raises XP from 200 to 300.
        Assert.Equal(1, Find<TSTrafficLight>().lightToPlay);
        Drive(1, 3);
        Assert.Contains("animation Play: MsgGoodSignal ShowGoodSignal", Printed);
        Assert.Equal(300, XP);
        Do("brake 1", "wait 3", "brake 0", "PlayArea.Gear_Click", "wait 0.3");
        Drive(1, 10);
        Assert.Equal((200, 2), (XP, Mistakes));
    }

    [Fact]
    public void J16_TheFifteenthMistakeEndsTheGame()
    {
        Start(true, false, 1, 2);
        // Fourteen mistakes leave the game running; the fifteenth ends it, makes the bus kinematic
        // and keeps it at its start point under throttle.
        for (int i = 0; i < 14; i++) Play.MspPrintMethod(4, -50);
        Assert.False(Play.Game_over.enabled);
        Play.MspPrintMethod(2, -50);
        Assert.True(Play.Game_over.enabled);
        Assert.True(Play.PlayerBus.GetComponent<Rigidbody>().isKinematic);
        Drive(1, 1);
        Assert.Equal(Scenes.Starts[0], Play.PlayerBus.transform.position);
    }

    [Fact]
    public void J16_FreeDriveScoresNothing()
    {
        Start(false, false, 1);
        Drive(1, 5);
        Do("brake 1", "wait 3", "brake 0", "PlayArea.Gear_Click", "wait 0.3");
        Drive(1, 12);
        Assert.Equal((0, 0), (XP, Mistakes));
    }
}
