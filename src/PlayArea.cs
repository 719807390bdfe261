/*
 * Runs the in-game HUD and flow of one driving route. Start reads saved preferences to set up the
 * controls, moves the audio listener from the persistent sound object to the camera and loads the
 * first stop's countdown, then Update runs the timer and penalties each frame. Button handlers
 * drive a two-phase door cycle (DoorClick, then DoorAnimPlay after a delay) that freezes the
 * vehicle, runs the passenger exchange and restarts the timer for the next stop. MspPrintMethod is
 * the shared path for every XP change and mistake count, and GameWin, Retry, Restart and Home save
 * totals to PlayerPrefs before reloading through the Loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PlayArea : MonoBehaviour
{
   	private RCC_Settings RCCSettingsInstance;

	/// <summary>
	/// Fetches RCC_Settings.Instance on first use and caches it, so later reads skip the lookup.
	/// </summary>
	private RCC_Settings RCCSettings
	{
		get
		{
			if (RCCSettingsInstance == null)
				RCCSettingsInstance = RCC_Settings.Instance;

			return RCCSettingsInstance;
		}
	}

    public Canvas PlayAreaMenu;
    public Canvas PauseMenu;
    public Canvas[] TutorialMenu;
    public Canvas RouteCompleted;
    public Canvas Game_over;
    public Text PassengerTxt;
    public Text OnTimeStopTxt;
    public Text MistakesTxt;
    public Text TotalXpTxt;
    public Text[] MspPrint;
    public Text XPTxt;
    public Text TimerTxt;
    public Text SmilyTxt;
    public RawImage Smilly;
    public Texture[] SmillyT;
    public RawImage Wiper;
    public Texture[] WiperTex;
    public RawImage Door;
    public Texture[] DoorTex;
    public RawImage headL;
    public Texture[] HeadT;
    public RawImage SeatBelt;
    public Texture[] SeatBeltTex;
    public RawImage AutoStart;
    public Texture[] AutoStartTex;
    public RawImage GearButton;
    public Slider BrakeSlider;
    public GameObject MeterBox;
    public bool GameOver;
    private float TimeCount;
    private TimeSpan Ts;
    /// <summary>
    /// Countdown for the current stop in seconds; 50 holds only until SetTimer finds a table entry
    /// for the saved map and route.
    /// </summary>
    private float TimerCounter=50;
    public GameObject LoadingBar;
    public GameObject PlayerBus;
    public GameObject AutoGear;
    public GameObject ManualGear;
    public GameObject SeatBeltButton;
    public int TotalPassenger;
    public int TotalMistakes;
    public int TotalOnTimeStop;
    /// <summary>
    /// Number of on-time stops already rewarded, so DoorAnimPlay grants the bonus once per new
    /// on-time stop.
    /// </summary>
    private int OldTotalOnTimeStop;
    public int TotalXP;
    private int TotalStop;
    /// <summary>
    /// Latch that keeps a single hard-brake penalty from repeating until the brake slider drains
    /// back near zero.
    /// </summary>
    private bool HardBrake;
    /// <summary>
    /// Set once the seatbelt is fastened or the unbuckled penalty has been charged, so that penalty
    /// fires at most once.
    /// </summary>
    private bool seatbelt;
    /// <summary>
    /// Index of the next entry in the per-route timer table; SetTimer advances it so each stop gets
    /// its own time.
    /// </summary>
    private int CurrentTimeNo;
    private RCC_CarControllerV3 RCCV3;
    public RCC_Camera Rcc_Cam;
    public Text Speedt;
    /// <summary>
    /// Gear toggle state: 0 before the first click, so the first Gear_Click sends gear -1.
    /// </summary>
    int gear;
    public GameObject WiperButton;

    void Start()
    {

        StartCoroutine("Hide_Ad");
        Application.targetFrameRate = 60;
        RCCV3 = PlayerBus.GetComponent<RCC_CarControllerV3>();
        // KillOrStartEngine toggles the engine, so with AutoStart off the engine is switched away
        // from its starting state.
        if (PlayerPrefs.GetInt("AutoStart") == 0)
        {
            RCCV3.KillOrStartEngine();
        }
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            SeatBeltButton.SetActive(true);
        }
        if (PlayerPrefs.GetInt("SelectVehical") == 1)
        {
            WiperButton.SetActive(false);
        }
      
        PauseMenu.enabled = false;
        RouteCompleted.enabled = false;
        Door.texture = DoorTex[0];
        Door.enabled = false;
        // Transmission values other than 0 or 1 leave both gear panels as they are in the scene.
        if (PlayerPrefs.GetInt("Tranmission") == 1)
        {
            AutoGear.SetActive(true);
            ManualGear.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Tranmission") == 0)
        {
            AutoGear.SetActive(false);
            ManualGear.SetActive(true);
        }
        // The persistent sound object carries the listener between scenes; it is moved to the
        // camera here and moved back before every scene change.
        GameObject SoundObj = GameObject.Find("forSound");
        if (SoundObj)
        {
            Destroy(SoundObj.GetComponent<AudioListener>());
            FindObjectOfType<RCC_Camera>().gameObject.AddComponent<AudioListener>();
        }
        VolumeONOFF();

        // A stored route of 1 means the first route of the map, so the tutorial canvases run
        // first, starting at index 0 with the play menu hidden.
        if (PlayerPrefs.GetInt("Map" + PlayerPrefs.GetInt("Map") + "Route") == 1)
        {
            PlayAreaMenu.enabled = false;
            foreach (Canvas Tut in TutorialMenu)
            {
                Tut.enabled = false;
            }
            TutorialMenu[0].enabled = true;
        }
        XPTxt.text = TotalXP.ToString();
        if (PlayerPrefs.GetInt("AutoStart") == 0)
        {
            AutoStart.enabled = false;
        }
        else
        {
            AutoStart.enabled = true;
        }
        SetTimer();
    }
    /// <summary>
    /// Picks the time limit for the next stop from the Map_Timer table that matches the saved map
    /// and route, indexed by CurrentTimeNo. E.g. map 2 route 3: the first call reads
    /// TimerValue2_3[0], the next reads [1]. For a route outside 1 to 5 the counter keeps its value
    /// but the index still advances; for a map outside 1 to 3 nothing changes.
    /// </summary>
    void SetTimer()
    {
        int Map = PlayerPrefs.GetInt("Map");
        int Route = PlayerPrefs.GetInt("Map" + Map + "Route");
        if (Map == 1)
        {
            if (Route == 1)
            {
                TimerCounter = Map_Timer.TimerValue1_1[CurrentTimeNo];
            }
            else if (Route == 2)
            {
                TimerCounter = Map_Timer.TimerValue1_2[CurrentTimeNo];
            }
            else if (Route == 3)
            {
                TimerCounter = Map_Timer.TimerValue1_3[CurrentTimeNo];
            }
            else if (Route == 4)
            {
                TimerCounter = Map_Timer.TimerValue1_4[CurrentTimeNo];
            }
            else if (Route == 5)
            {
                TimerCounter = Map_Timer.TimerValue1_5[CurrentTimeNo];
            }
            CurrentTimeNo++;
        }
        else if (Map == 2)
        {
            if (Route == 1)
            {
                TimerCounter = Map_Timer.TimerValue2_1[CurrentTimeNo];
            }
            else if (Route == 2)
            {
                TimerCounter = Map_Timer.TimerValue2_2[CurrentTimeNo];
            }
            else if (Route == 3)
            {
                TimerCounter = Map_Timer.TimerValue2_3[CurrentTimeNo];
            }
            else if (Route == 4)
            {
                TimerCounter = Map_Timer.TimerValue2_4[CurrentTimeNo];
            }
            else if (Route == 5)
            {
                TimerCounter = Map_Timer.TimerValue2_5[CurrentTimeNo];
            }
            CurrentTimeNo++;
        }
        else if (Map == 3)
        {
            if (Route == 1)
            {
                TimerCounter = Map_Timer.TimerValue3_1[CurrentTimeNo];
            }
            else if (Route == 2)
            {
                TimerCounter = Map_Timer.TimerValue3_2[CurrentTimeNo];
            }
            else if (Route == 3)
            {
                TimerCounter = Map_Timer.TimerValue3_3[CurrentTimeNo];
            }
            else if (Route == 4)
            {
                TimerCounter = Map_Timer.TimerValue3_4[CurrentTimeNo];
            }
            else if (Route == 5)
            {
                TimerCounter = Map_Timer.TimerValue3_5[CurrentTimeNo];
            }
            CurrentTimeNo++;
        }
    }
    void ClickSound()
    {
        GameObject SoundObj = GameObject.Find("forSound");
        if (SoundObj)
        {
            BGSound bg = SoundObj.GetComponent<BGSound>();
            bg.BTEffect();
        }
    }
    void Update()
    {
        // The timer stops once GameWin sets GameOver.
        if (GameOver == false)
        {
            TimerDisplay();
        }

        // Mode 1 enables the seatbelt, hard-brake and smiley rules below.
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            // Above 35 speed units the smiley returns to its first face, clearing the faces set by
            // hard-brake and message 4 penalties.
            if (Smilly.texture != SmillyT[0] && RCCV3.speed > 35)
            {
                Smilly.texture = SmillyT[0];
            }
            // Moving faster than 5 without fastening charges message 6 once; after SeatbeltClick
            // sets texture 1, the icon is hidden as soon as the vehicle moves.
            if (seatbelt == false)
            {
                if (RCCV3.speed > 5)
                {
                    seatbelt = true;
                    MspPrintMethod(6, -50);
                }
            }
            else if (RCCV3.speed > 5 && SeatBelt.texture != SeatBeltTex[0])
            {
                SeatBelt.enabled = false;
            }
            // The slider fills at 0.25 per second while braking above speed 1 and drains at 0.5
            // per second otherwise. E.g. from empty, 2.6 seconds of braking passes 0.65 and
            // charges message 3; the latch clears only after about 1.3 seconds off the brake.
            if (RCCV3.brakeInput > 0.1)
            {
                if (RCCV3.speed > 1)
                {
                    BrakeSlider.value += Time.deltaTime * 0.25f;
                    if (HardBrake == false && BrakeSlider.value > 0.65f)
                    {
                        MspPrintMethod(3, -50);
                        HardBrake = true;
                    }
                }
            }
            else
            {
                if (BrakeSlider.value > 0.01f)
                {
                    BrakeSlider.value -= Time.deltaTime * 0.5f;
                }
                else
                {
                    HardBrake = false;
                }
            }
        }
        Speedt.text = ((int)RCCV3.speed).ToString();

    }
    /// <summary>
    /// Counts the stop timer down by frame time and formats it as mm:ss, turning red at zero or
    /// below. Max of a single value is the value itself, so the counter keeps going negative. E.g.
    /// -5.3 s gives Minutes 0 and Seconds -5, shown as "-00:05"; -65 s gives Minutes -1 and Seconds
    /// -5, shown as "-01:05" because the minute string carries the sign.
    /// </summary>
    void TimerDisplay()
    {
        TimerCounter = Mathf.Max(TimerCounter - Time.deltaTime);
        Ts = TimeSpan.FromSeconds(TimerCounter);
        int Minute = Ts.Minutes;
        int Sec = Ts.Seconds;
        if (TimerCounter > 0)
        {
            TimerTxt.color =Color.white;
            TimerTxt.text = Minute.ToString("00") + ":" + Sec.ToString("00");
        }
        else
        {
            TimerTxt.color = Color.red;
            if (Minute == 0 && Sec < 0)
            {
                TimerTxt.text = "-"+Minute.ToString("00") + ":" + (-Sec).ToString("00");
            }
            else
            {
                TimerTxt.text = Minute.ToString("00") + ":" + (-Sec).ToString("00");
            }
           
        }
        
        // Total time spent on the route; it is added to the saved Total_HR when leaving or
        // winning.
        TimeCount += Time.deltaTime;
    }
    /// <summary>
    /// Charges the seatbelt penalty only while moving faster than 5; SeatbeltClick cancels any
    /// pending scheduled call of it.
    /// </summary>
    void SeatBeltXP()
    {
        if (RCCV3.speed > 5)
        {
            MspPrintMethod(6, -50);
        }
    }
    //Button Click Method
    public void SeatbeltClick()
    {
        ClickSound();
        SeatBelt.texture = SeatBeltTex[1];
        seatbelt = true;
        // Message 7 is outside the mistake range 2 to 6, so it adds 250 XP without counting a
        // mistake.
        MspPrintMethod(7, 250);
        CancelInvoke("SeatBeltXP");

    }
   
    public void WiperClick()
    {
        ClickSound();
        // Cycles the wiper icon 0, 1, 2 and back, passing speed 1, 1.5, then 0 with wipers off.
        if (Wiper.texture == WiperTex[0])
        {
            Wiper.texture = WiperTex[1];
            PlayerBus.GetComponent<BusDrive>().WiperStart(1, true);
        }
        else if (Wiper.texture == WiperTex[1])
        {
            Wiper.texture = WiperTex[2];
            PlayerBus.GetComponent<BusDrive>().WiperStart(1.5f, true);
        }
        else
        {
            Wiper.texture = WiperTex[0];
            PlayerBus.GetComponent<BusDrive>().WiperStart(0, false);
        }
    }

	public void Gear_Click(){

		// Alternates between gear -1 and gear 0, moving the button's pivot so the knob graphic
		// shifts up or down.
		if(gear == 1){

			GearButton.GetComponent<RectTransform> ().pivot = new Vector2 (0.1f, -0.14f);
            RCCV3.StartCoroutine("ChangingGear", 0);

			gear = 0;

		}else if(gear == 0){

			GearButton.GetComponent<RectTransform> ().pivot = new Vector2 (0.1f, 1.24f);
            RCCV3.StartCoroutine("ChangingGear", -1);

			gear = 1;

		}

	}
    public void VolumeONOFF()
    {
        int PlayOrNot = PlayerPrefs.GetInt("soundImage");
        // A soundImage value of 1 means sound is off: music and play-area sound stop; any other
        // value plays music at 0.4 volume.
        if (PlayOrNot != 1)
        {
            GameObject SoundObj = GameObject.Find("forSound");
            BGSound bg = SoundObj.GetComponent<BGSound>();
            bg.bgPlay();
            bg.BackGroundSound.volume = 0.4f;
        }
        else
        {
            GameObject SoundObj = GameObject.Find("forSound");
            BGSound bg = SoundObj.GetComponent<BGSound>();
            bg.BackGroundSound.volume = 0.6f;
            bg.bgStop();
            bg.playAreaStop();
        }
    }
    public void PauseClick()
    {
        ClickSound();
        // Time scale 0 makes Time.deltaTime zero, which freezes the stop timer and TimeCount while
        // paused; the global listener volume mutes all audio.
        Time.timeScale = 0;
        AudioListener.volume = 0;
        PauseMenu.enabled = true;
    }

    public void ResumeClick()
    {
        ClickSound();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PauseMenu.enabled = false;
    }
    public void RetryClick()
    {
       
                int Map = PlayerPrefs.GetInt("Map");
                int Route = PlayerPrefs.GetInt("Map" + Map + "Route");

                // Lowers the stored route by one while it is below 6; once GameWin has run
                // LevelUp, this returns it to the route just played.
                if (Route < 6)
                {
                    PlayerPrefs.SetInt("Map" + Map + "Route", PlayerPrefs.GetInt("Map" + Map + "Route") - 1);
                }
                GameObject SoundObj = GameObject.Find("forSound");
                if (SoundObj)
                {
                    Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
                    SoundObj.AddComponent<AudioListener>();
                }
                // GameWin already adds TimeCount to Total_HR, so it is added here only when the
                // route was not completed.
                if (!RouteCompleted.enabled)
                {
                    PlayerPrefs.SetFloat("Total_HR", PlayerPrefs.GetFloat("Total_HR") + TimeCount);
                }
                ClickSound();
                Time.timeScale = 1;
                AudioListener.volume = 1;
                // Scene 1 tells the Loading scene which scene to load next; HomeClick uses 0.
                PlayerPrefs.SetInt("Scene", 1);
                SceneManager.LoadScene("Loading");
                
    }
   
    /// <summary>
    /// Toggles the headlight icon between its two textures and calls the light switch on the bus or
    /// taxi component, chosen by the saved vehicle type.
    /// </summary>
    public void HLight()
    {
        if (PlayerPrefs.GetInt("SelectVehical") == 0)
        {
            if (headL.texture == HeadT[0])
            {

                headL.texture = HeadT[1];
                Rcc_Cam.playerCar.GetComponent<BusDrive>().HeadLightOnOff();
            }
            else if (headL.texture == HeadT[1])
            {

                headL.texture = HeadT[0];
                Rcc_Cam.playerCar.GetComponent<BusDrive>().HeadLightOnOff();
            }
        }
        else if (PlayerPrefs.GetInt("SelectVehical") == 1)
        {
            if (headL.texture == HeadT[0])
            {

                headL.texture = HeadT[1];
                Rcc_Cam.playerCar.GetComponent<Car_Driver>().HeadLightOnOff();
            }
            else if (headL.texture == HeadT[1])
            {

                headL.texture = HeadT[0];
                Rcc_Cam.playerCar.GetComponent<Car_Driver>().HeadLightOnOff();
            }
        }
    }
    /// <summary>
    /// Same exit path as RetryClick but keeps the stored route unchanged.
    /// </summary>
    public void RestartClick()
    {
        GameObject SoundObj = GameObject.Find("forSound");
        if (SoundObj)
        {
            Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
            SoundObj.AddComponent<AudioListener>();
        }
        if(!RouteCompleted.enabled)
        {
            PlayerPrefs.SetFloat("Total_HR", PlayerPrefs.GetFloat("Total_HR") + TimeCount);
        }
        ClickSound();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("Scene", 1);
        SceneManager.LoadScene("Loading");
    }
    public void MoreGame()
    {
        GameObject ad = GameObject.Find("Add");
        if (ad)
        {
            GoogleMobileAdsDemoScript adscript = ad.GetComponent<GoogleMobileAdsDemoScript>();
            adscript.MoreGamesLink();
        }
    }
    /// <summary>
    /// Restores the listener to the sound object, shows an interstitial ad when the ad object
    /// exists, saves unfinished play time and loads the Loading scene with scene 0.
    /// </summary>
    public void HomeClick()
    {
        GameObject SoundObj = GameObject.Find("forSound");
        if (SoundObj)
        {
            Destroy(FindObjectOfType<RCC_Camera>().gameObject.GetComponent<AudioListener>());
            SoundObj.AddComponent<AudioListener>();
        }
        GameObject ad = GameObject.Find("Add");
        if (ad)
        {
            GoogleMobileAdsDemoScript adscript = ad.GetComponent<GoogleMobileAdsDemoScript>();
            adscript.Show_I();
        }

        StopCoroutine("Hide_Ad");
        PlayerPrefs.SetInt("OneTimeSound", 0);
        if (!RouteCompleted.enabled)
        {
            PlayerPrefs.SetFloat("Total_HR", PlayerPrefs.GetFloat("Total_HR") + TimeCount);
        }

        StartCoroutine("Hide_Ad");
        ClickSound();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PlayerPrefs.SetInt("Scene", 0);
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// No is the 1-based number of the tutorial page being closed; e.g. No 1 hides page 0 and shows
    /// page 1, so No must be below the array length.
    /// </summary>
    public void NextTutorialClick(int No)
    {
        ClickSound();
        TutorialMenu[No - 1].enabled = false;
        TutorialMenu[No].enabled = true;
    }
    public void CloseTutorialClick(int No)
    {
        ClickSound();
        TutorialMenu[No - 1].enabled = false;
         PlayAreaMenu.enabled = true;
    }
    /// <summary>
    /// Ends the route: counts the final stop as on time if the timer has not run out, stops the
    /// timer and vehicle, fills the result panel and saves hours and XP. Each passenger adds 100
    /// XP, e.g. 12 passengers add 1200. LevelUp then advances the stored route.
    /// </summary>
    public void GameWin() // WinPanel Enable
    {
        if (TimerCounter >= 0)
        {
            TotalOnTimeStop++;
        }
        GameObject SoundObj = GameObject.Find("forSound");
        if (SoundObj)
        {
            BGSound bg = SoundObj.GetComponent<BGSound>();
            bg.GamewinPlay();
        }

        GameOver = true;
        // KillOrStartEngine toggles, so this stops the engine only if it is running.
        RCCV3.KillOrStartEngine();
        PlayerBus.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PassengerTxt.text = TotalPassenger.ToString();
        TotalStop = GetComponent<Map_Level>().ParkLength;
        MistakesTxt.text = TotalMistakes.ToString();
        OnTimeStopTxt.text = TotalOnTimeStop.ToString()+"/"+TotalStop.ToString();
        TotalXP += TotalPassenger * 100;
        TotalXpTxt.text = TotalXP.ToString();
        PlayAreaMenu.enabled = false;
        RouteCompleted.enabled = true;
        PlayerPrefs.SetFloat("Total_HR", PlayerPrefs.GetFloat("Total_HR") + TimeCount);
        PlayerPrefs.SetInt("Total_XP", PlayerPrefs.GetInt("Total_XP") + TotalXP);
        // Hide_AdR shows an interstitial ad on the results screen.
        StartCoroutine("Hide_AdR");
        LevelUp();
    }
    void ScoreAnimation()
    {

    }
    /// <summary>
    /// Stores twice the current XP as the rewarded-ad payout, shows the ad and disables the Button
    /// on this GameObject so the reward can be claimed once.
    /// </summary>
    public void Double_Xp()
    {
        GameObject ad = GameObject.Find("Add");
        if (ad)
        {
            GoogleMobileAdsDemoScript adscript = ad.GetComponent<GoogleMobileAdsDemoScript>();
            GoogleMobileAdsDemoScript.TotalXPReward = TotalXP * 2;
            adscript.Show_R();
            GetComponent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// Advances the stored route while it is below 6 and unlocks one more route when the unlock
    /// count is not ahead of the route just played. E.g. route 2 with unlock 2 becomes route 3 and
    /// unlock 3; with unlock 4 only the route changes.
    /// </summary>
    void LevelUp()
    {
        int Map = PlayerPrefs.GetInt("Map");
        int Route = PlayerPrefs.GetInt("Map" + Map + "Route");
        if (Route < 6)
        {
            PlayerPrefs.SetInt("Map" + Map + "Route", PlayerPrefs.GetInt("Map" + Map + "Route") + 1);
        }
        int Unlock = PlayerPrefs.GetInt("Map" + Map + "RouteUnlock");
        if (Unlock <= Route)
        {
            PlayerPrefs.SetInt("Map" + Map + "RouteUnlock", PlayerPrefs.GetInt("Map" + Map + "RouteUnlock") + 1);
        }
    }
    /// <summary>
    /// Plays the animation of message msgNo, adds xp to the running total (red when below zero) and
    /// sets the smiley for messages 3 and 4. Messages 2 to 6 count as mistakes, and from the 15th
    /// mistake on, each further mistake calls Game_OverMEthod.
    /// </summary>
    public void MspPrintMethod(int msgNo, int xp)
    {
        MspPrint[msgNo].GetComponent<Animation>().Play();
        TotalXP += xp;
        XPTxt.text = TotalXP.ToString();
        if (TotalXP < 0)
        {
            XPTxt.color = Color.red;
        }
        else
        {
            XPTxt.color = Color.white;
        }
      if(msgNo == 3)
        {
            Smilly.texture = SmillyT[1];
        }else if (msgNo == 4)
        {
            Smilly.texture = SmillyT[2];
        }
        if (msgNo == 2 || msgNo == 3 || msgNo == 4|| msgNo == 5|| msgNo == 6)
        {
            TotalMistakes++;
            if (TotalMistakes >= 15)
            {
                Game_OverMEthod();
            }

        }
    }
    /// <summary>
    /// Cycles the camera TPS, FPS, FIXED, ORBIT and back to TPS, showing the bus interior only in
    /// FPS. A mode outside this cycle, such as WHEEL set during stops, matches no branch, so the
    /// click does nothing.
    /// </summary>
    public void Cam_Click()
    {
       
        if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.TPS)
        {
            Rcc_Cam.cameraMode = RCC_Camera.CameraMode.FPS;
            Rcc_Cam.ResetCamera();
            if (PlayerPrefs.GetInt("SelectVehical") == 0)
            {
                PlayerBus.GetComponent<BusDrive>().ShowInterior();
            }
            else
            {

            }
        }
        else if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.FPS)
        {
            Rcc_Cam.cameraMode = RCC_Camera.CameraMode.FIXED;
            Rcc_Cam.ResetCamera();
            if (PlayerPrefs.GetInt("SelectVehical") == 0)
            {
                PlayerBus.GetComponent<BusDrive>().DisableInterior();
            }
            else
            {

            }
        }
        else if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.FIXED)
        {
            Rcc_Cam.cameraMode = RCC_Camera.CameraMode.ORBIT;
            Rcc_Cam.ResetCamera();
        }
        else if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.ORBIT)
        {
            Rcc_Cam.cameraMode = RCC_Camera.CameraMode.TPS;
            Rcc_Cam.ResetCamera();

        }
 
    }

    public void AutoClick()
    {
        // Both branches toggle the engine; the icon texture tracks which state it is in.
        if (AutoStart.texture == AutoStartTex[0])
        {
            PlayerBus.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
            AutoStart.texture = AutoStartTex[1];
        }
        else
        {
            PlayerBus.GetComponent<RCC_CarControllerV3>().KillOrStartEngine();
            AutoStart.texture = AutoStartTex[0];
        }
    }
    public void OpenDoorButton()
    {
        // At the final stop the win is delayed half a second; otherwise the door button is shown
        // in its open state.
        if (GetComponent<Map_Level>().CheckWin() == true) {
            Invoke("GameWin", .5f);
        }
        else
        {
            Door.texture = DoorTex[0];
            Door.enabled = true;
        }
    }
    /// <summary>
    /// The door texture holds the phase of the stop cycle. With texture 0 the vehicle is frozen in
    /// place, the HUD is hidden, the controller type becomes Keyboard, the camera goes to WHEEL and
    /// DoorAnimPlay runs after 1 second. Otherwise the close animation plays and DoorAnimPlay runs
    /// after 2 seconds to restore driving.
    /// </summary>
    public void DoorClick()
    {
        
        if (Door.texture == DoorTex[0])
        {
            if (PlayerPrefs.GetInt("SelectVehical") == 0) {
                PlayerBus.GetComponent<BusDrive>().GetComponent<Rigidbody>().velocity = Vector3.zero;
                PlayerBus.GetComponent<BusDrive>().GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            }
            else if (PlayerPrefs.GetInt("SelectVehical") == 1)
            {
                PlayerBus.GetComponent<Car_Driver>().GetComponent<Rigidbody>().velocity = Vector3.zero;
                PlayerBus.GetComponent<Car_Driver>().GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            }

            MeterBox.SetActive(false);
            RCCSettings.controllerType = RCC_Settings.ControllerType.Keyboard;
            GetComponent<Map_Level>().ChangePark();
            FindObjectOfType<RCC_Camera>().cameraMode = RCC_Camera.CameraMode.WHEEL;
            FindObjectOfType<RCC_Camera>().ResetCamera();
            Invoke("DoorAnimPlay", 1f);
            Door.enabled = false;
            Door.texture = DoorTex[1];
            // A stop counts as on time when reached before the countdown goes below zero.
            if (TimerCounter >= 0)
            {
                TotalOnTimeStop++;
            }
        }
        else
        {

            if (PlayerPrefs.GetInt("SelectVehical") == 0)
            {
                PlayerBus.GetComponent<BusDrive>().Door.Play("CloseDoor");
            }
            else
            {
                PlayerBus.GetComponent<Car_Driver>().Door.Play("CloseDoor");
            }
            Invoke("DoorAnimPlay", 2f);
            Door.enabled = false;
            Door.texture = DoorTex[0];
        }
    }

    /// <summary>
    /// Reads the door texture set by DoorClick to tell opening from closing. When opening, it plays
    /// the open animation and starts passengers walking in, plus walking out from the second stop
    /// on.
    /// </summary>
    void DoorAnimPlay()
    {
        if (Door.texture == DoorTex[1])
        {
            if (PlayerPrefs.GetInt("SelectVehical") == 0)
            {
                PlayerBus.GetComponent<BusDrive>().Door.Play("OpenDoor");
            }
            else
            {

                PlayerBus.GetComponent<Car_Driver>().Door.Play("OpenDoor");
            }
            GetComponent<Map_Level>().StartCoroutine("Walk_in_characters");
            if (GetComponent<Map_Level>().ParkNo > 1)
            {
                GetComponent<Map_Level>().StartCoroutine("Walk_out_characters");
            }
        }
        else
        {
            // After closing, this undoes DoorClick's freeze and camera change, spawns the next
            // passengers, re-enables the player collider and starts the next stop's timer.
            MeterBox.SetActive(true);
            FindObjectOfType<RCC_Camera>().cameraMode = RCC_Camera.CameraMode.TPS;
            FindObjectOfType<RCC_Camera>().ResetCamera();
            RCCSettings.controllerType = RCC_Settings.ControllerType.Mobile;
            if (PlayerPrefs.GetInt("SelectVehical") == 0)
            {
                PlayerBus.GetComponent<BusDrive>().GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                GetComponent<Map_Level>().SpawnCharacter();
            }
            else
            {
                PlayerBus.GetComponent<Car_Driver>().GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                GetComponent<Map_Level>().SpawnTaxiCharacter();
            }
            GameObject.FindGameObjectWithTag("Player_Collider").GetComponent<MeshCollider>().enabled = true;
            SmilyTxt.text = TotalPassenger.ToString();
            // Grants the on-time bonus once per new on-time stop; e.g. old 2 and total 3 award 250
            // XP and set old to 3.
            if (OldTotalOnTimeStop < TotalOnTimeStop)
            {
                MspPrintMethod(0, 250);
                OldTotalOnTimeStop = TotalOnTimeStop;               
            }
            SetTimer();

                  
        }

    }

    /// <summary>
    /// Yields once before hiding the banner ad so the ad object can be found after the scene
    /// starts.
    /// </summary>
    IEnumerator Hide_Ad()
    {
        yield return new WaitForSeconds(0);
        GameObject AD = GameObject.Find("Add");
        if (AD)
        {
            GoogleMobileAdsDemoScript adscript = AD.GetComponent<GoogleMobileAdsDemoScript>();
            adscript.HideBannerAds();
        }
        StopCoroutine("Hide_Ad");
    }
    IEnumerator Hide_AdR()
    {
        yield return new WaitForSeconds(0);
        GameObject AD = GameObject.Find("Add");
        if (AD)
        {
            GoogleMobileAdsDemoScript adscript = AD.GetComponent<GoogleMobileAdsDemoScript>();
            adscript.Show_I();
        }
        StopCoroutine("Hide_AdR");
    }
    public void HornDown()
    {
        GameObject SoundObj = GameObject.Find("forSound");

        if (SoundObj)
        {
            BGSound bg = SoundObj.GetComponent<BGSound>();
            bg.HornPlay();
        }
    }
    public void HornUp()
    {
        GameObject SoundObj = GameObject.Find("forSound");

        if (SoundObj)
        {
            BGSound bg = SoundObj.GetComponent<BGSound>();
            bg.HornStop();
        }
    }
   /// <summary>
   /// Shows the game-over canvas and makes the player's body kinematic so physics no longer moves
   /// it.
   /// </summary>
   public void Game_OverMEthod()
    {
        Game_over.enabled = true;
        Rcc_Cam.playerCar.GetComponent<Rigidbody>().isKinematic = true;
    }
}
