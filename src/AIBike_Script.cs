using UnityEngine;

/// <summary>
/// Rides a career rival along the waypoints of "WayPoints" once the countdown ends. It switches
/// itself off in "SingleRace", where AISingle rides.
/// </summary>
public class AIBike_Script : MonoBehaviour
{
    public WheelCollider FrontWheel;
    public WheelCollider BackWheel;
    public float EngineTorque = 380.0f;
    float steerSensitivity = 15f;

    Transform[] waypoints;
    public int currentWaypoint;

    public virtual void Start()
    {
        if (Application.loadedLevelName == "SingleRace")
        {
            enabled = false;
            return;
        }

        GameObject waypointContainer = GameObject.Find("WayPoints");
        Component[] waypointObjectsArray = waypointContainer.GetComponentsInChildren(typeof(Transform));

        waypoints = new Transform[waypointObjectsArray.Length - 1];
        int i = 0;

        foreach (Transform t in waypointObjectsArray)
        {
            if (t != waypointContainer.transform)
            {
                waypoints[i] = t;
                i++;
            }
        }

        if (waypoints[0].name == "WayPoint_1")
            currentWaypoint = 0;
        else currentWaypoint = (waypoints.Length) - 1;
    }

    public virtual void Update()
    {
        if (SmoothFollow.countDown)
        {
            BackWheel.brakeTorque = 500;
            FrontWheel.brakeTorque = 500;
            return;
        }

        if (RelativeTo(currentWaypoint).magnitude < 100 && currentWaypoint < waypoints.Length - 1)
            currentWaypoint += 1;

        Vector3 relative = RelativeTo(currentWaypoint);
        FrontWheel.steerAngle = steerSensitivity * relative.x / relative.magnitude;

        BackWheel.brakeTorque = 0;
        FrontWheel.brakeTorque = 0;
        BackWheel.motorTorque = EngineTorque;
    }

    // The waypoint's position relative to the bike, at the bike's own height.
    Vector3 RelativeTo(int index)
    {
        return this.transform.InverseTransformPoint(new Vector3(waypoints[index].position.x, this.transform.position.y, waypoints[index].position.z));
    }
}
