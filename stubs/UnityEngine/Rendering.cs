// Stand-in for Unity's rendering: cameras with real frustum planes, renderer bounds, materials, textures, GUI, Screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class Renderer : Component
    {
        /// <summary>The box the renderer covers, centred on the transform's position (set by the host); empty on an inactive object.</summary>
        public Vector3 size = Vector3.one;
        /// <summary>
        /// Axis-aligned from the set size, ignoring rotation, scale and any mesh, unlike Unity's
        /// renderer bounds.
        /// </summary>
        public Bounds bounds { get { return gameObject.activeInHierarchy ? new Bounds(transform.position, size) : new Bounds(Vector3.zero, Vector3.zero); } }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(string name) { this.name = name; }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Material skybox;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        /// <summary>What OnGUI drew this frame.</summary>
        public static readonly List<(Rect rect, Texture texture, Color color)> drawn = new List<(Rect, Texture, Color)>();
        /// <summary>
        /// Nothing is drawn here; each call is only recorded together with the current GUI.color.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image, color)); }
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far planes, their normals pointing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 p = t.position, f = t.rotation * Vector3.forward, u = t.rotation * Vector3.up, r = t.rotation * Vector3.right;
            float tanV = (float)System.Math.Tan(camera.fieldOfView * System.Math.PI / 360), tanH = tanV * camera.aspect;
            return new[]
            {
                new Plane(Vector3.Cross(u, f - r * tanH), p),
                new Plane(Vector3.Cross(f + r * tanH, u), p),
                new Plane(Vector3.Cross(f - u * tanV, r), p),
                new Plane(Vector3.Cross(r, f + u * tanV), p),
                new Plane(f, p + f * camera.nearClipPlane),
                new Plane(-f, p + f * camera.farClipPlane),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane pl in planes)
            {
                Vector3 n = pl.normal, min = bounds.min, max = bounds.max;
                var far = new Vector3(n.x >= 0 ? max.x : min.x, n.y >= 0 ? max.y : min.y, n.z >= 0 ? max.z : min.z);
                if (pl.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }
}
