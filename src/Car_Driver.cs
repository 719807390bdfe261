/*
 * Player car add-on that reads speed and wheel ground contacts from RCC_CarControllerV3 and
 * reports driving events to the scene's PlayArea. Update adds to a distance total every frame.
 * When the Mode read from PlayerPrefs is 1, Update also checks whether all four wheels rest on
 * ParkingPlace colliders while the car is stopped, and offers the door if so. Trigger and
 * collision callbacks, also limited to Mode 1, pass red or yellow light crossings, speeding and
 * crashes to PA.MspPrintMethod. The distance is added to the stored Total_KM when the object is
 * destroyed, and public methods toggle the interior view and the headlights.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car_Driver : MonoBehaviour
{
    WheelHit WheelHitFL;
    WheelHit WheelHitFR;
    WheelHit WheelHitRL;
    WheelHit WheelHitRR;
    /// <summary>
    /// Armed flag for the door prompt: true means OpenDoorButton may be called; gethited clears it
    /// after the call and sets it again once the car leaves the spot or moves.
    /// </summary>
    bool hited = true;
    public Animation Door;
    RCC_CarControllerV3 RCCV3;
    private PlayArea PA;

    /// <summary>
    /// Kept as a float so that small per-frame steps are not lost; it is truncated to int only
    /// once, in OnDestroy.
    /// </summary>
    float runDistance;


    [HideInInspector]
    public bool TrafficLight;

    public Transform[] CharacPos;

    GameObject LoadingBar;
    Image Bar;
    Slider P_Slide;
    int Mode;

     /// <summary>
     /// One flag per wheel in the order FL, FR, RL, RR; true means that wheel's 0.25 share is not
     /// yet counted in Value.
     /// </summary>
     bool[] Wheel = new bool[4];
     float Speed = 0.4f;
     /// <summary>
     /// Sum of the counted wheel shares at 0.25 each, so it is 1 when all four wheels are on the
     /// spot.
     /// </summary>
     float Value ;
   public GameObject KMNeedle, RPMNeedle;

    public GameObject headLight;
    int HeadLightState;

    public GameObject Driver;
    public Camera Mirror;
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so unless a Mode of 1 is stored, every
        // scoring and parking check stays off.
        Mode = PlayerPrefs.GetInt("Mode");

        headLight.SetActive(false);

        for (int i = 0; i < Wheel.Length; i++)
        {
            Wheel[i] = true;
        }
        Mirror.enabled = false;

            PA = FindObjectOfType<PlayArea>();
        RCCV3 = GetComponent<RCC_CarControllerV3>();


            LoadingBar = FindObjectOfType<PlayArea>().LoadingBar;
    }

    // Update is called once per frame
    void Update()
    {
        // The cast truncates, so readings below 1 add nothing. Otherwise km/h × seconds is turned
        // into the 1/10000 km that Total_KM holds, e.g. 36 for 2 s adds 200.
        if ((int)RCCV3.speed > 0)
        {
            runDistance += RCCV3.speed * Time.deltaTime / 3600f * 10000f;
        }

        if (Mode == 1)
        {
            gethited();


        }
    }

    void gethitedBar()
    {
        // The bar is shown when a grounded wheel is on a ParkingPlace collider, and it is hidden
        // only when no wheel reports a ground hit at all.
        if (RCCV3.RearLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitRL) || RCCV3.RearRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitRR) || RCCV3.FrontLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitFL) || RCCV3.FrontRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitFR))
        {


            // Each wheel is counted once per entry: the Wheel flag limits the +0.25 to the first
            // frame of contact, and the else branch takes the share back only if it was counted.
            if (WheelHitFL.collider.CompareTag("ParkingPlace"))
            {

                if (Wheel[0])
                {


                    Wheel[0] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }

                if (LoadingBar.activeSelf == false)
                {

                    LoadingBar.SetActive(true);
                }

            }
            else if (!Wheel[0])
            {

                Wheel[0] = true;

                Value -= 0.25f;
                Speed = -0.4f;
            }

            if (WheelHitFR.collider.CompareTag("ParkingPlace"))
            {

                if (Wheel[1])
                {

                    Wheel[1] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }

                if (LoadingBar.activeSelf == false)
                {

                    LoadingBar.SetActive(true);
                }
            }
            else if (!Wheel[1])
            {

                Wheel[1] = true;

                Value -= 0.25f;
                Speed = -0.4f;
            }

            if (WheelHitRL.collider.CompareTag("ParkingPlace"))
            {

                if (Wheel[2])
                {



                    Wheel[2] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }

                if (LoadingBar.activeSelf == false)
                {

                    LoadingBar.SetActive(true);
                }
            }
            else if (!Wheel[2])
            {

                Wheel[2] = true;

                Value -= 0.25f;
                Speed = -0.4f;
            }

            if (WheelHitRR.collider.CompareTag("ParkingPlace"))
            {

                if (Wheel[3])
                {
                    Wheel[3] = false;
                    Value += 0.25f;
                    Speed = 0.4f;
                }

                if (LoadingBar.activeSelf == false)
                {

                    LoadingBar.SetActive(true);
                }
            }
            else if (!Wheel[3])
            {

                Wheel[3] = true;

                Value -= 0.25f;
                Speed = -0.4f;

            }

            
        }
        else
        {

            if (LoadingBar.activeSelf == true)
            {


                LoadingBar.SetActive(false);
            }
        }


        // Bar and P_Slide move together at 0.4 per second. The sign of Speed decides whether they
        // may rise toward Value or fall toward it, and they stop once they pass it.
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
    void gethited()
    {
        // The cast truncates, so any speed below 1, e.g. 0.8, counts as stopped.
        if ((int)RCCV3.speed < 1)
        {
            // With &&, each GetGroundHit call runs only if the earlier ones succeeded, so inside
            // this block all four WheelHit values are from this frame.
            if (RCCV3.RearLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitRL) && RCCV3.RearRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitRR) && RCCV3.FrontLeftWheelCollider.wheelCollider.GetGroundHit(out WheelHitFL) && RCCV3.FrontRightWheelCollider.wheelCollider.GetGroundHit(out WheelHitFR))
            {
                if (WheelHitRL.collider.CompareTag("ParkingPlace") && WheelHitRR.collider.CompareTag("ParkingPlace") && WheelHitFL.collider.CompareTag("ParkingPlace") && WheelHitFR.collider.CompareTag("ParkingPlace"))
                {

                    if (hited)
                    {
                        // Called once per stop; hited stays false until the car is no longer fully
                        // on the spot.
                        PA.OpenDoorButton();

                        hited = false;

                    }

                }
                else
                {

                    if (!hited)
                    {
                        // Leaving the spot while stopped and driving off both disable PA.Door and
                        // re-arm the prompt.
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


    private void OnTriggerEnter(Collider Other)
    {
        if (Mode == 1)
        {

            if (Other.CompareTag("BrakeSignal"))
            {
                // Only a car that passed a TrafficLight trigger first is judged here; a green
                // light leaves the flag set for a later BrakeSignal.
                if (TrafficLight)
                {
                    TSTrafficLight lightsController = Other.GetComponentInParent<TSTrafficLight>();

                    // The light in effect is the entry of lights at index lightToPlay.
                    if (lightsController.lights[lightsController.lightToPlay].lightType == TSTrafficLight.LightType.Red)
                    {


                        PA.MspPrintMethod(2, -50);
                        TrafficLight = false;
                    }
                    else if (lightsController.lights[lightsController.lightToPlay].lightType == TSTrafficLight.LightType.Yellow)
                    {
                        PA.MspPrintMethod(1, 50);
                        TrafficLight = false;
                    }
                }
            }
            else if (Other.CompareTag("TrafficLight"))
            {
                TrafficLight = true;
            }
            else if (Other.CompareTag("Arrow"))
            {

                Other.GetComponentInParent<Arrow>().ShowArrow(Other.name);


            }
            else if (Other.CompareTag("Speed"))
            {
                int Limit = Other.GetComponent<SpeedLimit>().Speed;
                // The speed is truncated before it is compared with the limit, so 60.9 against a
                // limit of 60 is not reported.
                int currentSpeed = (int)GetComponent<RCC_CarControllerV3>().speed;
                if (currentSpeed > Limit)
                {
                    PA.MspPrintMethod(5, -50);
                }
            }
        }
    }


    private void OnCollisionEnter(Collision Other)
    {
        if (Mode == 1)
        {
            // TrafficCar and City contacts are reported with the same arguments; only the
            // TrafficCar contact is also logged.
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

    void OnDestroy()
    {
        // Adds the truncated distance to whatever Total_KM already holds, or to 0 if the key is
        // missing; e.g. 12345.9 adds 12345.
        PlayerPrefs.SetInt("Total_KM", PlayerPrefs.GetInt("Total_KM") + (int)runDistance);
    }

    /// <summary>
    /// Enables the Mirror camera and hides the Driver object; DisableInterior undoes both.
    /// </summary>
    public void ShowInterior()
    {
       Mirror.enabled = true;
        Driver.SetActive(false);
    }

    public void DisableInterior()
    {
       Mirror.enabled = false;
        Driver.SetActive(true);
    }

    /// <summary>
    /// HeadLightState tracks the light: 0 off, 1 on. It starts at 0 to match headLight being
    /// deactivated in Start.
    /// </summary>
    public void HeadLightOnOff()
    {
        if (HeadLightState == 0)
        {
            headLight.SetActive(true);

            HeadLightState = 1;
        }
        else if (HeadLightState == 1)
        {
            headLight.SetActive(false);
            HeadLightState = 0;
        }
    }
}
