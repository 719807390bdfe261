// Stand-in for the waypoint-path asset: paths of child waypoints and a walker that follows one.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    /// <summary>The waypoints are the path's child transforms, in order.</summary>
    public class PathManager : MonoBehaviour
    {
        public List<Transform> Waypoints()
        {
            var list = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
            return list;
        }
    }

    /// <summary>
    /// Walks the path at speed, through its points where they lay when the walk started. Walk_in is
    /// the project's own addition: at the last waypoint the walker is handed back to the level, to
    /// DespawnCharacter (bus) or DespawnCharacterTaxi (taxi) when it walked in, to
    /// DespawnoutCharacter when it walked out.
    /// </summary>
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool moveToPath;
        public float speed = 1.5f;
        public bool Walk_in;
        List<Vector3> points;
        int next;

        public void StartMove()
        {
            points = pathContainer.Waypoints().ConvertAll(p => p.position);
            next = 0;
            if (!moveToPath && points.Count > 0) { transform.position = points[0]; next = 1; }
        }

        void Update()
        {
            if (points == null) return;
            if (next >= points.Count) { points = null; Arrive(); return; }
            Vector3 target = points[next], d = target - transform.position;
            float step = speed * Time.deltaTime;
            if (d.magnitude <= step) { transform.position = target; next++; }
            else { transform.LookAt(target); transform.position = transform.position + d.normalized * step; }
        }

        void Arrive()
        {
            Map_Level level = FindObjectOfType<Map_Level>();
            if (!level) return;
            if (!Walk_in) level.DespawnoutCharacter(transform);
            else if (PlayerPrefs.GetInt("SelectVehical") == 0) level.DespawnCharacter(transform);
            else level.DespawnCharacterTaxi(transform);
        }
    }
}
