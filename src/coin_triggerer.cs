/*
 * Handles a level coin pickup. When the race bike enters the trigger, it adds to
 * GameManager.level_specific_coins_collected, plays the pickup sound, flies toward a point above
 * and behind the bike and is destroyed after half a second. While flying, it draws a "+10" label
 * that drifts from the screen centre toward random spots, hidden while timeScale is 0.
 */
using UnityEngine;

public class coin_triggerer : MonoBehaviour {

    public bool collision_detected;

    private Rect score_rect;

    private float SW;
    private float SH;

    public AudioClip coin_collector;
    public GameObject player_bike;
    public AudioClip coinPickedSound;

    public int coin_horizontal_move=100;
    public int coin_vertical_move = 50;
    private int coinSpeed = 100;

    private Vector3 coinTargetPos;
    private Vector2 scorePos;
    private Vector2 scoreTargetPos;

    private float scoreSpeed;

    void Start () {
        SH = Screen.height;
        SW = Screen.width;
        scoreSpeed = 100;

        coinPickedSound = Resources.Load<AudioClip>("PickedCoinEcho");
        collision_detected = false;
        coin_collector = Resources.Load("PickedCoinEcho") as AudioClip;


    }
	
	void Update () {

        if (collision_detected)
        {
            transform.position = Vector3.MoveTowards(transform.position, coinTargetPos, coinSpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {   
        if (other.tag == GameManager.race_bike_tag)
        {
            player_bike = other.gameObject;
            // The target is 100 up and 100 behind the bike at the moment of contact; at 100 units
            // per second, the coin covers at most 50 units before it is destroyed.
            coinTargetPos=new Vector3(player_bike.transform.position.x,player_bike.transform.position.y+100,player_bike.transform.position.z-100);
            collision_detected = true;
            GameManager.level_specific_coins_collected++;
            audio.loop = true;
            audio.clip = coinPickedSound;
            audio.Play();
            audio.PlayOneShot(coinPickedSound);
            Destroy(transform.gameObject, 0.50f);
        }


    }

    void OnGUI()
    {
        if (collision_detected)
        {
            if (Time.timeScale != 0)
            {
                ScoreAnimation(10);
            }
        }
    }


    private void ScoreAnimation(int scoreValue)
    {
        GUI.Label(new Rect(scorePos.x, scorePos.y, SW * 0.20f, SH * 0.20f), "<size=36>+" + scoreValue + "</size>");
        scorePos = Vector2.MoveTowards(scorePos, scoreTargetPos, scoreSpeed * Time.deltaTime);
        // Both positions start at zero, so the first call moves the label to the screen centre and
        // picks a random target.
        if (scorePos == scoreTargetPos)
        {
            scorePos = new Vector2(SW * 0.45f, SH * 0.45f);
            scoreTargetPos = new Vector2(Random.Range(0, SW), Random.Range(0, SH));
        }
    }
}
