using UnityEngine;

public class Object_Pooling_Script : MonoBehaviour {

    public Camera PlayerCamera;
    public GameObject[] TrafficSignals;
    public Renderer[] TrafficSignals_Render;

    void Update()
    {
        // Each frame, a signal is active only while its renderer's bounds touch the camera
        // frustum. TrafficSignals_Render[i] must belong to TrafficSignals[i].
        for (var i = 0; i < TrafficSignals.Length; ++i)
        {
            if (IsVisibleFrom(TrafficSignals_Render[i], PlayerCamera))
            {
                TrafficSignals[i].SetActive(true);
            }
            else
            {
                TrafficSignals[i].SetActive(false);
            }
        }
    }

    public static bool IsVisibleFrom(Renderer renderer, Camera camera)
    {
        var planes = GeometryUtility.CalculateFrustumPlanes(camera);
        // Only the bounding box is tested, not occlusion, so a signal behind a building still
        // counts as visible.
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}
