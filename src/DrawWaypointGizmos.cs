/*
 * Draws editor gizmos for a waypoint path: a sphere at this object and at each child, and yellow
 * lines joining them in hierarchy order.
 */
using UnityEngine;

public class DrawWaypointGizmos : MonoBehaviour {

    Vector3 lastWayPoint;

    void Start () {
        lastWayPoint = gameObject.transform.position;
    }

    void OnDrawGizmos()
    { 
        Transform[] waypoints = gameObject.GetComponentsInChildren<Transform>();

        foreach(Transform waypoint in waypoints)
        {
            Gizmos.DrawSphere(waypoint.position, 0.5f);
            Gizmos.color = Color.yellow;
            // GetComponentsInChildren returns this object first, so it gets a sphere but no line.
            if (waypoint != transform)
            {
                Gizmos.DrawLine(lastWayPoint,waypoint.position);
            }
        lastWayPoint = waypoint.position;
        }
    }
}
