/*
 * Button handlers for the driven vehicle. Cam_Click cycles the camera TPS → FPS → TOP → TPS and
 * calls ResetCamera after each switch. Head_Light steps the car's low and high beam flags through
 * a three-state cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Play_AreaBus : MonoBehaviour {
    public RCC_Camera Rcc_Cam;
    public RCC_CarControllerV3 Rcc;
    /// <summary>
    /// Holds 0, 1 or 2 and is tracked only here, never read back from Rcc. Lights changed by other
    /// code can therefore disagree with the next press.
    /// </summary>
    int HeadLightState;

	void Start () {
		
	}
	

	void Update () {

	}

    public void Cam_Click()
    {
        // A camera mode other than these three is left unchanged by a press.
        if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.TPS)
        {
            Rcc_Cam.cameraMode = RCC_Camera.CameraMode.FPS;
            Rcc_Cam.ResetCamera();
        }
        else if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.FPS)
        {
            Rcc_Cam.cameraMode = RCC_Camera.CameraMode.TOP;
            Rcc_Cam.ResetCamera();
        }
        else if (Rcc_Cam.cameraMode == RCC_Camera.CameraMode.TOP)
        {
            Rcc_Cam.cameraMode = RCC_Camera.CameraMode.TPS;
            Rcc_Cam.ResetCamera();
        }
    }

    public void Head_Light()
    {
        // HeadLightState starts at 0, so the first press turns both beams off. Later presses cycle
        // low → high → off.
        if (HeadLightState == 1)
        {
            Rcc.lowBeamHeadLightsOn = true;
            Rcc.highBeamHeadLightsOn = false;
            HeadLightState = 2;
        }
        else if (HeadLightState == 2)
        {
            Rcc.lowBeamHeadLightsOn = false;
            Rcc.highBeamHeadLightsOn = true;
            HeadLightState = 0;
        }
        else if (HeadLightState == 0)
        {
            Rcc.highBeamHeadLightsOn = false;
            Rcc.lowBeamHeadLightsOn = false;
            HeadLightState = 1;
        }
    }
}
