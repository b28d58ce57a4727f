/*
 * Spawns AI bikes ahead of the player in the "SingleRace" level. Update polls until an object with
 * the race bike tag exists, then raises a spawn cap by one at each 60-unit z mark, up to 5. While
 * the static AIBikeCounter is below the cap, it places one random prefab 100 to 149 units ahead,
 * unless another AI bike is within 5 units. AISingle decrements the counter whenever it destroys a
 * bike.
 */
using UnityEngine;

public class AIBikeController : MonoBehaviour {

    private GameObject playerBike=null;

    public GameObject[] AIBikes;

    private float yPosition;
    private float zPosition;

    private float xMinLimit = -5f;
    private float xMaxLimit = 5f;

    private int aiBikeIndex;

    private Vector3 InsPosition;
    private Quaternion InsRotation;

    public static int AIBikeCounter;
    private int AIBikeMaxCounter = 1;
    private bool Incremented = false;
    private float loggedValue=0f;

    private bool playerFound=false;

    void Start()
    {
        playerBike = GameObject.FindGameObjectWithTag(GameManager.race_bike_tag);
        AIBikeCounter = 0;

        if (!Application.loadedLevelName.Equals("SingleRace"))
        {
            gameObject.GetComponent<AIBikeController>().enabled = false;
        }
    }

    void Update () {

        if (playerFound)
        {
            // The cast truncates, so every z from 60.0 to just under 61 hits the 60 mark;
            // Incremented keeps that span from raising the cap on every frame.
            if ((int)playerBike.transform.position.z % 60 == 0 && !Incremented)
            {
                // z 0 also passes the modulo test, so this keeps the starting position from
                // raising the cap.
                if (playerBike.transform.position.z != 0)
                {
                    AIBikeMaxCounter++;
                    if (AIBikeMaxCounter >= 5)
                    {
                        AIBikeMaxCounter = 5;
                    }
                    Incremented = true;
                    loggedValue = playerBike.transform.position.z;
                }
            }

            // Re-arms the raise once the player is more than 1 unit past the logged z.
            if ((playerBike.transform.position.z - loggedValue) > 1)
            {
                Incremented = false;
            }

            if (AIBikeCounter < AIBikeMaxCounter)
            {
                // Integer Random.Range excludes the max, so any prefab index can be drawn and the
                // z offset is a whole number from 100 to 149.
                aiBikeIndex = Random.Range(0, AIBikes.Length);
                zPosition = playerBike.transform.position.z + Random.Range(100, 150);
                InsRotation = transform.rotation;

                InsPosition = new Vector3(Random.Range(xMinLimit, xMaxLimit), yPosition, zPosition);

                GameObject[] Bikes = GameObject.FindGameObjectsWithTag(GameManager.ai_bike_tag);

                bool tooClose = false;

                for (int i = 0; i < Bikes.Length; i++)
                {
                    if (Vector3.Distance(Bikes[i].transform.position, InsPosition) < 5)
                    {
                        tooClose = true;
                    }
                }

                // A rejected spot is not retried until the next Update draws a new position.
                if (!tooClose)
                {
                    GameObject bike = Instantiate(AIBikes[aiBikeIndex], InsPosition, Quaternion.identity) as GameObject;
                    bike.tag = GameManager.ai_bike_tag;
                    AIBikeCounter++;
                }

            }
        }
        else
        {
            playerBike = GameObject.FindGameObjectWithTag(GameManager.race_bike_tag);

            Component playerBikeBehaviour = playerBike ? playerBike.GetComponent<Component>() : null;

            if (playerBikeBehaviour)
            {
                playerFound = true;
            }
                 
        }
    }
}
