// Stand-in for the vehicle physics asset: settings, a car driven by pedal and wheel inputs, wheels, a following camera.
using System;
using System.Collections;
using UnityEngine;

/// <summary>The one shared settings object of a run.</summary>
public class RCC_Settings
{
    public enum UIType { UI, NGUI, None }
    public enum Units { KMH, MPH }
    public enum ControllerType { Keyboard, Mobile }

    public UIType uiType = UIType.UI;
    public Units units = Units.KMH;
    public ControllerType controllerType = ControllerType.Mobile;
    public bool useAutomaticGear = true;

    public static RCC_Settings Instance { get { return Engine.Service<RCC_Settings>(); } }
}

public class RCC_WheelCollider : MonoBehaviour
{
    public WheelCollider wheelCollider;
}

/// <summary>
/// Reads its Rigidbody's velocity along forward each frame, accelerates with throttle while the
/// engine runs and it can be controlled, slows with brake or handbrake to a stop, turns with steer,
/// and writes the velocity back.
/// </summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum IndicatorsOn { Off, Right, Left, All }
    public delegate void onRCCPlayerSpawned(RCC_CarControllerV3 RCC);
    public static event onRCCPlayerSpawned OnRCCPlayerSpawned;

    public RCC_WheelCollider FrontLeftWheelCollider, FrontRightWheelCollider, RearLeftWheelCollider, RearRightWheelCollider;
    public bool canControl = true, AIController, engineRunning;
    public float throttleInput, brakeInput, handbrakeInput, steerInput;
    public float speed, engineRPM;
    public float acceleration = 4, brakeForce = 10, maxSpeed = 90, steerAngle = 30;
    public IndicatorsOn indicatorsOn;
    public bool lowBeamHeadLightsOn, highBeamHeadLightsOn;
    public int direction = 1;
    Rigidbody rigid;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        engineRunning = true;
    }

    void Start()
    {
        if (!AIController) OnRCCPlayerSpawned?.Invoke(this);
    }

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
        Engine.Print("engine " + (engineRunning ? "started" : "stopped") + ": " + name);
    }

    /// <summary>-1 selects reverse, 0 the first forward gear.</summary>
    public IEnumerator ChangingGear(int gear)
    {
        yield return new WaitForSeconds(0.2f);
        direction = gear < 0 ? -1 : 1;
        Engine.Print("gear: " + (gear < 0 ? "reverse" : "forward"));
    }

    void Update()
    {
        Vector3 fwd = transform.forward;
        float v = Vector3.Dot(rigid.velocity, fwd), dt = Time.deltaTime;
        if (engineRunning && canControl && throttleInput > 0)
            v = Mathf.Clamp(v + direction * throttleInput * acceleration * dt, -maxSpeed / 3.6f / 3, maxSpeed / 3.6f);
        float slow = (Math.Max(brakeInput, handbrakeInput) * brakeForce + (throttleInput > 0 ? 0 : 0.3f)) * dt;
        v = Math.Abs(v) <= slow ? 0 : v - Math.Sign(v) * slow;
        if (Math.Abs(v) > 0.1f && steerInput != 0)
            transform.Rotate(0, steerInput * steerAngle * dt * Math.Sign(v) * Math.Min(1, Math.Abs(v) / 5), 0);
        rigid.velocity = transform.forward * v;
        speed = Math.Abs(Vector3.Dot(rigid.velocity, transform.forward)) * 3.6f;
        engineRPM = engineRunning ? 800 + speed * 40 : 0;
    }
}

/// <summary>Each frame it places itself by mode around the player car and looks at it.</summary>
public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL, FIXED, TOP, ORBIT }
    public CameraMode cameraMode = CameraMode.TPS;
    public Transform playerCar;
    float orbit;

    public void ResetCamera()
    {
        orbit = 0;
        Engine.Print("camera: " + cameraMode);
    }

    void Update()
    {
        if (!playerCar) return;
        Vector3 p = playerCar.position, f = playerCar.forward, r = playerCar.rotation * Vector3.right;
        switch (cameraMode)
        {
            case CameraMode.TPS: transform.position = p - f * 10 + Vector3.up * 4; transform.LookAt(p); break;
            case CameraMode.FPS: transform.position = p + f * 3 + Vector3.up * 2; transform.LookAt(p + f * 20 + Vector3.up * 2); break;
            case CameraMode.WHEEL: transform.position = p + r * 3 + Vector3.up * 0.5f; transform.LookAt(p); break;
            case CameraMode.FIXED: transform.LookAt(p); break;
            case CameraMode.TOP: transform.position = p + Vector3.up * 30; transform.LookAt(p + f * 0.01f); break;
            case CameraMode.ORBIT:
                orbit += 20 * Time.deltaTime;
                transform.position = p + Quaternion.Euler(0, orbit, 0) * (-f * 10) + Vector3.up * 4;
                transform.LookAt(p);
                break;
        }
    }
}

/// <summary>A dashboard button that shows whether the player car's lights are on.</summary>
public class RCC_UIDashboardButton : MonoBehaviour
{
    public bool lightsOn;

    public void Check()
    {
        RCC_CarControllerV3 car = FindObjectOfType<RCC_CarControllerV3>();
        lightsOn = car != null && (car.lowBeamHeadLightsOn || car.highBeamHeadLightsOn);
    }
}
