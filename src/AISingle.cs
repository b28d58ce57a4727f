/*
 * Moves one AI bike along z at 15 units per second once 4 seconds have passed, and removes it when
 * it falls 7 units behind the player. Being behind the player within 3 units marks it overtaken,
 * which shows a floating "+5" label and adds to GameManager.bikesOvertaken on removal. Each
 * removal decrements AIBikeController.AIBikeCounter, so a new bike can spawn.
 */
using UnityEngine;

public class AISingle : MonoBehaviour {

    public float smoothTime = 5;
    private Vector3 target;
    private Vector3 velocity = Vector3.zero;
    
    private GameObject mPlayer;
    private Vector3 speed = new Vector3(0, 0, 15);
    float timer;

    private float SW;
    private float SH;
    private float scoreSpeed;
    private bool bikeOvertaken;

    private Vector2 scorePos;
    private Vector2 scoreTargetPos;

    void Start()
    {
        bikeOvertaken = false;
        SH = Screen.height;
        SW = Screen.width;
        scoreSpeed = 100;

        if (!Application.loadedLevelName.Equals("SingleRace") || gameObject.tag.Equals(GameManager.race_bike_tag))
        {
            gameObject.GetComponent<AISingle>().enabled = false;
        }

        mPlayer = GameObject.FindGameObjectWithTag(GameManager.race_bike_tag);
    }

    void Update () {
        timer += Time.deltaTime;

        if (transform.position.z < mPlayer.transform.position.z && Vector3.Distance(transform.position,mPlayer.transform.position)<3)
        {
            bikeOvertaken = true;
        }


        if (transform.position.z < (mPlayer.transform.position.z - 7.0f))
        {
            if (bikeOvertaken)
            {
                GameManager.bikesOvertaken++;
            }
            Destroy(transform.gameObject);
            AIBikeController.AIBikeCounter--;
        }
    }

    private void OnGUI()
    {
        if (bikeOvertaken)
        {
            ScoreAnimation(5);
        }
    }

    void OnCollisionEnter(Collision other)
    {
     // Unity still delivers collision messages to a disabled script, so the enabled check keeps
     // disabled copies from destroying their object.
     if(enabled && other.gameObject.tag == "ai_car" && Application.loadedLevelName.Equals("SingleRace"))
     {
         Destroy(transform.gameObject);
         AIBikeController.AIBikeCounter--;
     }
      
    }

    void FixedUpdate()
    {
        audio.mute = true;
        if (timer >= 4.0f)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the bike advances 15
            // units per second of game time.
            GetComponent<Rigidbody>().MovePosition(GetComponent<Rigidbody>().position + speed * Time.deltaTime);
        }
    }

    private void ScoreAnimation(int scoreValue)
    {
        GUI.Label(new Rect(scorePos.x, scorePos.y, SW * 0.20f, SH * 0.20f), "<size=36>+" + scoreValue + "</size>");
        scorePos = Vector2.MoveTowards(scorePos, scoreTargetPos, scoreSpeed * Time.deltaTime);
        // Both vectors start at zero, so the first call moves the label to 45% of the screen and
        // picks a random target; after that it restarts each time the target is reached.
        if (scorePos == scoreTargetPos)
        {
            scorePos = new Vector2(SW * 0.45f, SH * 0.45f);
            scoreTargetPos = new Vector2(Random.Range(0, SW), Random.Range(0, SH));
        }
    }
}
