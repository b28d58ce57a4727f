/*
 * Spins its object 5 degrees about z each frame, so speed follows frame rate.
 */
using UnityEngine;

public class CoinRotator : MonoBehaviour {

    void Start () {
		
	}
	
	void Update ()
    {
        transform.Rotate(0.0f, 0.0f, 5.0f);

    }
}
