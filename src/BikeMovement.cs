/*
 * Applies a constant -500 motor torque to the BWheel collider every frame.
 */
using UnityEngine;

public class BikeMovement : MonoBehaviour {

    public WheelCollider BWheel;

    void Start () {
		
	}

    void Update()
    {
        BWheel.motorTorque = -500.0f;
    }
}
