/*
 * Sets up a driving level when the scene loads. It spawns the bus or taxi prefab chosen in
 * PlayerPrefs and hands it to PlayArea and RCC_Camera. In mode 1 it loads the route's arrows, then
 * sets the start pose, traffic amount, fog, skybox and weather for the stored map and route. Any
 * other mode sets GameOver and uses the stored Weather value instead. Stops come from the
 * ParkPositon tables, indexed by map, by LevelNo - 1 and by ParkNo; ChangePark steps through them
 * until CheckWin reports the last. Waiting passengers live in GenCharacters, and each boarding
 * seats a model, counts a passenger and enables the door once nobody is left waiting.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Collections;
using SWS;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Map_Level : MonoBehaviour
{
    /// <summary>
    /// Only one of these is instantiated, chosen by SelectVehical. The other stays null, so
    /// bus-only methods such as SpawnBusCharacters need bus mode.
    /// </summary>
    private GameObject Bus;
    private GameObject Taxi;

    public Transform ParkingPlace;
    public Transform ParkingPlacetaxi;
    public Transform ParkPlace;

    /// <summary>
    /// Static, so it survives scene loads; Awake resets it to 0 every time a level starts.
    /// </summary>
    public static int path_No = 1;

    /// <summary>
    /// Seated passenger models, in boarding order. DespawnCharacter appends to it, and
    /// Walk_out_characters removes from the front, three per stop in bus mode, so it must hold at
    /// least three entries by then.
    /// </summary>
    public List<Transform> BusTakeCharacters = new List<Transform>();
    /// <summary>
    /// Passengers waiting at the current stop. Boarding removes them, and an empty list is the
    /// signal to enable PlayArea's door.
    /// </summary>
    public List<Transform> GenCharacters = new List<Transform>();

    /// <summary>
    /// Seated passenger prefabs. SpawnBusCharacters reads indexes 0 to 6, so at least seven are
    /// needed, and DespawnNo wraps at this length.
    /// </summary>
    public Transform[] BusCharacters;
    /// <summary>
    /// Walking passenger prefabs placed at stops. CharacterNo cycles through them across stops.
    /// </summary>
    public Transform[] Characters;


    /// <summary>
    /// One table per map: this one for map 1, ParkPos_1List for map 2, ParkPos_2List for map 3.
    /// Each entry is one route, read at LevelNo - 1, and its arrays list the stops in order, read
    /// at ParkNo.
    /// </summary>
    public ParkPositon[] ParkPosList;
    public ParkPositon[] ParkPos_1List;
    public ParkPositon[] ParkPos_2List;

    /// <summary>
    /// Indexes 0 to 3 are used, so at least four materials are needed; index 1 is paired with fog
    /// and rain and index 3 with snow.
    /// </summary>
    public Material[] Skybox_Mat;

    public GameObject Rain;
    public GameObject Snow;
    /// <summary>
    /// Starts at -1 so the first pre-increment in the bus stop loop gives index 0. The taxi path
    /// instead sets it to 0 directly.
    /// </summary>
    int CharacterNo = -1;
    int DespawnNo = -1;
    int spawnNo = -1;
    /// <summary>
    /// Index of the current stop. It starts at 0 and only ChangePark raises it.
    /// </summary>
    public int ParkNo = 0;
    int mapNo;
    public int LevelNo;
    GameObject[] pos;

    public TSTrafficSpawner AmountCars;


    /// <summary>
    /// Seat slot counter cycling 0 to 9 over BusDrive.CharacPos, so the bus needs at least ten
    /// slots.
    /// </summary>
    int CharacPosNo = -1;
    /// <summary>
    /// Number of stops on the current route. It stays 0 until the first stop is generated, half a
    /// second after Awake.
    /// </summary>
    public int ParkLength;
    /// <summary>
    /// Parallel arrays: ParkRot[i] holds the Euler angles for the stop placed at ParkPos[i].
    /// </summary>
    [System.Serializable]
    public class ParkPositon
    {
        public Vector3[] ParkPos;
        public Vector3[] ParkRot;
    }
    void Awake()
    {
        // timeScale is global and carries across scene loads, so this clears any pause or
        // slow-down left by the previous scene.
        Time.timeScale = 1;

       

        path_No = 0;

        // Stored vehicle numbers are zero-based while prefab names start at 1, so BusNo 0 loads
        // "Bus/Bus_1".
        int BusNo = PlayerPrefs.GetInt("Bus_");
        int TaxiNo = PlayerPrefs.GetInt("Taxi_");
        // 0 selects the bus and 1 the taxi; any other value spawns no vehicle.
        if (PlayerPrefs.GetInt("SelectVehical") == 0)
        {
            Bus = Instantiate(Resources.Load("Bus/Bus_" + (BusNo + 1))) as GameObject;
            GetComponent<PlayArea>().PlayerBus = Bus;
            FindObjectOfType<RCC_Camera>().playerCar = Bus.transform;
        }
        else if (PlayerPrefs.GetInt("SelectVehical") == 1)
        {
            Taxi = Instantiate(Resources.Load("Taxi/Taxi_" + (TaxiNo + 1))) as GameObject;
            GetComponent<PlayArea>().PlayerBus = Taxi;
            FindObjectOfType<RCC_Camera>().playerCar = Taxi.transform;
        }

        int mode = PlayerPrefs.GetInt("Mode");
        if (mode == 1)
        {
            if (PlayerPrefs.GetInt("SelectVehical") == 0)//for Bus mode
            {
                mapNo = PlayerPrefs.GetInt("Map");
                // The route comes from the key ChooseMap writes. For example, map 2 route 3 loads
                // the prefab "Arrows/Map2_3".
                LevelNo = PlayerPrefs.GetInt("Map" + mapNo + "Route");
                Instantiate(Resources.Load("Arrows/Map" + mapNo + "_" + LevelNo));

              

                SetPositonBus();
            }
            else if (PlayerPrefs.GetInt("SelectVehical") == 1)//for Taxi mode
            {
                mapNo = PlayerPrefs.GetInt("Map");
                LevelNo = PlayerPrefs.GetInt("Map" + mapNo + "Route");
                Instantiate(Resources.Load("Arrows/Map" + mapNo + "_" + LevelNo));



                SetPositonTaxi();
            }
        }
        else
        {
            // Outside mode 1 there are no stops or passengers; the level is flagged GameOver from
            // the start and only weather and the start pose are applied.
            GetComponent<PlayArea>().GameOver = true;
            // Weather values 1 to 4 each set eight traffic cars and a skybox; 3 adds fog and rain,
            // and 4 adds snow. Any other value leaves the traffic amount and the scene's lighting
            // as authored.
            if (PlayerPrefs.GetInt("Weather") == 1)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[0];
            }
            else if (PlayerPrefs.GetInt("Weather") == 2)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[2];
            }
            else if (PlayerPrefs.GetInt("Weather") == 3)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = true;
                RenderSettings.skybox = Skybox_Mat[1];
                Rain.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("Weather") == 4)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[3];
                Snow.SetActive(true);
            }

            mapNo = PlayerPrefs.GetInt("Map");
            if (mapNo == 1)
            {
                Debug.Log(mapNo);
                if (PlayerPrefs.GetInt("SelectVehical") == 0)
                {
                    Bus.transform.position = new Vector3(223.41f, 1.26f, 157.18f);
                    Bus.transform.rotation = Quaternion.Euler(0, 158.71f, 0);
                }
                else if (PlayerPrefs.GetInt("SelectVehical") == 1)
                {
                    Taxi.transform.position = new Vector3(223.41f, 0.83f, 157.18f);
                    Taxi.transform.rotation = Quaternion.Euler(0, 158, 0);
                    Debug.Log(Taxi);
                }
            }


            else if (mapNo == 2)
            {

                // On maps 2 and 3, any non-zero SelectVehical takes the taxi branch, unlike map 1,
                // which checks for 1 explicitly.
                if ((PlayerPrefs.GetInt("SelectVehical") == 0))
                {
                    Bus.transform.position = new Vector3(-1269.85f, -10.81f, 9.46f);
                    Bus.transform.rotation = Quaternion.Euler(0, -16.56f, 0);
                    Debug.Log(Bus);
                }
                else
                {
                    Taxi.transform.position = new Vector3(-1269.85f, -10.81f, 9.46f);
                    Taxi.transform.rotation = Quaternion.Euler(0, -16.56f, 0);
                   
                }
            }
            else if (mapNo == 3)
            {
                if ((PlayerPrefs.GetInt("SelectVehical") == 0))
                {
                    Bus.transform.position = new Vector3(-1536.27f, -10.76f, 80.96f);
                    Bus.transform.rotation = Quaternion.Euler(0, -16.56f, 0);
                }
                else
                {
                    Taxi.transform.position = new Vector3(-1536.27f, -10.76f, 80.96f);
                    Taxi.transform.rotation = Quaternion.Euler(0, -16.56f, 0);
                }
            }
        }

    }

    /// <summary>
    /// Places the taxi at the map's start pose and applies the traffic amount, fog, skybox and
    /// weather for LevelNo. It then schedules the first stop. A LevelNo outside 1 to 5 only sets
    /// the pose.
    /// </summary>
    void SetPositonTaxi()
    {
        if (mapNo == 1)
        {
            Taxi.transform.position = new Vector3(223.41f, 0.83f, 157.18f);          
            Taxi.transform.rotation = Quaternion.Euler(0, 158.71f, 0);

            // On map 1, routes 2 and 3 set no skybox, so the scene's own skybox stays.
            if (LevelNo == 1)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[0];
            }
            else if (LevelNo == 2)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 3)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 4)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = true;
                Rain.SetActive(true);
            }
            else if (LevelNo == 5)
            {
                AmountCars.amount = 8;
                RenderSettings.fog = false;
                Snow.SetActive(true);
            }
        }
        else if (mapNo == 2)
        {
            Taxi.transform.position = new Vector3(-1269.85f, -11.25f, 9.46f);
            Taxi.transform.rotation = Quaternion.Euler(0, -16.56f, 0);
            if (LevelNo == 1)
            {
                AmountCars.amount = 10;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[0];
            }
            else if (LevelNo == 2)
            {
                AmountCars.amount = 11;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[2];
            }
            else if (LevelNo == 3)
            {
                AmountCars.amount = 12;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[2];
            }
            else if (LevelNo == 4)
            {
                AmountCars.amount = 10;
                RenderSettings.fog = true;
                RenderSettings.skybox = Skybox_Mat[1];
                Rain.SetActive(true);
            }
            else if (LevelNo == 5)
            {
                AmountCars.amount = 12;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[3];
                Snow.SetActive(true);
            }
        }
        else if (mapNo == 3)
        {
            Taxi.transform.position = new Vector3(-1536.27f, -11.25f, 80.96f);
            Taxi.transform.rotation = Quaternion.Euler(0, -16.56f, 0);
            if (LevelNo == 1)
            {
                AmountCars.amount = 10;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[0];
            }
            else if (LevelNo == 2)
            {
                AmountCars.amount = 12;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[2];
            }
            else if (LevelNo == 3)
            {
                AmountCars.amount = 11;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[2];
            }
            else if (LevelNo == 4)
            {
                AmountCars.amount = 10;
                RenderSettings.fog = true;
                RenderSettings.skybox = Skybox_Mat[1];
                Rain.SetActive(true);
            }
            else if (LevelNo == 5)
            {
                AmountCars.amount = 13;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[3];
                Snow.SetActive(true);
            }
        }

        // Invoke finds the method by its name as a string, so renaming GenerateTaxi_StopPlace
        // without changing this string makes the call silently do nothing.
        Invoke("GenerateTaxi_StopPlace", 0.5f);
    }

    /// <summary>
    /// Bus version of the level setup. It sets the start pose and route settings, then schedules
    /// both the first stop with its three passengers and the seven seated models, half a second
    /// later.
    /// </summary>
    void SetPositonBus()
    {
        if (mapNo == 1)//Bus
        {
            Bus.transform.position = new Vector3(223.41f, 1.26f, 157.18f);          
            Bus.transform.rotation = Quaternion.Euler(0, 158.71f, 0);


            if (LevelNo == 1)
            {

                AmountCars.amount = 8;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[0];
            }
            else if (LevelNo == 2)
            {
             
                AmountCars.amount = 8;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 3)
            {
               
                AmountCars.amount = 8;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 4)
            {
           
                AmountCars.amount = 8;
                RenderSettings.fog = true;
                RenderSettings.skybox = Skybox_Mat[1];
                Rain.SetActive(true);
            }
            else if (LevelNo == 5)
            {
           
                AmountCars.amount = 8;
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[3];
                Snow.SetActive(true);
            }
        }
        else if (mapNo == 2)
        {
            Bus.transform.position = new Vector3(-1269.85f, -10.81f, 9.46f);
            Bus.transform.rotation = Quaternion.Euler(0, -16.56f, 0);

            // On maps 2 and 3, route 1 leaves the traffic amount unchanged, and routes 4 and 5
            // change only the traffic amount, keeping the scene's fog and skybox.
            if (LevelNo == 1)
            {
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[0];
            }
            else if (LevelNo == 2)
            {            
                AmountCars.amount = 23;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 3)
            {
            
                AmountCars.amount = 15;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 4)
            {
            
                AmountCars.amount = 12;
            }
            else if (LevelNo == 5)
            {
            
                AmountCars.amount = 12;
            }

        }
        else if (mapNo == 3)
        {
            Bus.transform.position = new Vector3(-1536.27f, -10.76f, 80.96f);
            Bus.transform.rotation = Quaternion.Euler(0, -16.56f, 0);
            if (LevelNo == 1)
            {
                RenderSettings.fog = false;
                RenderSettings.skybox = Skybox_Mat[0];
            }
            else if (LevelNo == 2)
            {
            
                AmountCars.amount = 23;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 3)
            {
            
                AmountCars.amount = 15;
                RenderSettings.fog = false;
            }
            else if (LevelNo == 4)
            {
            
                AmountCars.amount = 12;
            }
            else if (LevelNo == 5)
            {
            
                AmountCars.amount = 12;
            }
        }

        // Both methods are found by name; keep these strings in step with the method names.
        Invoke("GenerateBus_StopPlace", 0.5f);
        Invoke("SpawnBusCharacters", 0.5f);
    }

    /// <summary>
    /// Spawns the current stop with one waiting passenger. The row is picked by map, by LevelNo - 1
    /// and by ParkNo. For example, map 2, route 3, ParkNo 0 reads ParkPos_1List[2].ParkPos[0] with
    /// its matching ParkRot.
    /// </summary>
    void GenerateTaxi_StopPlace()
    {

        // Resetting to 0 makes the first taxi passenger Characters[0]. Later passengers
        // pre-increment from here.
        CharacterNo = 0;
        if (mapNo == 1)
        {
            ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPosList[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPosList[LevelNo - 1].ParkRot[ParkNo]));
            ParkLength = ParkPosList[LevelNo - 1].ParkPos.Length;
        }
        else if (mapNo == 2)
        {
            ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPos_1List[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPos_1List[LevelNo - 1].ParkRot[ParkNo]));
            ParkLength = ParkPos_1List[LevelNo - 1].ParkPos.Length;
        }
        else if (mapNo == 3)
        {
            ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPos_2List[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPos_2List[LevelNo - 1].ParkRot[ParkNo]));
            ParkLength = ParkPos_2List[LevelNo - 1].ParkPos.Length;
        }

        // Finds the child named "2" by a path built from the spawned stop's name, so the stop
        // prefab must have such a child; the passenger takes its position and rotation.
        GameObject Pos2 = GameObject.Find(ParkPlace.name + "/2");





        GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], Pos2.transform.position, Pos2.transform.rotation));
    }

    /// <summary>
    /// Spawns the current stop and places three passengers at its children "1", "2" and "3".
    /// CharacterNo wraps through Characters: with four prefabs and CharacterNo at -1, this stop
    /// gets indexes 0, 1, 2 and the next stop gets 3, 0, 1.
    /// </summary>
    void GenerateBus_StopPlace()
    {
        if (mapNo == 1)
        {
            ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPosList[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPosList[LevelNo - 1].ParkRot[ParkNo]));

            pos = new GameObject[3];
            pos[0] = GameObject.Find(ParkPlace.name + "/1");
            pos[1] = GameObject.Find(ParkPlace.name + "/2");
            pos[2] = GameObject.Find(ParkPlace.name + "/3");

            for (int i = 0; i < 3; i++)
            {
                CharacterNo++;
                if (CharacterNo < Characters.Length)
                {

                    GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));

                }
                else
                {
                    CharacterNo = 0;
                    GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));
                }
            }

            // The stop count is taken from the same route row, so CheckWin and ChangePark measure
            // against this route's length.
            ParkLength = ParkPosList[LevelNo - 1].ParkPos.Length;
        }
        else if (mapNo == 2)
        {
            ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPos_1List[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPos_1List[LevelNo - 1].ParkRot[ParkNo]));

            pos = new GameObject[3];
            pos[0] = GameObject.Find(ParkPlace.name + "/1");
            pos[1] = GameObject.Find(ParkPlace.name + "/2");
            pos[2] = GameObject.Find(ParkPlace.name + "/3");

            for (int i = 0; i < 3; i++)
            {
                CharacterNo++;
                if (CharacterNo < Characters.Length)
                {

                    GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));

                }
                else
                {
                    CharacterNo = 0;
                    GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));
                }
            }

            ParkLength = ParkPos_1List[LevelNo - 1].ParkPos.Length;

        }
        else if (mapNo == 3)
        {
            ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPos_2List[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPos_2List[LevelNo - 1].ParkRot[ParkNo]));

            pos = new GameObject[3];
            pos[0] = GameObject.Find(ParkPlace.name + "/1");
            pos[1] = GameObject.Find(ParkPlace.name + "/2");
            pos[2] = GameObject.Find(ParkPlace.name + "/3");

            for (int i = 0; i < 3; i++)
            {
                CharacterNo++;
                if (CharacterNo < Characters.Length)
                {

                    GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));

                }
                else
                {
                    CharacterNo = 0;
                    GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));
                }
            }

            ParkLength = ParkPos_2List[LevelNo - 1].ParkPos.Length;

        }
    }
    /// <summary>
    /// Fills seats 1 to 7 under the bus's Chassis/Bus/StableCharacter path with BusCharacters[0] to
    /// [6]. Bus is read directly, so this only works in bus mode.
    /// </summary>
    public void SpawnBusCharacters()
    {
        Transform Character;
        string BusPath;
        for (int i = 1; i < 8; i++)
        {
            BusPath = Bus.name + "/Chassis/Bus/StableCharacter/" + i;
            Character = PoolBoss.SpawnOutsidePool(BusCharacters[i - 1], Vector3.zero, Quaternion.identity);
            // Parenting keeps the world pose, which is the origin here, so the local pose is
            // zeroed next to snap each model onto its seat anchor.
            Character.parent = GameObject.Find(BusPath).transform;
            Character.localPosition = Vector3.zero;
            Character.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Always removes the current stop, then spawns the next one if there is one. With ParkLength
    /// 4, moving from ParkNo 2 spawns stop 3; at ParkNo 3 the stop is removed and no new one
    /// appears.
    /// </summary>
    public void ChangePark()
    {
        PoolBoss.Despawn(ParkPlace);
        if (mapNo == 1)
        {
            if (ParkNo < ParkLength - 1)
            {
                ParkNo++;
                ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPosList[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPosList[LevelNo - 1].ParkRot[ParkNo]));
            }
        }
        else if (mapNo == 2)
        {
            if (ParkNo < ParkLength - 1)
            {
                ParkNo++;
                ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPos_1List[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPos_1List[LevelNo - 1].ParkRot[ParkNo]));
            }
        }
        else if (mapNo == 3)
        {
            if (ParkNo < ParkLength - 1)
            {
                ParkNo++;
                ParkPlace = PoolBoss.SpawnOutsidePool(ParkingPlace, ParkPos_2List[LevelNo - 1].ParkPos[ParkNo], Quaternion.Euler(ParkPos_2List[LevelNo - 1].ParkRot[ParkNo]));
            }
        }

    }
    /// <summary>
    /// Sends waiting passengers toward the vehicle. In bus mode, after 2 s the first three in
    /// GenCharacters start walking 0.75 s apart, so the list must hold at least three. In taxi
    /// mode, after 1 s the first one starts walking.
    /// </summary>
    IEnumerator Walk_in_characters()
    {
        if (PlayerPrefs.GetInt("SelectVehical") == 0)//for Bus mode
        {
            
            yield return new WaitForSeconds(2f);
            GenCharacters[0].GetComponent<CharacterWalking>().CheckMode(CharacterWalking.Character_Mode.Walk_into_Bus);
            yield return new WaitForSeconds(0.75f);
            GenCharacters[1].GetComponent<CharacterWalking>().CheckMode(CharacterWalking.Character_Mode.Walk_into_Bus);
            yield return new WaitForSeconds(0.75f);
            GenCharacters[2].GetComponent<CharacterWalking>().CheckMode(CharacterWalking.Character_Mode.Walk_into_Bus);
        }
        else if (PlayerPrefs.GetInt("SelectVehical") == 1)//for Taxi mode
        {
            yield return new WaitForSeconds(1f);
            GenCharacters[0].GetComponent<CharacterWalking>().CheckMode(CharacterWalking.Character_Mode.Walk_into_Bus);
            
        }

        StopCoroutine("Walk_in_characters");
    }
    /// <summary>
    /// After 2 s, spawns passengers at the origin in Walk_From_Bus mode to walk away. In taxi mode
    /// it spawns one. In bus mode it spawns three, 1.3 s apart, each time removing the oldest
    /// seated model from BusTakeCharacters.
    /// </summary>
    IEnumerator Walk_out_characters()
    {
        yield return new WaitForSeconds(2f);
        Transform Character;
        if (PlayerPrefs.GetInt("SelectVehical") == 1)//for Taxi mode
        {
            spawnNo++;
            if (spawnNo >= BusCharacters.Length)
            {
                spawnNo = 0;
            }
            Character = PoolBoss.SpawnOutsidePool(Characters[spawnNo], Vector3.zero, Quaternion.identity);
            Character.GetComponent<CharacterWalking>().CheckMode(CharacterWalking.Character_Mode.Walk_From_Bus);
           
        }
        else//for Bus mode
        {
            for (int i = 0; i < 3; i++)
            {
                spawnNo++;
                if (spawnNo >= BusCharacters.Length)
                {
                    spawnNo = 0;
                }
                Character = PoolBoss.SpawnOutsidePool(Characters[spawnNo], Vector3.zero, Quaternion.identity);
                Character.GetComponent<CharacterWalking>().CheckMode(CharacterWalking.Character_Mode.Walk_From_Bus);
                PoolBoss.Despawn(BusTakeCharacters[0]);
                BusTakeCharacters.RemoveAt(0);
                yield return new WaitForSeconds(1.3f);


            }
        }
        

        StopCoroutine("Walk_out_characters");
    }

    /// <summary>
    /// Handles one passenger reaching the bus. It removes them from the waiting list, returns them
    /// to the pool, seats a model in the next slot and counts them. The seat model cycles: with
    /// seven BusCharacters the 8th boarding uses index 0 again. The slot cycles too: the 11th
    /// boarding reuses slot 0.
    /// </summary>
    public void DespawnCharacter(Transform character)
    {

        // The spline path is detached before the instance goes back to the pool.
        character.GetComponent<splineMove>().pathContainer = null;
        character.GetComponent<splineMove>().moveToPath = true;

        // Removing an instance that is not in the list changes nothing, but the counters below
        // still advance and another passenger is counted.
        GenCharacters.Remove(character);
        PoolBoss.Despawn(character);

        DespawnNo++;
        CharacPosNo++;
        if (DespawnNo >= BusCharacters.Length)
        {
            DespawnNo = 0;
        }
        if (CharacPosNo > 9)
        {
            CharacPosNo = 0;
        }

        Transform Character;
        Character = PoolBoss.SpawnOutsidePool(BusCharacters[DespawnNo], Vector3.zero, Quaternion.identity);
        Character.parent = Bus.GetComponent<BusDrive>().CharacPos[CharacPosNo];
        Character.localPosition = Vector3.zero;
        Character.localRotation = Quaternion.identity;
        BusTakeCharacters.Add(Character);
        

        GetComponent<PlayArea>().TotalPassenger++;

        // The door is enabled only when the last waiting passenger at this stop has boarded.
        if (GenCharacters.Count == 0)
        {
            GetComponent<PlayArea>().Door.enabled = true;
        }
    }
    
    /// <summary>
    /// Taxi version: removes and counts the passenger without spawning a seated model or moving the
    /// seat counters.
    /// </summary>
    public void DespawnCharacterTaxi(Transform character)
    {

        character.GetComponent<splineMove>().pathContainer = null;
        character.GetComponent<splineMove>().moveToPath = true;

        GenCharacters.Remove(character);
        PoolBoss.Despawn(character);


        GetComponent<PlayArea>().TotalPassenger++;

        if (GenCharacters.Count == 0)
        {
            GetComponent<PlayArea>().Door.enabled = true;
        }
    }

    /// <summary>
    /// For passengers walking away: detaches the path and pools them, with no list or counter
    /// changes.
    /// </summary>
    public void DespawnoutCharacter(Transform character)
    {

        character.GetComponent<splineMove>().pathContainer = null;
        character.GetComponent<splineMove>().moveToPath = true;

        PoolBoss.Despawn(character);

    }
    /// <summary>
    /// Adds passengers at the current stop unless ParkNo is already on the last stop. With
    /// ParkLength 3, ParkNo 0 and 1 get passengers and ParkNo 2 gets none, so a final stop reached
    /// through ChangePark has nobody waiting.
    /// </summary>
    public void SpawnCharacter()
    {
        if (ParkNo >= ParkLength - 1)
        {
            return;
        }
        GenerateCharacterinParkingPlace();
    }

    public void SpawnTaxiCharacter()
    {
        if (ParkNo >= ParkLength - 1)
        {
            return;
        }
        GenerateCharacterinParkingPlaceTaxi();
    }

    /// <summary>
    /// Uses whatever ParkPlace currently points to, so ChangePark must already have spawned the new
    /// stop. CharacterNo continues from the previous stop, keeping the prefab rotation unbroken.
    /// </summary>
    void GenerateCharacterinParkingPlace()
    {

        pos = new GameObject[3];
        pos[0] = GameObject.Find(ParkPlace.name + "/1");
        pos[1] = GameObject.Find(ParkPlace.name + "/2");
        pos[2] = GameObject.Find(ParkPlace.name + "/3");
      
        for (int i = 0; i < 3; i++)
        {
            CharacterNo++;
            if (CharacterNo < Characters.Length)
            {

                GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));

            }
            else
            {
                CharacterNo = 0;
                GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], pos[i].transform.position, pos[i].transform.rotation));
            }
        }
    }

    /// <summary>
    /// Same as the bus version but with one passenger, placed at child "2" of the current stop.
    /// </summary>
    void GenerateCharacterinParkingPlaceTaxi()
    {     

        GameObject Pos2 = GameObject.Find(ParkPlace.name + "/2");

        for (int i = 0; i < 1; i++)
        {
            CharacterNo++;
            if (CharacterNo < Characters.Length)
            {

                GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], Pos2.transform.position, Pos2.transform.rotation));

            }
            else
            {
                CharacterNo = 0;
                GenCharacters.Add(PoolBoss.SpawnOutsidePool(Characters[CharacterNo], Pos2.transform.position, Pos2.transform.rotation));
            }
        }
    }

    /// <summary>
    /// True once ParkNo has reached the last stop index. For example, with ParkLength 4 this holds
    /// at ParkNo 3. While ParkLength is still 0, before the first stop exists, it also returns
    /// true.
    /// </summary>
    public bool CheckWin()
    {
        if (ParkNo < ParkLength - 1)
        {
            return false;
        }
        return true;
    }
}
