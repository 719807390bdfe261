// The host's driving scenes, Playarea (map 1) and main (maps 2 and 3), and the prefabs they load:
// vehicles, route arrows, the bus stop and the passengers.
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Each map's start pose as Map_Level places the bus: position and heading.</summary>
    public static readonly Vector3[] Starts = { new Vector3(223.41f, 1.26f, 157.18f), new Vector3(-1269.85f, -10.81f, 9.46f), new Vector3(-1536.27f, -10.76f, 80.96f) };
    /// <summary>
    /// Yaw in degrees for each map, indexed by map number minus one like Starts and Road; Along and
    /// the ParkRot entries built by Stops both turn by this value about the vertical axis.
    /// </summary>
    public static readonly float[] Headings = { 158.71f, -16.56f, -16.56f };
    /// <summary>The top of each map's road.</summary>
    static readonly float[] Road = { 0f, -12f, -12f };

    /// <summary>
    /// Distances in metres along a map's start heading, passed as d to Along: stop k of a route
    /// sits at FirstStop + StopGap * k (100, 160, 220, ...), the light trigger at 20 comes 5 m
    /// before the brake line at 25, and the negative values place the parked car and the building
    /// behind the start pose.
    /// </summary>
    public const float FirstStop = 100, StopGap = 60, SpeedZone = 50, LightTrigger = 20, BrakeLine = 25, ParkedCar = -12, Building = -25;
    /// <summary>
    /// Given to the SpeedLimit component on the speed-zone trigger as its Speed.
    /// </summary>
    public const int SpeedLimit = 50;

    /// <summary>A point d metres along map m's start heading, at height y, shifted side metres to the right.</summary>
    public static Vector3 Along(int map, float d, float y, float side = 0)
    {
        // Rotation about the vertical axis only, so the local offset (side, 0, d) is turned into
        // the map's frame: positive d runs forward along the heading and positive side runs to its
        // right.
        Quaternion q = Quaternion.Euler(0, Headings[map - 1], 0);
        // Map 1, d = 100, side = 0: the heading 158.71 degrees turns (0, 0, 100) into about
        // (36.31, 0, -93.18), giving roughly (259.72, 1.26, 63.99) before the height is replaced.
        Vector3 p = Starts[map - 1] + q * new Vector3(side, 0, d);
        // The height always comes from y, never from the start pose, so callers choose road
        // height, start height or a raised height for lights and signals.
        return new Vector3(p.x, y, p.z);
    }

    /// <summary>
    /// Reads the five static float arrays Map_Timer.TimerValue{map}_{route} by reflection, routes 1
    /// to 5 in order, so entry r - 1 belongs to route r; map 2 route 4 reads TimerValue2_4.
    /// </summary>
    static float[][] Timers(int map)
    {
        return Enumerable.Range(1, 5).Select(r => (float[])typeof(Map_Timer).GetField("TimerValue" + map + "_" + r).GetValue(null)).ToArray();
    }

    /// <summary>
    /// One ParkPositon per route, with one stop per timer value; only the count of each timer array
    /// is used, not its values. Every route of a map therefore shares the same stop spots, at road
    /// height and all facing the map heading: a route with three timers gets stops at 100, 160 and
    /// 220 m along.
    /// </summary>
    static Map_Level.ParkPositon[] Stops(int map)
    {
        return Timers(map).Select(t => new Map_Level.ParkPositon
        {
            ParkPos = t.Select((_, k) => Along(map, FirstStop + StopGap * k, Road[map - 1])).ToArray(),
            ParkRot = t.Select(_ => new Vector3(0, Headings[map - 1], 0)).ToArray(),
        }).ToArray();
    }

    /// <summary>
    /// Makes a named child, then sets its world position (transform.position, so the parent's own
    /// placement does not shift it), its tag and a collider of the given size; trigger gates pass
    /// trigger = true, solid props keep the default. The collider is returned so callers can reach
    /// its GameObject.
    /// </summary>
    static Collider Box(string name, GameObject parent, Vector3 at, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        GameObject go = Make(name, parent);
        go.transform.position = at;
        go.tag = tag;
        Collider c = go.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    static Canvas Panel(string name, GameObject parent) { return Add<Canvas>(name, parent); }

    static Text Txt(string name, GameObject parent, string text = "") { Text t = Add<Text>(name, parent); t.text = text; return t; }

    /// <summary>
    /// Shows the first texture, so textures needs at least one entry; callers keep the full array
    /// in a separate field for the scripts to swap to the other frames.
    /// </summary>
    static RawImage Icon(string name, GameObject parent, Texture[] textures)
    {
        RawImage r = Add<RawImage>(name, parent);
        r.texture = textures[0];
        return r;
    }

    // ------------------------------------------------------------ the scene

    static void BuildLevel(params int[] maps)
    {
        // The first map in the list places the ground and every one-off prop, so the main scene
        // (maps 2 and 3) lays them out along map 2's start; map 3 contributes only its stops and
        // arrows.
        int first = maps[0];
        GameObject world = Make("World");
        // The ground is 1 m thick and centred 0.5 m below the map's road height, so its top is the
        // road: for map 2 the centre is at -12.5 and the top at -12, a little below the start
        // height of -10.81.
        Box("Ground", world, Starts[first - 1] + new Vector3(0, Road[first - 1] - Starts[first - 1].y - 0.5f, 0), new Vector3(4000, 1, 4000));

        GameObject camObj = Make("Main Camera");
        camObj.tag = "MainCamera";
        Camera cam = camObj.AddComponent<Camera>();
        RCC_Camera rccCam = camObj.AddComponent<RCC_Camera>();

        // Gates and props use the start height, not the road height, so their 4 m tall trigger
        // boxes are centred where the bus starts.
        float y = Starts[first - 1].y;
        Vector3 gate = new Vector3(8, 4, 2);
        // Trigger 50 m ahead, tagged Speed, carrying the limit as its Speed.
        Box("SpeedZone", world, Along(first, SpeedZone, y), gate, "Speed", true).gameObject.AddComponent<SpeedLimit>().Speed = SpeedLimit;
        TSTrafficLight light = Add<TSTrafficLight>("TrafficLight", world);
        // Raised 3 m and shifted 6 m to the right of the road, level with the brake line.
        light.transform.position = Along(first, BrakeLine, y + 3, 6);
        // Three phases with their durations in seconds, listed green, yellow, red: 25 s in all.
        light.lights = new[]
        {
            new TSTrafficLight.TSLight { lightType = TSTrafficLight.LightType.Green, lightTime = 10 },
            new TSTrafficLight.TSLight { lightType = TSTrafficLight.LightType.Yellow, lightTime = 5 },
            new TSTrafficLight.TSLight { lightType = TSTrafficLight.LightType.Red, lightTime = 10 },
        };
        // Both gates are children of the light yet keep their own world spots; going forward from
        // the start, the light trigger at 20 m is crossed 5 m before the brake line at 25 m.
        Box("LightTrigger", light.gameObject, Along(first, LightTrigger, y), gate, "TrafficLight", true);
        Box("BrakeLine", light.gameObject, Along(first, BrakeLine, y), gate, "BrakeSignal", true);
        // Solid, non-trigger obstacles behind the start, 12 m and 25 m back, with the tags
        // TrafficCar and City.
        Box("ParkedCar", world, Along(first, ParkedCar, y), new Vector3(2, 2, 4), "TrafficCar");
        Box("Building", world, Along(first, Building, y), new Vector3(20, 10, 10), "City");

        GameObject signals = Make("Signals");
        var pooling = signals.AddComponent<Object_Pooling_Script>();
        pooling.PlayerCamera = cam;
        // One signal 60 m ahead and one 150 m behind; index i of signalAt, TrafficSignals and
        // TrafficSignals_Render refers to the same signal.
        float[] signalAt = { 60, -150 };
        pooling.TrafficSignals = signalAt.Select((d, i) => Make("Signal" + (i + 1), signals)).ToArray();
        // Runs over TrafficSignals in order and adds the TrafficSignal and Renderer components as
        // a side effect; ToArray makes it run once here, so each signal gets exactly one of each.
        pooling.TrafficSignals_Render = pooling.TrafficSignals.Select((s, i) =>
        {
            s.AddComponent<TrafficSignal>();
            s.transform.position = Along(first, signalAt[i], y + 3, 6);
            return s.AddComponent<Renderer>();
        }).ToArray();

        // Seven waiting and seven seated characters, each also registered as a prefab under
        // Characters/; the same arrays are shared by both spawners and by Map_Level below.
        GameObject[] waiting = Enumerable.Range(1, 7).Select(i => Passenger("Passenger_" + i)).ToArray();
        GameObject[] seated = Enumerable.Range(1, 7).Select(i => Asset("Seated_" + i)).ToArray();
        for (int i = 0; i < 2; i++)
        {
            GenerateCharacters gen = Add<GenerateCharacters>("CharacterSpawner" + (i + 1), world);
            // Spawners at 30 and 50 m along, 12 m to the left of the road.
            gen.transform.position = Along(first, 30 + 20 * i, y, -12);
            gen.Characters = waiting;
        }
        GameObject walkPath = Make("WalkPath", world);
        // The walk path runs 15 m to the left: its root at 0 m and Point1 to Point3 at 10, 20 and
        // 30 m.
        walkPath.transform.position = Along(first, 0, y, -15);
        for (int i = 1; i <= 3; i++) Make("Point" + i, walkPath).transform.position = Along(first, 10 * i, y, -15);
        CharacterWalking1 walker = Add<CharacterWalking1>("Walker", world);
        // The walker starts on the path root and is given the path's transform as pathGroup.
        walker.transform.position = Along(first, 0, y, -15);
        walker.pathGroup = walkPath.transform;
        walker.distance = 0.5f;
        Add<RCC_UIDashboardButton>("DashboardButton", world);

        // Builds and registers the four bus and two taxi prefabs, each wired to this scene's RCC
        // camera.
        BuildVehicles(rccCam);
        // Arrow prefabs are made for every map and route, 15 in all, whichever maps this scene
        // holds.
        for (int m = 1; m <= 3; m++)
            for (int r = 1; r <= 5; r++) Arrows(m, r);

        GameObject level = Make("PlayArea");
        level.AddComponent<Button>();
        Map_Level ml = level.AddComponent<Map_Level>();
        // Bus and taxi share one bus-stop transform as their parking place.
        ml.ParkingPlace = ml.ParkingPlacetaxi = BusStop().transform;
        ml.BusCharacters = seated.Select(s => s.transform).ToArray();
        ml.Characters = waiting.Select(s => s.transform).ToArray();
        // A map this scene lacks gets an empty array rather than null, so every list field is set;
        // ParkPosList holds map 1, ParkPos_1List map 2 and ParkPos_2List map 3.
        Map_Level.ParkPositon[] none = new Map_Level.ParkPositon[0];
        ml.ParkPosList = maps.Contains(1) ? Stops(1) : none;
        ml.ParkPos_1List = maps.Contains(2) ? Stops(2) : none;
        ml.ParkPos_2List = maps.Contains(3) ? Stops(3) : none;
        // Four skybox materials in the order Day, Fog, Night, Snow.
        ml.Skybox_Mat = new[] { "Day", "Fog", "Night", "Snow" }.Select(n => new Material("Sky" + n)).ToArray();
        ml.Rain = Make("Rain", world);
        // Weather effects start switched off.
        ml.Rain.SetActive(false);
        ml.Snow = Make("Snow", world);
        ml.Snow.SetActive(false);
        ml.AmountCars = Add<TSTrafficSpawner>("TrafficSpawner", world);
        // The traffic spawner is set to 5 cars.
        ml.AmountCars.amount = 5;

        PlayArea pa = level.AddComponent<PlayArea>();
        BuildHud(pa, level);
        pa.Rcc_Cam = rccCam;
    }

    /// <summary>
    /// Creates every HUD element under one Hud object and stores it on PlayArea; the tutorial
    /// panels and the game-over panel start disabled, which keeps them out of Look's listing.
    /// </summary>
    static void BuildHud(PlayArea pa, GameObject level)
    {
        GameObject hud = Make("Hud", level);
        pa.PlayAreaMenu = Panel("PlayAreaMenu", hud);
        pa.PauseMenu = Panel("PauseMenu", hud);
        pa.TutorialMenu = Enumerable.Range(1, 3).Select(i => Panel("Tutorial" + i, hud)).ToArray();
        foreach (Canvas t in pa.TutorialMenu) t.enabled = false;
        pa.RouteCompleted = Panel("RouteCompleted", hud);
        pa.Game_over = Panel("GameOver", hud);
        pa.Game_over.enabled = false;
        pa.PassengerTxt = Txt("PassengerTxt", hud);
        pa.OnTimeStopTxt = Txt("OnTimeStopTxt", hud);
        pa.MistakesTxt = Txt("MistakesTxt", hud);
        pa.TotalXpTxt = Txt("TotalXpTxt", hud);
        // Eight message texts, each showing its own key and carrying an Animation with a 1 s clip
        // named Show plus the key; MspPrint follows this order, so index 0 is OnTime and index 7
        // is Seatbelt.
        string[] messages = { "OnTime", "GoodSignal", "RedSignal", "HardBrake", "Crash", "OverSpeed", "NoSeatbelt", "Seatbelt" };
        pa.MspPrint = messages.Select(m =>
        {
            Text t = Txt("Msg" + m, hud, m);
            t.gameObject.AddComponent<Animation>().AddClip("Show" + m, 1);
            return t;
        }).ToArray();
        pa.XPTxt = Txt("XPTxt", hud);
        pa.TimerTxt = Txt("TimerTxt", hud);
        pa.SmilyTxt = Txt("SmilyTxt", hud);
        // Each icon starts on the first texture of its set, so the smiley shows smile, the wiper
        // wiper_off and the engine icon engine_on; the full arrays stay on PlayArea for switching
        // frames.
        pa.SmillyT = Texs("smile", "frown", "crash");
        pa.Smilly = Icon("Smiley", hud, pa.SmillyT);
        pa.WiperTex = Texs("wiper_off", "wiper_slow", "wiper_fast");
        pa.Wiper = Icon("Wiper", hud, pa.WiperTex);
        pa.DoorTex = Texs("door_open", "door_close");
        pa.Door = Icon("Door", hud, pa.DoorTex);
        pa.HeadT = Texs("light_off", "light_on");
        pa.headL = Icon("HeadLight", hud, pa.HeadT);
        pa.SeatBeltTex = Texs("seatbelt_off", "seatbelt_on");
        pa.SeatBelt = Icon("SeatBelt", hud, pa.SeatBeltTex);
        pa.AutoStartTex = Texs("engine_on", "engine_off");
        pa.AutoStart = Icon("AutoStart", hud, pa.AutoStartTex);
        pa.GearButton = Icon("GearButton", hud, Texs("gear"));
        // The gear button is given a RectTransform on top of its RawImage.
        pa.GearButton.gameObject.AddComponent<RectTransform>();
        pa.BrakeSlider = Add<Slider>("BrakeSlider", hud);
        pa.MeterBox = Make("MeterBox", hud);
        pa.LoadingBar = Make("LoadingBar", hud);
        // The loading bar and the seat-belt button start hidden.
        pa.LoadingBar.SetActive(false);
        pa.AutoGear = Make("AutoGear", hud);
        pa.ManualGear = Make("ManualGear", hud);
        pa.SeatBeltButton = Make("SeatBeltButton", hud);
        pa.SeatBeltButton.SetActive(false);
        pa.WiperButton = Make("WiperButton", hud);
        pa.Speedt = Txt("SpeedTxt", hud);
    }

    // ------------------------------------------------------------ prefabs

    static GameObject Asset(string name)
    {
        // A bare named object with no components, registered under the path Characters/ plus its
        // name.
        GameObject go = Make(name);
        Engine.RegisterPrefab("Characters/" + name, go);
        return go;
    }

    static GameObject Passenger(string name)
    {
        // Waiting passengers are tagged Character, start in idle mode, and carry an Animator and a
        // splineMove.
        GameObject go = Make(name);
        go.tag = "Character";
        go.AddComponent<Animator>();
        go.AddComponent<splineMove>();
        go.AddComponent<CharacterWalking>().Current_Mode = CharacterWalking.Character_Mode.Idle;
        // The trigger collider is on a child named Trigger with the TriggerAICharacter script, not
        // on the passenger root.
        Add<TriggerAICharacter>("Trigger", go).gameObject.AddComponent<Collider>().isTrigger = true;
        Engine.RegisterPrefab("Characters/" + name, go);
        return go;
    }

    static GameObject BusStop()
    {
        GameObject stop = Make("BusStop");
        stop.tag = "ParkingPlace";
        // A flat 16 x 16 m pad 0.1 m thick, tagged ParkingPlace and not a trigger.
        stop.AddComponent<Collider>().size = new Vector3(16, 0.1f, 16);
        // Three child points named 1, 2 and 3 at local x 4.5, with z = 2(i - 2) giving -2, 0 and
        // 2.
        for (int i = 1; i <= 3; i++) Make(i.ToString(), stop, new Vector3(4.5f, 0.05f, 2f * (i - 2)));
        stop.AddComponent<DropPassenger>().Out_PassengerNo = 3;
        Engine.RegisterPrefab("Stops/BusStop", stop);
        return stop;
    }

    /// <summary>
    /// Eight trigger gates tagged Arrow at 15 + 25i m along the map's heading for i = 1 to 8, that
    /// is 40, 65, ..., 215 m, at start height; every route of a map gets this same layout,
    /// registered under Arrows/Map{map}_{route}.
    /// </summary>
    static void Arrows(int map, int route)
    {
        GameObject root = Make("Map" + map + "_" + route);
        Arrow arrow = root.AddComponent<Arrow>();
        arrow.Arrows = Enumerable.Range(1, 8).Select(i =>
        {
            Collider c = Box(i.ToString(), root, Along(map, 15 + 25 * i, Starts[map - 1].y), new Vector3(8, 4, 2), "Arrow", true);
            // Every gate starts inactive.
            c.gameObject.SetActive(false);
            return c.gameObject;
        }).ToArray();
        Engine.RegisterPrefab("Arrows/Map" + map + "_" + route, root);
    }

    static void BuildVehicles(RCC_Camera cam)
    {
        // Four buses Bus_1 to Bus_4 and two taxis Taxi_1 and Taxi_2, registered under Bus/ and
        // Taxi/.
        for (int i = 1; i <= 4; i++) Vehicle("Bus_" + i, true, cam, 250 + 50 * i);
        for (int i = 1; i <= 2; i++) Vehicle("Taxi_" + i, false, cam, 150 + 30 * i);
    }

    static void Vehicle(string name, bool bus, RCC_Camera cam, float rpmScale)
    {
        GameObject root = Make(name);
        root.AddComponent<Rigidbody>();
        // Half length, half track and wheel height: a bus is 10 m long with wheels 1.2 m either
        // side, a taxi 4.4 m long with 0.9 m.
        float half = bus ? 5 : 2.2f, width = bus ? 1.2f : 0.9f, low = bus ? -1f : -0.6f;
        // Local function closing over root and low, so every wheel sits at the chosen height under
        // this vehicle.
        RCC_WheelCollider Wheel(string n, float x, float z)
        {
            RCC_WheelCollider w = Add<RCC_WheelCollider>(n, root);
            w.transform.localPosition = new Vector3(x, low, z);
            w.wheelCollider = w.gameObject.AddComponent<WheelCollider>();
            return w;
        }
        RCC_CarControllerV3 car = root.AddComponent<RCC_CarControllerV3>();
        // Axles sit 1 m in from each end, at z plus or minus 4 on a bus and plus or minus 1.2 on a
        // taxi; left wheels take negative x.
        car.FrontLeftWheelCollider = Wheel("FL", -width, half - 1);
        car.FrontRightWheelCollider = Wheel("FR", width, half - 1);
        car.RearLeftWheelCollider = Wheel("RL", -width, 1 - half);
        car.RearRightWheelCollider = Wheel("RR", width, 1 - half);
        car.acceleration = bus ? 4 : 6;

        GameObject body = Make("Body", root);
        body.tag = "Player_Collider";
        // Body collider 0.4 m wider than the wheel track and as long as the vehicle: 2.8 x 2 x 10
        // m for a bus, 2.2 x 2 x 4.4 m for a taxi.
        body.AddComponent<MeshCollider>().size = new Vector3(width * 2 + 0.4f, 2, half * 2);
        Camera mirror = Add<Camera>("Mirror", root);
        GameObject driver = Make("Driver", root);
        GameObject kmNeedle = Make("KMNeedle", root), rpmNeedle = Make("RPMNeedle", root);
        GameObject headLight = Make("HeadLights", root);
        Animation door = Add<Animation>("Door", root);
        door.AddClip("OpenDoor", 1);
        door.AddClip("CloseDoor", 1);
        GameObject seats = Make("Seats", root);
        // Ten seats on alternating sides, odd seats at x -0.6 and even at 0.6, stepping 0.6 m back
        // from half - 2: on a bus seat 1 is at z 2.4 and seat 10 at -3.
        Transform[] seatPoints = Enumerable.Range(1, 10).Select(i => Make("Seat" + i, seats, new Vector3(i % 2 == 0 ? 0.6f : -0.6f, 0, half - 2 - i * 0.6f)).transform).ToArray();

        // Boarding path on the right side: 2 m out from the body, to just outside the door, then
        // into the middle 1 m further back.
        Path("path1", root, new Vector3(width + 2, low, half - 1.5f), new Vector3(width + 0.3f, low, half - 1.5f), new Vector3(0, low, half - 2.5f));
        // Buses get three exit paths, taxis one; each starts just inside the right side and ends 6
        // m out, 3i m further back, so a bus's paths end at z 0.5, -2.5 and -5.5.
        for (int i = 1; i <= (bus ? 3 : 1); i++)
            Path("OutPath" + i, root, new Vector3(width - 0.2f, low, half - 1.5f), new Vector3(width + 2, low, half - 1.5f), new Vector3(width + 6, low, half - 1.5f - 3 * i));

        Play_AreaBus controls = Add<Play_AreaBus>("Play_AreaBus", root);
        controls.Rcc = car;
        controls.Rcc_Cam = cam;

        if (bus)
        {
            BusDrive drive = root.AddComponent<BusDrive>();
            // Seven seated points named 1 to 7 nested under Chassis/Bus/StableCharacter, at z =
            // 0.8i - 3, from -2.2 to 2.6.
            GameObject stable = Make("StableCharacter", Make("Bus", Make("Chassis", root)));
            for (int i = 1; i <= 7; i++) Make(i.ToString(), stable, new Vector3(0, 0, i * 0.8f - 3));
            drive.Wiper = Add<Animation>("Wiper", root);
            drive.Wiper.AddClip("Wipar", 1);
            drive.Wiper.AddClip("WiparStop", 1);
            drive.Door = door;
            drive.Mirror = mirror;
            drive.Driver = driver;
            drive.KMNeedle = kmNeedle;
            drive.RPMNeedle = rpmNeedle;
            drive.HeadLight = headLight;
            drive.CharacPos = seatPoints;
            GameObject interior = Make("Interior", root);
            // The dashboard script gets its own dial objects and four lamp materials, apart from
            // the needles given to the drive script.
            Bus_Interior dash = interior.AddComponent<Bus_Interior>();
            dash.RPMNeedle = Make("RPMDial", interior);
            dash.KMHNeedle = Make("KMHDial", interior);
            dash.LeftIndicator = new Material("LeftIndicator");
            dash.RightIndicator = new Material("RightIndicator");
            dash.ParkLight = new Material("ParkLight");
            dash.Headlight = new Material("HeadlightLamp");
            drive.Interior = interior;
            Engine.RegisterPrefab("Bus/" + name, root);
        }
        else
        {
            Car_Driver drive = root.AddComponent<Car_Driver>();
            drive.Door = door;
            drive.Mirror = mirror;
            drive.Driver = driver;
            drive.KMNeedle = kmNeedle;
            drive.RPMNeedle = rpmNeedle;
            drive.headLight = headLight;
            drive.CharacPos = seatPoints;
            Engine.RegisterPrefab("Taxi/" + name, root);
        }
    }

    /// <summary>
    /// Waypoints are named Waypoint0 onward and placed relative to the path object, which itself
    /// sits at its parent's origin.
    /// </summary>
    static void Path(string name, GameObject parent, params Vector3[] points)
    {
        GameObject path = Make(name, parent);
        path.AddComponent<PathManager>();
        for (int i = 0; i < points.Length; i++) Make("Waypoint" + i, path, points[i]);
    }
}
