/*
 * Slides one of four named panels 10 units outward and back, depending on a static opened flag
 * that all instances share. The object's name picks the direction: Back moves along +z, Right +x,
 * Front -z, Left -x, and any other name leaves it still. While opened is false, the panel eases
 * out; once it is true, each panel eases back to its starting point at twice the speed.
 */
using UnityEngine;

public class CoverController : MonoBehaviour {

    private Vector3 original_position;
    private Vector3 target_position;

    /// <summary>
    /// Static, so one write moves every panel, and each instance's Start resets it to false.
    /// </summary>
    public static bool opened;
	void Start () {

        original_position = transform.position;
        opened = false;
	}
	
	void Update () {
	    
        if(gameObject.name.Equals("Back")) {
            target_position = new Vector3(original_position.x, original_position.y, original_position.z + 10);
            if (!opened)
            {
                // Lerp by a deltaTime fraction covers a share of the remaining gap each frame,
                // about 0.8% at 60 frames per second, so the panel slows near the target and never
                // lands on it exactly.
                transform.position = Vector3.Lerp(transform.position, target_position, Time.deltaTime * 0.5f);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, original_position, Time.deltaTime * 1f);
            }
        }
        else if (gameObject.name.Equals("Right"))
        {
            target_position = new Vector3(original_position.x + 10, original_position.y, original_position.z);
            if (!opened)
            {
                transform.position = Vector3.Lerp(transform.position, target_position, Time.deltaTime * 0.5f);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, original_position, Time.deltaTime * 1f);
            }
        }
        else if (gameObject.name.Equals("Front"))
        {
            target_position = new Vector3(original_position.x, original_position.y, original_position.z - 10);
            if (!opened)
            {
                transform.position = Vector3.Lerp(transform.position, target_position, Time.deltaTime * 0.5f);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, original_position, Time.deltaTime * 1f);
            }
        }
        else if (gameObject.name.Equals("Left"))
        {
            target_position = new Vector3(original_position.x - 10, original_position.y, original_position.z);
            if (!opened)
            {
                transform.position = Vector3.Lerp(transform.position, target_position, Time.deltaTime * 0.5f);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, original_position, Time.deltaTime * 1f);
            }
        }
    }
}
