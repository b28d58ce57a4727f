/*
 * Picks one of three looping background tracks at random when the scene starts, loading the clips
 * from Resources by name and overwriting any clips set in the inspector.
 */
using UnityEngine;


public class SoundsScript : MonoBehaviour {

    public AudioClip audio0;
    public AudioClip audio1;
    public AudioClip audio2;

    void Start () {

        audio0 = (AudioClip)Resources.Load("bg1");
        audio1 = (AudioClip)Resources.Load("bg2");
        audio2 = (AudioClip)Resources.Load("bg3");

        // The int max is exclusive, so num is 0, 1 or 2 and exactly one case always runs.
        int num = Random.Range(0, 3);

        switch (num)
        {
            case 0:
                audio.loop = true;
                audio.clip = audio0;
                audio.Play();
                break;
            case 1:
                audio.loop = true;
                audio.clip = audio1;
                audio.Play();                
                break;
            case 2:
                audio.loop = true;
                audio.clip = audio2;
                audio.Play();
                break;
        }
    }

    void Update () {
		
	}
}
