/*
 * Play-through tests of bus and taxi stops, leg timing and route completion. Each test calls
 * Start, usually clicks the seatbelt, then drives with DriveToStop, ServeStop or DriveRoute and
 * advances time with "wait" commands. It then checks passenger counts, character positions,
 * rigidbody constraints, camera mode, logged animations, timer text, XP and saved PlayerPrefs.
 * Many assertions sit between two waits, so they catch a state that holds for only part of a stop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StopTests : Driving
{
    /// <summary>
    /// Returns the position of the numbered child under the current park place. Points 1 to 3 are
    /// where the generated characters are expected to stand.
    /// </summary>
    Vector3 Point(int n) { return Obj(Level.ParkPlace.name + "/" + n).transform.position; }

    [Fact]
    public void J17_BusStopsBoardSeatAndLetPassengersOut()
    {
        Start(true, false, 1, 4);
        Do("PlayArea.SeatbeltClick", "wait 0.5");
        Map_Level level = Level;
        Assert.Equal(Scenes.Along(1, Scenes.FirstStop, 0), level.ParkPlace.position);
        Assert.Equal(new[] { Point(1), Point(2), Point(3) }, level.GenCharacters.Select(c => c.position));
        // Counts the bus seat slots 1 to 7 that hold exactly one child, and all seven must.
        Assert.Equal(7, Enumerable.Range(1, 7).Count(i => Obj("Bus_1(Clone)/Chassis/Bus/StableCharacter/" + i).transform.childCount == 1));

        DriveToStop();
        Assert.True(Play.Door.enabled);
        Do("PlayArea.DoorClick");
        Rigidbody body = Play.PlayerBus.GetComponent<Rigidbody>();
        // Right after the door click, the bus body still has constraints set.
        Assert.NotEqual(RigidbodyConstraints.None, body.constraints);
        Assert.Equal(RCC_Camera.CameraMode.WHEEL, Find<RCC_Camera>().cameraMode);
        // The park place has already moved on by one StopGap to the next stop.
        Assert.Equal(Scenes.Along(1, Scenes.FirstStop + Scenes.StopGap, 0), level.ParkPlace.position);
        // The open animation starts only after about a second, so it is absent before the wait and
        // logged after it.
        Assert.DoesNotContain("animation Play: Door OpenDoor", Printed);
        Do("wait 1");
        Assert.Contains("animation Play: Door OpenDoor", Printed);
        Do("wait 6");
        Assert.True(Play.Door.enabled);
        Assert.Equal(3, Play.TotalPassenger);
        Assert.Equal(3, level.BusTakeCharacters.Count(c => c.parent.parent.name == "Seats"));

        // On closing, constraints are still set at 1.9 s and cleared by 2.1 s, which brackets the
        // release time.
        Do("PlayArea.DoorClick", "wait 1.9");
        Assert.Contains("animation Play: Door CloseDoor", Printed);
        Assert.NotEqual(RigidbodyConstraints.None, body.constraints);
        Do("wait 0.2");
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.Equal(new[] { Point(1), Point(2), Point(3) }, level.GenCharacters.Select(c => c.position));
        Assert.Equal(RCC_Camera.CameraMode.TPS, Find<RCC_Camera>().cameraMode);

        // Takes a snapshot of the first three seated characters, so the next stop can check which
        // of them got off.
        Transform[] firstSeated = level.BusTakeCharacters.ToArray();
        DriveToStop();
        Do("PlayArea.DoorClick", "wait 4.5");
        // Two of the first three are deactivated 4.5 s after the door opens at the second stop.
        Assert.Equal(2, firstSeated.Count(c => !c.gameObject.activeSelf));
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<SWS.splineMove>(), w => !w.Walk_in && w.pathContainer != null && w.pathContainer.name == "OutPath2");
        Do("wait 12");
        // After the second stop 6 have boarded in total, while 3 are still listed as seated.
        Assert.Equal(6, Play.TotalPassenger);
        Assert.Equal(3, level.BusTakeCharacters.Count);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<SWS.splineMove>(), w => w.pathContainer != null);
        // No walker still holds a path, and the static path counter stands at 3.
        Assert.Equal(3, Map_Level.path_No);
    }

    [Fact]
    public void J17_PassengersWalkingOutStayAtTheStopTheBusLeaves()
    {
        Start(true, false, 1, 4);
        Do("PlayArea.SeatbeltClick", "wait 0.5");
        DriveToStop();
        ServeStop();
        DriveToStop();
        ServeStop();
        Vector3 stop = Car.transform.position;
        SWS.splineMove walker = UnityEngine.Object.FindObjectsOfType<SWS.splineMove>().First(w => !w.Walk_in && w.pathContainer != null);
        // The walker picked at the stop stays inactive and within 15 units of it, while the bus
        // ends up over 30 units away.
        Drive(1, 6);
        Assert.True(Vector3.Distance(stop, Car.transform.position) > 30);
        Assert.False(walker.gameObject.activeSelf);
        Assert.True(Vector3.Distance(stop, walker.transform.position) < 15);
    }

    [Fact]
    public void J18_TaxiStopsTakeOnePassengerAndLetOneOut()
    {
        Start(true, true, 1, 2);
        Do("PlayArea.SeatbeltClick", "wait 0.5");
        // Only one character is generated, at point 2.
        Assert.Equal(Point(2), Level.GenCharacters.Single().position);
        DriveToStop();
        ServeStop();
        Assert.Equal(1, Play.TotalPassenger);
        // After the first stop one passenger is counted, but nobody is listed as seated.
        Assert.Empty(Level.BusTakeCharacters);
        Assert.Equal(Point(2), Level.GenCharacters.Single().position);
        DriveToStop();
        Do("PlayArea.DoorClick", "wait 3.1");
        SWS.splineMove walker = UnityEngine.Object.FindObjectsOfType<SWS.splineMove>().Single(w => !w.Walk_in && w.pathContainer != null);
        // The one passenger getting off walks OutPath1.
        Assert.Equal("OutPath1", walker.pathContainer.name);
        Do("wait 6");
        Assert.Equal(2, Play.TotalPassenger);
        Assert.False(walker.gameObject.activeSelf);
        Do("PlayArea.HomeClick", "wait 4.5");
        // The distance saved on returning home is checked against a range of 1550 to 1650, not an
        // exact value.
        Assert.InRange(PlayerPrefs.GetInt("Total_KM"), 1550, 1650);
    }

    [Fact]
    public void J19_EachLegCountsDownAndOnlyOnTimeStopsPay()
    {
        Start(true, false, 1, 1);
        Do("PlayArea.SeatbeltClick", "wait 0.5");
        // The first leg starts with 27 s on a white timer.
        Assert.Equal("00:27", Play.TimerTxt.text);
        Assert.Equal(Color.white, Play.TimerTxt.color);
        DriveToStop(0.4f);
        ServeStop();
        // An on-time stop pays 550 XP and starts the next leg at 1:09.
        Assert.Equal(550, XP);
        Assert.Equal("01:09", Play.TimerTxt.text);
        Do("wait 72");
        // Waiting 72 s against that leg's 69 s turns the timer red and negative.
        Assert.Equal(Color.red, Play.TimerTxt.color);
        Assert.Equal("-00:02", Play.TimerTxt.text);
        DriveToStop();
        ServeStop();
        // The late stop adds no XP and no on-time stop, and the timer turns white again for the
        // next leg.
        Assert.Equal(550, XP);
        Assert.Equal(1, Play.TotalOnTimeStop);
        Assert.Equal(Color.white, Play.TimerTxt.color);
    }

    [Fact]
    public void J20_ARouteEndsOnTheWinPanel()
    {
        Start(true, false, 1, 1, unlock: 1);
        DriveRoute();
        // The win panel shows 6 passengers, no mistakes, all 3 stops on time and 1400 XP.
        Assert.Equal(("6", "0", "3/3", "1400"), (Play.PassengerTxt.text, Play.MistakesTxt.text, Play.OnTimeStopTxt.text, Play.TotalXpTxt.text));
        Assert.False(Play.PlayAreaMenu.enabled);
        Assert.Equal(1400, PlayerPrefs.GetInt("Total_XP"));
        Assert.True(PlayerPrefs.GetFloat("Total_HR") > 30);
        // Winning route 1 with route 1 unlocked moves both the current route and the unlocked
        // route to 2.
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("Map1Route"), PlayerPrefs.GetInt("Map1RouteUnlock")));
        Assert.True(BGSound.Instance.WinSound.isPlaying);
        Do("wait 0.1");
        // One interstitial is shown a moment after the win.
        Assert.Equal(1, AndroidAdMob.Client.InterstitialsShown);

        Do("PlayArea.Double_Xp");
        // Double XP adds twice the route's XP on top: 1400 + 2800 = 4200 is stored and 2,800 is
        // shown. The button then stops being interactable.
        Assert.Equal(1400 * 3, PlayerPrefs.GetInt("Total_XP"));
        Assert.Equal("2,800", Play.TotalXpTxt.text);
        Assert.False(Play.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void J20_ARouteOfMapTwoInTheMainScene()
    {
        Start(true, false, 2, 1, unlock: 1);
        DriveRoute();
        Assert.True(Play.RouteCompleted.enabled);
        Assert.Equal("3/3", Play.OnTimeStopTxt.text);
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("Map2Route"), PlayerPrefs.GetInt("Map2RouteUnlock")));
    }

    [Fact]
    public void J20_WinningARouteBelowTheUnlockedOneOnlyMovesTheRoute()
    {
        Start(true, false, 3, 2, unlock: 4);
        // GameWin is called directly, without driving the route.
        Play.GameWin();
        // Route 2 won with route 4 unlocked moves the route to 3 and leaves the unlock at 4.
        Assert.Equal((3, 4), (PlayerPrefs.GetInt("Map3Route"), PlayerPrefs.GetInt("Map3RouteUnlock")));
    }
}
