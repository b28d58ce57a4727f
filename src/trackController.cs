/*
 * Keeps an endless highway going by moving three track pieces forward in turn, and keeps coins and
 * a die ahead of the player. Update polls for the race bike, then each frame runs SetTrack, tops
 * the coins up to three and deletes coins more than 20 units behind the player. It also spawns one
 * die whenever the collected level coin count is a multiple of 7. SetTrack moves a piece 300.86
 * units past another once the player is 100 to 150 units into it.
 */
using UnityEngine;

public class trackController : MonoBehaviour {

    public GameObject HighwayTrack1;
    public GameObject HighwayTrack2;
    public GameObject HighwayTrack3;

    private GameObject playerBike;
    public GameObject coinsPrefab;
    public GameObject diePrefab;
    private GameObject[] coins;

    private bool Track1Placed = false;
    private bool Track2Placed = false;
    private bool Track3Placed = false;

    private bool playerFound = false;
    private bool dieInstantiated;

    // Use this for initialization
    void Start()
    {
        playerBike = GameObject.FindGameObjectWithTag(GameManager.race_bike_tag);
        for (int i = 0; i < 3; i++)
        {
            float increment = (i + 1) * 60.0f;
            Vector3 pos = new Vector3(0, 1.75f, increment);
            // The first three coins sit at z 60, 120 and 180, before the player has been found.
            Instantiate(coinsPrefab, pos, Quaternion.Euler(new Vector3(0, 90, 0)));
        }

    }
	
	void Update () {

        if (!playerFound)
        {
            playerBike = GameObject.FindGameObjectWithTag(GameManager.race_bike_tag);
        }

        Component playerBikeBehaviour = playerBike ? playerBike.GetComponent<Component>() : null;

        if (playerBikeBehaviour)
        {
            playerFound = true;
            SetTrack();
        }

        if (playerFound)
        {
            // Coins destroyed below are still in this frame's array, because Destroy takes effect
            // at the end of the frame.
            coins = GameObject.FindGameObjectsWithTag("coins");
            if (coins.Length < 3)
            {
                instantiateCoins();
            }
            for (int i = 0; i < coins.Length; i++)
            {
                if (coins[i].transform.position.z < playerBike.transform.position.z - 20)
                {
                    Destroy(coins[i]);
                }
            }

        }

        // Zero is a multiple of 7, so a die also spawns before any coin is taken; dieInstantiated
        // allows one die per count, for example one at 7 and no other until the count leaves 7 and
        // later reaches 14.
        if (playerFound && GameManager.level_specific_coins_collected % 7 == 0)
        {
            if (!dieInstantiated)
            {
                dieInstantiated = true;
                instantiateDie();
            }
        }
        else
        {
            dieInstantiated = false;
        }
    }

    void SetTrack()
    {
        long playerBikeDistance = (long)playerBike.transform.position.z;
        long track1Distance = (long)HighwayTrack1.transform.position.z;
        long track2Distance = (long)HighwayTrack2.transform.position.z;
        long track3Distance = (long)HighwayTrack3.transform.position.z;

        // Positions are truncated to whole units; for example, with HighwayTrack1 at z 0, a player
        // at z 120 moves HighwayTrack3 to z 300.86. Only one piece moves per call, and clearing
        // the other two flags lets them fire again later.
        if (!Track1Placed && playerBikeDistance >= (track1Distance + 100) && playerBikeDistance <= (track1Distance + 150))
        {
            Track1Placed = true;
            Track2Placed = false;
            Track3Placed = false;

            HighwayTrack3.transform.position = HighwayTrack1.transform.position;
            HighwayTrack3.transform.position = new Vector3(HighwayTrack3.transform.position.x, HighwayTrack3.transform.position.y, HighwayTrack3.transform.position.z + 300.86f);

        }
        else
        {
            // The same rule applies to the other pieces: here HighwayTrack1 goes 300.86 past
            // HighwayTrack2, and below HighwayTrack2 goes 300.86 past HighwayTrack3.
            if (!Track2Placed && playerBikeDistance >= (track2Distance + 100) && playerBikeDistance <= (track2Distance + 150))
            {
                Track1Placed = false;
                Track2Placed = true;
                Track3Placed = false;

                HighwayTrack1.transform.position = HighwayTrack2.transform.position;
                HighwayTrack1.transform.position = new Vector3(HighwayTrack1.transform.position.x, HighwayTrack1.transform.position.y, HighwayTrack1.transform.position.z + 300.86f);

            }
            else
            {
                if (!Track3Placed && playerBikeDistance >= (track3Distance + 100) && playerBikeDistance <= (track3Distance + 150))
                {
                    Track1Placed = false;
                    Track2Placed = false;
                    Track3Placed = true;

                    HighwayTrack2.transform.position = HighwayTrack3.transform.position;
                    HighwayTrack2.transform.position = new Vector3(HighwayTrack2.transform.position.x, HighwayTrack2.transform.position.y, HighwayTrack2.transform.position.z + 300.86f);
                }
            }
        }
    }

    private void instantiateCoins()
    {
        float increment=0f;
        // The integer range gives 0, 1 or 2, so the gap is 100, 140 or 175; for example, coins[1]
        // at z 180 with num 1 puts the new coin at z 320.
        int num = Random.Range(0, 3);
        switch (num)
        {
            case 0: increment = 100f;
                break;
            case 1: increment = 140f;
                break;
            case 2: increment = 175f;
                break;
        }

        if (playerFound)
        {
            // With two or more coins, the new one follows coins[1]. Otherwise it goes ahead
            // of the player. x always follows HighwayTrack1.
            if (coins.Length > 1)
            {
                Vector3 pos = new Vector3(HighwayTrack1.transform.position.x, playerBike.transform.position.y + 1.75f, coins[1].transform.position.z + increment);
                Instantiate(coinsPrefab, pos, Quaternion.Euler(new Vector3(0, 90, 0)));
            }
            else
            {
                Vector3 pos = new Vector3(HighwayTrack1.transform.position.x, playerBike.transform.position.y + 1.75f, playerBike.transform.position.z + increment);
                Instantiate(coinsPrefab, pos, Quaternion.Euler(new Vector3(0, 90, 0)));
            }
        }
    }

    private void instantiateDie()
    {
            // Reads coins[1], so at least two coins must have been found this frame. The
            // die lands 175 past that coin.
            Vector3 pos = new Vector3(playerBike.transform.position.x, 0.6f, coins[1].transform.position.z + 175f);
            Instantiate(diePrefab, pos, Quaternion.Euler(new Vector3(0, 90, 0)));
    }


}
