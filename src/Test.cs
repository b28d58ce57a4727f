/*
 * Turns its object about the up axis at speed degrees per second, 3 by default.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public int speed = 3;

    void Start ()
    {

    }

    void Update ()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
    }
}
