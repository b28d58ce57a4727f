/*
 * Spins its object about the down axis at speed degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

    public int speed = 45;

    void Start ()
    {
		
	}
	
	void Update ()
    {
        transform.Rotate(Vector3.down * Time.deltaTime * speed);
    }
}
