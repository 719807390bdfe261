using UnityEngine;

public class Object_Pooling_Script : MonoBehaviour {

    public Camera PlayerCamera;
    public GameObject[] TrafficSignals;
    public Renderer[] TrafficSignals_Render;
    Bounds[] SignalBounds;

    void Update()
    {
        // Each frame, a signal is active only while its renderer's bounds touch the camera
        // frustum. TrafficSignals_Render[i] must belong to TrafficSignals[i]. A renderer on an
        // inactive object reports empty bounds, so a signal that is off keeps the bounds it last had.
        if (SignalBounds == null) SignalBounds = new Bounds[TrafficSignals.Length];
        for (var i = 0; i < TrafficSignals.Length; ++i)
        {
            if (TrafficSignals_Render[i].gameObject.activeInHierarchy)
            {
                SignalBounds[i] = TrafficSignals_Render[i].bounds;
            }
            if (IsVisibleFrom(SignalBounds[i], PlayerCamera))
            {
                TrafficSignals[i].SetActive(true);
            }
            else
            {
                TrafficSignals[i].SetActive(false);
            }
        }
    }

    public static bool IsVisibleFrom(Bounds bounds, Camera camera)
    {
        var planes = GeometryUtility.CalculateFrustumPlanes(camera);
        // Only the bounding box is tested, not occlusion, so a signal behind a building still
        // counts as visible.
        return GeometryUtility.TestPlanesAABB(planes, bounds);
    }
}
