/*
 * Bobs its object between its start and a point 3 units above, easing toward one end and swapping
 * ends once within 1 unit, so it turns back before reaching either.
 */
using UnityEngine;

public class FuelPointArrow : MonoBehaviour {

    Vector3 originalPosition;
    Vector3 destination;
    Vector3 temp;

    void Start()
    {
        originalPosition = this.transform.position;
        destination = new Vector3(transform.position.x,transform.position.y + 3.0f, transform.position.z);
    }

    void Update()
    {
        transform.position =Vector3.Lerp(transform.position, destination, Time.deltaTime);
        if (Vector3.Distance(transform.position, destination) < 1.0f)
        {
            temp = originalPosition;
            originalPosition = destination;
            destination = temp;
        }
    }
}
