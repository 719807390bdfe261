/*
 * Drives a bus dashboard from the player vehicle, which is set through the spawn event or
 * GetVehicle. OnEnable subscribes the spawn handler and OnDisable removes it; the handler stores
 * the controller and makes each dashboard button in the scene run Check. Each Update switches the
 * object off if the settings UI type is None. Otherwise it copies RPM, speed, indicator, handbrake
 * and headlight state, rotates both needles about Z and recolors the light materials.
 */
using UnityEngine;

/// <summary>
/// Bus interior.
/// </summary>
public class Bus_Interior : MonoBehaviour {

    //	RCC Settings.
    private RCC_Settings RCCSettingsInstance;

    //	Current vehicle.
    public RCC_CarControllerV3 carController;

    //	Needles.
    public GameObject RPMNeedle;
    public GameObject KMHNeedle;

    //	Lights.
    public Material LeftIndicator;
    public Material RightIndicator;
    public Material ParkLight;
    public Material Headlight;

    //	Needle rotations.
    private float RPMNeedleRotation;
    private float KMHNeedleRotation;

    //	Values of the car.
    internal float RPM;
    internal float KMH;
    internal bool Park;
    internal bool Headlights;
    internal RCC_CarControllerV3.IndicatorsOn indicators;

    //	RCC Settings.
    private RCC_Settings RCCSettings {

        get {

            // The settings are fetched on first use and cached, so later reads skip
            // RCC_Settings.Instance while the cached value isn't null.
            if (RCCSettingsInstance == null)
                RCCSettingsInstance = RCC_Settings.Instance;

            return RCCSettingsInstance;

        }

    }

    private void OnEnable() {

        RCC_CarControllerV3.OnRCCPlayerSpawned += RCC_CarControllerV3_OnRCCSpawned;

    }

    //	Registering spawned player vehicle.
    private void RCC_CarControllerV3_OnRCCSpawned(RCC_CarControllerV3 RCC) {

        GetVehicle(RCC);

    }

    private void Update() {

        //	If UI type is selected none, return.
        if (RCCSettings.uiType == RCC_Settings.UIType.None) {

            // Deactivating both the object and the component stops Update, so the dashboard stays
            // off until something re-enables it.
            gameObject.SetActive(false);
            enabled = false;
            return;

        }

        //	Getting values.
        GetValues();

    }

    //	Registering the vehicle.
    public void GetVehicle(RCC_CarControllerV3 rcc) {

        carController = rcc;

        //	Enabling dashboard buttons.
        RCC_UIDashboardButton[] dashboards = GameObject.FindObjectsOfType<RCC_UIDashboardButton>();

        // Every RCC_UIDashboardButton found in the scene runs Check after carController has been
        // set.
        for (int i = 0; i < dashboards.Length; i++)
            dashboards[i].Check();

    }

    //	Getting values.
    private void GetValues() {

        //	If there's no player vehicle, return
        if (!carController)
            return;

        // While the vehicle can't be controlled or is AI-driven, the values and visuals stay
        // frozen at their last state.
        if (!carController.canControl || carController.AIController)
            return;

        RPM = carController.engineRPM;
        KMH = carController.speed;
        indicators = carController.indicatorsOn;

        // Any handbrake input above 0.1 counts as parked; for example, 0.05 leaves Park false.
        if (carController.handbrakeInput > .1f)
            Park = true;
        else
            Park = false;

        if (carController.lowBeamHeadLightsOn || carController.highBeamHeadLightsOn)
            Headlights = true;
        else
            Headlights = false;

        //	Rotating needles.
        if (RPMNeedle) {

            // RPM divided by 45 gives degrees, negated on Z while X and Y are kept: 4500 RPM gives
            // -100 degrees.
            RPMNeedleRotation = (carController.engineRPM) / 45;
            RPMNeedle.transform.eulerAngles = new Vector3(RPMNeedle.transform.eulerAngles.x, RPMNeedle.transform.eulerAngles.y, -RPMNeedleRotation);

        }

        if (KMHNeedle) {

            // Speed times 1.9 gives degrees, scaled further by 0.62 for other units: speed 50
            // gives 95 degrees in KMH and 58.9 otherwise.
            if (RCCSettings.units == RCC_Settings.Units.KMH)
                KMHNeedleRotation = carController.speed * 1.9f;
            else
                KMHNeedleRotation = ((carController.speed * 1.9f) * .62f);

            KMHNeedle.transform.eulerAngles = new Vector3(KMHNeedle.transform.eulerAngles.x, KMHNeedle.transform.eulerAngles.y, -KMHNeedleRotation);

        }

        // The color is set on the Material itself, so every renderer using this material shows the
        // change.
        if (ParkLight) {

            if (Park)
                ParkLight.color = Color.red;
            else
                ParkLight.color = Color.white;

        }

        if (Headlight) {

            if (Headlights)
                Headlight.color = Color.green;
            else
                Headlight.color = Color.white;

        }

        //	Turning indicators on/off.
        if (LeftIndicator && RightIndicator) {

            // Active sides turn orange (1, 0.5, 0) and inactive sides turn white; a value matching
            // no case leaves both colors as they were.
            switch (indicators) {
                case RCC_CarControllerV3.IndicatorsOn.Left:

                    LeftIndicator.color = new Color(1f, .5f, 0f);
                    RightIndicator.color = Color.white;

                    break;

                case RCC_CarControllerV3.IndicatorsOn.Right:

                    LeftIndicator.color = Color.white;
                    RightIndicator.color = new Color(1f, .5f, 0f);

                    break;

                case RCC_CarControllerV3.IndicatorsOn.All:

                    LeftIndicator.color = new Color(1f, .5f, 0f);
                    RightIndicator.color = new Color(1f, .5f, 0f);

                    break;

                case RCC_CarControllerV3.IndicatorsOn.Off:

                    LeftIndicator.color = Color.white;
                    RightIndicator.color = Color.white;

                    break;
            }

        }

    }

    private void OnDisable() {

        // This mirrors the OnEnable subscription, so a disabled dashboard no longer receives spawn
        // events.
        RCC_CarControllerV3.OnRCCPlayerSpawned -= RCC_CarControllerV3_OnRCCSpawned;

    }

}
