using System;
using System.Linq;
using UnityEngine;

/// <summary>A level reached from the menu as a player reaches it, and a player's way of driving to a stop.</summary>
public abstract class Driving : World
{
    protected PlayArea Play => Find<PlayArea>();
    protected Map_Level Level => Find<Map_Level>();
    protected RCC_CarControllerV3 Car => Host.Car();

    /// <summary>Menu, mode, vehicle and route buttons, then the loading screen, then the tutorial closed.</summary>
    protected void Start(bool career, bool taxi, int map, int route = 1, string weather = "Day_Click", bool engineOn = true, int unlock = 5, bool closeTutorial = true)
    {
        PlayerPrefs.SetInt("AutoStart", engineOn ? 1 : 0);
        PlayerPrefs.SetInt("Map" + map + "RouteUnlock", unlock);
        Menu();
        Do(career ? "Splash.Career_Mode" : "Splash.Free_Mode");
        if (taxi) Do("Splash.Choose_Bus_Taxi_Click");
        Do(career ? "Splash.Map" + map + "RouteClick " + route : "Splash." + weather, career ? "wait 0" : "Splash.FreeModeMapClick " + map);
        Do("wait 4.2");
        if (closeTutorial && Play.TutorialMenu[0].enabled) Do("PlayArea.CloseTutorialClick 1");
    }

    protected int XP => Play.TotalXP;
    protected int Mistakes => Play.TotalMistakes;

    /// <summary>Drives on for the given seconds with the pedals as they are.</summary>
    protected void Drive(float throttle, float seconds) { Do("throttle " + throttle, "wait " + seconds, "throttle 0"); }

    /// <summary>Distance left to the current stop along the vehicle's heading.</summary>
    protected float Ahead => Vector3.Dot(Level.ParkPlace.position - Car.transform.position, Car.transform.forward);

    /// <summary>Throttle until the stop is a braking distance away, then brake to a standstill on it.</summary>
    protected void DriveToStop(float throttle = 0.6f)
    {
        Do("throttle " + throttle);
        for (int i = 0; i < 3000 && Ahead > Car.speed * Car.speed / 3.6f / 3.6f / 20f + 0.5f; i++) Do("wait 0.02");
        Do("throttle 0", "brake 1");
        for (int i = 0; i < 500 && Car.speed > 0; i++) Do("wait 0.02");
        Do("brake 0", "wait 0.1");
    }

    /// <summary>At a stop: opens the door, waits for the boarding to end, closes it and waits to be freed.</summary>
    protected void ServeStop()
    {
        Do("PlayArea.DoorClick");
        for (int i = 0; i < 300 && !Play.Door.enabled; i++) Do("wait 0.1");
        Do("PlayArea.DoorClick", "wait 2.1");
    }

    /// <summary>Drives the whole route, stop by stop, until the win panel opens.</summary>
    protected void DriveRoute()
    {
        Do("PlayArea.SeatbeltClick", "wait 0.5");
        for (int stop = 0; stop < 8 && !Play.RouteCompleted.enabled; stop++)
        {
            DriveToStop(0.4f);
            if (Play.Door.enabled) ServeStop(); else Do("wait 0.6");
        }
    }
}
