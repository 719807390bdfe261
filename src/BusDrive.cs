/*
 * Tracks how far the bus drives and, when the stored Mode is 1, scores its driving and checks for
 * a full stop inside a parking spot. Start reads Mode from PlayerPrefs, caches the
 * RCC_CarControllerV3 and PlayArea, and turns the headlight off. Update adds distance each frame
 * and, in Mode 1, runs the parking check, which asks PlayArea to show or disable its door control.
 * Trigger and collision callbacks report traffic-light, collision and speeding results through
 * PA.MspPrintMethod. OnDestroy adds the trip distance to the saved Total_KM, and the public
 * methods drive the wiper, interior view and headlight from outside.
 */
using UnityEngine;
using UnityEngine.UI;


public class BusDrive : MonoBehaviour
{
    /// <summary>
    /// Filled as out parameters by WheelCollider.GetGroundHit in gethited, so each holds that
    /// wheel's contact from the latest query.
    /// </summary>
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;
    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    public Animation Wiper;
    public Animation Door;

    public Camera Mirror;

    public GameObject Interior;
    public GameObject Driver;
    public GameObject KMNeedle;
    public GameObject RPMNeedle;

    /// <summary>
    /// Kept as a float across frames and truncated only once, in OnDestroy, so fractional progress
    /// from slow frames is not lost along the way.
    /// </summary>
    private float runDistance;
    public Transform[] CharacPos;
    /// <summary>
    /// Set by entering a "TrafficLight" trigger and cleared once a "BrakeSignal" trigger has
    /// scored, so each arming gives at most one red or green result.
    /// </summary>
    public bool TrafficLight;
    RCC_CarControllerV3 RCCV3;
    PlayArea PA;

    GameObject LoadingBar;

    public GameObject HeadLight;

    Image Bar;
    Slider P_Slide;

