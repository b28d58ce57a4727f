/*
 * Runs a bike-selection screen. Start plays one of three looping clips at random and shows only
 * the first bike, while the GUI buttons step a wrapping index, go back or confirm. Stepping sets
 * opened, so Update pulls this object back to its start position; on arrival only the indexed bike
 * is shown, opened clears, CoverController.opened is set, and the object eases upward again.
 * Choices pass to other scenes through GameManager statics.
 */
using UnityEngine;

public class stageController : MonoBehaviour {
	
	Rect nextPos;
	Rect prevPos;
	Rect selectPos;
	Rect backPos;
	
	public GUIStyle nextStyle;
	public GUIStyle prevStyle;
	public GUIStyle selectStyle;
	public GUIStyle backStyle;
	
	public GameObject[] bikes;
	
	public AudioClip audio0;
	public AudioClip audio1;
	public AudioClip audio2;
	public AudioClip click;
	
	Vector3 original_position;
	Vector3 target_position;
	
	bool opened;
	int selectedBikeIndex;
	
	/// <summary>
	/// Screen size is read once at creation, so the rects built in Start keep that size.
	/// </summary>
	float w = Screen.width;
	float h = Screen.height;
	
	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1.0f;
		
		selectedBikeIndex = 0;
		
		// Heights use the width too; on a 1000 by 600 screen the next button sits at (850, 300)
		// and is 150 by 100.
		nextPos = new Rect(w * 0.85f,h * 0.5f,w * 0.15f, w * 0.1f);
		prevPos = new Rect(w * 0.01f,h * 0.5f,w * 0.15f, w * 0.1f);
		selectPos = new Rect(w * 0.8f,h * 0.85f,w * 0.18f, w * 0.07f);
		backPos = new Rect(w * 0.01f,h * 0.85f,w * 0.18f, w * 0.07f);
		
		original_position = transform.position;
		opened = false;
		
		audio0 = (AudioClip)Resources.Load("bg1");
		audio1 = (AudioClip)Resources.Load("bg2");
		audio2 = (AudioClip)Resources.Load("bg3");
		click = (AudioClip)Resources.Load("menu_click");
		
		// Random.Range with int arguments excludes the upper bound, so one of the three cases
		// always runs.
		int rand = Random.Range(0, 3);
		switch(rand){
			case 0:{
				audio.loop = true;
				audio.clip = audio0;
				audio.Play();
				break;
			}
			case 1:{
				audio.loop = true;
				audio.clip = audio1;
				audio.Play();
				break;
			}
			case 2:{
				audio.loop = true;
				audio.clip = audio2;
				audio.Play();
				break;
			}
		}
		
		for(int i = 0; i < bikes.Length; i++){
			if(i == selectedBikeIndex){
				bikes[i].SetActive(true);
			}
			else{
				bikes[i].SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		GameManager.selected_bike = bikes[selectedBikeIndex].gameObject.name;
		
		target_position = new Vector3(original_position.x, original_position.y + 18 , original_position.z);
		
		// Lerp by a per-frame fraction eases the object toward the point 18 units up, slowing as
		// it nears it; the return trip uses a faster rate.
		if(!opened){
			transform.position = Vector3.Lerp(transform.position,target_position,Time.deltaTime * 0.4f);
		}
		else{
			transform.position = Vector3.Lerp(transform.position,original_position,Time.deltaTime * 1.5f);
		}
		
		// This is also true on the first frame, since the object starts at original_position.
		if(Vector3.Distance(transform.position, original_position) < 0.1){
			
			opened = false;
			
			for(int i = 0; i < bikes.Length; i++){
				if(i == selectedBikeIndex){
					bikes[i].SetActive(true);
				}
				else{
					bikes[i].SetActive(false);
				}
			}
			
			CoverController.opened = true;
		}
	}
	
	void OnGUI(){
		if(GUI.Button(nextPos,"",nextStyle)){
			
			int savedValue = selectedBikeIndex;
			selectedBikeIndex = savedValue + 1;
			
			// With 3 bikes, index 2 wraps to 0; the prev button below wraps 0 to 2.
			if(savedValue >= (bikes.Length - 1)){
				selectedBikeIndex = 0;	
			}
			opened = true;
		}
		
		if(GUI.Button(prevPos,"",prevStyle)){
			
			int savedValue = selectedBikeIndex;
			selectedBikeIndex = savedValue - 1;
			
			if(savedValue <= 0){
				selectedBikeIndex = bikes.Length - 1;	
			}
			
			opened = true;
		}
		
		if(GUI.Button(backPos,"",backStyle)){
			GameManager.activeSelectionLevel = "RaceTypeSelection";
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		if(GUI.Button(selectPos,"",selectStyle)){
			GameManager.selected_bike = bikes[selectedBikeIndex].gameObject.name;
			audio.PlayOneShot(click);
			
			GameManager.currentGameScore = 0.0f;
			
			// Other raceType values only play the click and reset the score.
			if(GameManager.raceType == "career"){
				if(GameManager.raceModesType == "Sprint" || GameManager.raceModesType == "Beat"){
					GameManager.activeSelectionLevel = "MapLapSelection";
					Application.LoadLevel(Application.loadedLevelName);
				}
				else{
					GameManager.activeSelectionLevel = "MapSelection";
					Application.LoadLevel(Application.loadedLevelName);
				}
			}
			else if(GameManager.raceType == "single"){
				Application.LoadLevel("SingleRace");
			}
		
		}
	}
}
