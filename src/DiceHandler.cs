/*
 * Spins a pickup and, when the race bike touches it, spawns a particle effect, counts a gold coin
 * in GameManager and removes itself.
 */
using UnityEngine;

public class DiceHandler : MonoBehaviour {

    float rotate_x;
    float rotate_y;
    float rotate_z;
    public GameObject particle;

    Transform effect;
    bool collision_detected;

    Vector3 pos;
    float mAngle;

    void Start()
    {
        mAngle = 0f;
    }

    void Update () {

        // For any frame shorter than 5 seconds the modulo leaves deltaTime unchanged, giving -50,
        // 70 and -30 degrees per second.
        rotate_x = (Time.deltaTime % 5f) * -50;
        rotate_y = (Time.deltaTime % 7f) * 70;
        rotate_z = (Time.deltaTime % 9f) * -30;

        transform.Rotate(new Vector3(rotate_x, rotate_y,rotate_z));

        pos = transform.position;

    }

    private void OnTriggerEnter(Collider other)
    {   
        if (other.tag==GameManager.race_bike_tag)
        {
            effect = (Instantiate(particle, pos, Quaternion.Euler(0f, mAngle, 0f)) as GameObject).transform;
            collision_detected = true;
            GameManager.level_gold_coins_collected++;
            Destroy(transform.gameObject);
            Destroy(effect.gameObject,1.5f);
        }
    }
}