    float Value;
    int Mode;
    int HeadLightState;
    /// <summary>
    /// Latch for the parking stop: true means the door button has not yet been offered for the
    /// current stop, which keeps OpenDoorButton from being called on every frame the bus stands
    /// still.
    /// </summary>
    bool hited = true;
    bool[] Wheel = new bool[4];
    float Speed = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent, and only the value 1 turns on
        // scoring and the parking check.
        Mode = PlayerPrefs.GetInt("Mode");
        for (int i = 0; i < Wheel.Length; i++)
        {
            Wheel[i] = true;
        }
        // Starts in the outside view, with the driver model shown and the mirror camera off.
        DisableInterior();
        runDistance = 0;
        PA = FindObjectOfType<PlayArea>();
        RCCV3 = GetComponent<RCC_CarControllerV3>();
        LoadingBar = FindObjectOfType<PlayArea>().LoadingBar;
        // Matches HeadLightState's initial 0, so the first HeadLightOnOff call turns the light on.
        HeadLight.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        // For example, at 36 km/h a 0.02 s frame adds 36 × 0.02 / 3600 × 10000 = 2 units, which is
        // 0.2 m.
        if ((int)RCCV3.speed > 0)
        {
            // Distance counts only while the truncated speed is at least 1, so creeping below that
            // adds nothing to the total. km/h times seconds is turned into the 1/10000 km that
            // Total_KM holds.
            runDistance += RCCV3.speed * Time.deltaTime / 3600f * 10000f;
        }
        if (Mode == 1)
        {
            gethited();
        }
    }
    void gethitedBar()
    {
        if (RCCV3.RearLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitRL) || RCCV3.RearRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitRR)
            || RCCV3.FrontLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitFL) || RCCV3.FrontRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitFR))

        {
            
            if (WheelHitFL.collider.CompareTag("ParkingPlace"))
            {
                if (Wheel[0])
                {
                    Wheel[0] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }
                if (!LoadingBar.activeSelf)
                {
                    LoadingBar.SetActive(true);
                }
            }
            else
            {
                if (!Wheel[0])
                {
                    Wheel[0] = true;
                    Value -= 0.25f;
                    Speed = -0.4f;
                } 
            }
            if (WheelHitFR.collider.CompareTag("ParkingPlace"))
            {
                if (Wheel[1])
                {
                    Wheel[1] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }
                if (!LoadingBar.activeSelf)
                {
                    LoadingBar.SetActive(true);
                }
            }
            else
            {
                if (!Wheel[1])
                {
                    Wheel[1] = true;
                    Value -= 0.25f;
                    Speed = -0.4f;
                }
            }
            if (WheelHitRL.collider.CompareTag("ParkingPlace"))
            {
                if (Wheel[2])
                {
                    Wheel[2] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }
                if (!LoadingBar.activeSelf)
                {
                    LoadingBar.SetActive(true);
                }
            }
            else
            {
                if (!Wheel[2])
                {
                    Wheel[2] = true;
                    Value -= 0.25f;
                    Speed = -0.4f;
                }
            }
            if (WheelHitRR.collider.CompareTag("ParkingPlace"))
            {
                if (Wheel[3])
                {
                    Wheel[3] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }
                if (!LoadingBar.activeSelf)
                {
                    LoadingBar.SetActive(true);
                }
            }
            else
            {
                if (!Wheel[3])
                {
                    Wheel[3] = true;
                    Value -= 0.25f;
                    Speed = -0.4f;
                }
            }
        }
        else
        {
            if (LoadingBar.activeSelf)
            {
                LoadingBar.SetActive(false);
            }
        }

        //Bar fill amount
        if (Mathf.Sign(Speed) == -1)
        {
            if (Bar.fillAmount < Value)
            {
                Bar.fillAmount += 0.4f * Time.deltaTime;
                P_Slide.value += 0.4f * Time.deltaTime;
            }
        }
        else
        {
            if (Bar.fillAmount > Value)
            {
                Bar.fillAmount -= 0.4f * Time.deltaTime;
                P_Slide.value -= 0.4f * Time.deltaTime;
            }
        }
        
    }

    /// <summary>
    /// Offers the door only when the truncated speed is below 1 and all four wheels touch colliders
    /// tagged "ParkingPlace". Moving off, or standing with any wheel outside the spot, disables
    /// PA.Door and re-arms the latch for the next stop.
    /// </summary>
    void gethited()
    {
        if ((int)RCCV3.speed < 1)
        {
            // With && every wheel is queried only if the ones before it are grounded, so the tag
            // checks below read four contacts filled in this same frame.
            if (RCCV3.RearLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitRL) && RCCV3.RearRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitRR)
                && RCCV3.FrontLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitFL) && RCCV3.FrontRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitFR))
            {
                if (WheelHitRL.collider.CompareTag("ParkingPlace") && WheelHitRR.collider.CompareTag("ParkingPlace")
                    && WheelHitFL.collider.CompareTag("ParkingPlace") && WheelHitFR.collider.CompareTag("ParkingPlace"))
                {
                    if (hited)
                    {
                        PA.OpenDoorButton();
                        hited = false;
                    }
                }
                else
                {
                    if (!hited)
                    {
                        PA.Door.enabled = false;
                        hited = true;
                    }
                }
            }
        }
        else
        {
            if (!hited)
            {
                PA.Door.enabled = false;
                hited = true;
            }
        }
    }

    /// <summary>
    /// Speed here is the parameter, which shadows the field of the same name. It sets the playback
    /// rate of the clip that was just started.
    /// </summary>
    public void WiperStart(float Speed, bool function)
    {
        if (function)
        {
            Wiper.Play("Wipar");
            Wiper["Wipar"].speed = Speed;
        }
        else
        {
            Wiper.Play("WiparStop");
        }
    }
    private void OnTriggerEnter(Collider Other)
    {
        if (Mode == 1)
        {
            // A "BrakeSignal" scores only after a "TrafficLight" trigger has armed the flag: red
            // gives -50 and green +50. Any other light type leaves the flag set, so a later brake
            // signal can still score.
            if (Other.CompareTag("BrakeSignal"))
            {
                if (TrafficLight)
                {
                    TSTrafficLight lightsController = Other.GetComponentInParent<TSTrafficLight>();
                    if (lightsController.lights[lightsController.lightToPlay].lightType == TSTrafficLight.LightType.Red)
                    {
                        PA.MspPrintMethod(2, -50);
                        TrafficLight = false;
                    }
                    else if (lightsController.lights[lightsController.lightToPlay].lightType == TSTrafficLight.LightType.Green)
                    {
                        PA.MspPrintMethod(1, 50);
                        TrafficLight = false;
                    }
                }
            }
            else
            {
                if (Other.CompareTag("TrafficLight"))
                {
                    TrafficLight = true;
                }
                else if (Other.CompareTag("Arrow"))
                {
                    // The trigger object's own name is passed on to the parent Arrow.
                    Other.GetComponentInParent<Arrow>().ShowArrow(Other.name);

                }
                else if (Other.CompareTag("TrafficCar"))
                {
                    Debug.Log(Other);
                    PA.MspPrintMethod(4, -50);
                }
                else if (Other.CompareTag("Speed"))
                {
                    // Both values are whole numbers, and the speed is truncated. With a limit of
                    // 40, a speed of 40.9 km/h becomes 40 and draws no penalty, while 41.2 km/h
                    // becomes 41 and costs 50.
                    int Limit = Other.GetComponent<SpeedLimit>().Speed;
                    int currentSpeed = (int)GetComponent<RCC_CarControllerV3>().speed;
                    if (currentSpeed > Limit)
                    {
                        PA.MspPrintMethod(5, -50);
                    }
                }
            }
        }
       
    }

    /// <summary>
    /// Physical hits with traffic cars or city geometry give the same code 4 and -50 as a
    /// traffic-car trigger does.
    /// </summary>
    private void OnCollisionEnter(Collision Other)
    {
        if (Mode == 1)
        {
            if (Other.collider.CompareTag("TrafficCar"))
            {
                Debug.Log(Other);
                PA.MspPrintMethod(4, -50);
            }
            else if (Other.collider.CompareTag("City"))
            {
                PA.MspPrintMethod(4, -50);
            }
        }
    }
  
    /// <summary>
    /// The mirror camera is enabled and the driver model hidden. DisableInterior reverses these two
    /// but leaves Interior active.
    /// </summary>
    public void ShowInterior()
    {
        Interior.SetActive(true);
        Mirror.enabled = true;
        Driver.SetActive(false);
    }

    public void DisableInterior()
    {
        Interior.SetActive(true);
        Mirror.enabled = false;
        Driver.SetActive(true);
    }

    public void HeadLightOnOff()
    {
        // HeadLightState alternates between 0 and 1, so each call flips the headlight state.
        if (HeadLightState == 0)
        {
            HeadLight.SetActive(true);
            HeadLightState = 1;
        }
        else if (HeadLightState == 1)
        {
            HeadLight.SetActive(false);
            HeadLightState = 0;
        }
    }

    private void OnDestroy()
    {
        
        // Adds this trip's truncated distance, in the 1/10000 km units from Update, to the stored
        // total, so the total grows over repeated runs. Any part below one unit is dropped.
        PlayerPrefs.SetInt("Total_KM", (PlayerPrefs.GetInt("Total_KM") + (int)runDistance));
    }

}
