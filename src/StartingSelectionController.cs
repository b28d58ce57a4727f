using UnityEngine;

public class StartingSelectionController : MonoBehaviour {

    public GameObject[] Levels;

	// Use this for initialization
	void Start () {

        // Only the level named GameManager.activeSelectionLevel stays active, and every other one
        // is deactivated.
        for (int i = 0; i < Levels.Length; i++)
        {
            if (Levels[i].gameObject.name.Equals(GameManager.activeSelectionLevel))
            {
                Levels[i].SetActive(true);
            }
            else
            {
                Levels[i].SetActive(false);
            }
        }
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
