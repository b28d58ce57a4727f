/*
 * Plays a spark effect after something tagged "player" enters the trigger, calling Play every
 * frame while active; the timer counts only active time, and after 8 seconds the effect stops and
 * waits for the next hit.
 */
using UnityEngine;

public class SparksParticleSystem : MonoBehaviour {

    private bool carStrike;
    private float timer;

    void Start()
    {
        carStrike = false;
        timer = 0;
    }

    void Update()
    {
        if (timer > 8)
        {
            timer = 0;
            carStrike = false;
            particleSystem.Stop();
        }
        if (carStrike)
        {
            particleSystem.Play(true);
            gameObject.particleEmitter.emit = true;
            timer += Time.deltaTime;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("player"))
        {
            carStrike = true;
        }
    }

}
