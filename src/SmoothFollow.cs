/*
 * Runs the race scene's camera and its setup. Start keeps only the Levels entry at
 * GameManager.activeLevelIndex active and plays one of three looping music clips at random. It
 * spawns AI bikes at objects named "0", "1", … and spawns the chosen player bike at the "start"
 * object, facing the heading that adjustAngleWithLevel picks. LateUpdate keeps the camera distance
 * behind and height above target, smoothing yaw and height, and lowers the music on coin or crash
 * events. OnGUI runs a countdown from load time that points the camera at up to four AIs in turn,
 * then at the player's bike on "GO", and clears countDown.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	private int mAngle;

	public AudioClip audio0;

	public AudioClip audio1;

	public AudioClip audio2;

	public AudioClip audio3;

	public AudioClip audio4;

	public float heightDamping;

	public float rotationDamping;

	/// <summary>
	/// distance and height are static, so all instances share them. LateUpdate reads both every
	/// frame.
	/// </summary>
	[NonSerialized]
	public static float distance = 10f;

	[NonSerialized]
	public static float height = 4f;

	private Rect countDownPos;

	private float count;

	/// <summary>
	/// Start sets countDown true and OnGUI sets it false once four seconds have passed since the
	/// level loaded.
	/// </summary>
	[NonSerialized]
	public static bool countDown = true;

	public GameObject[] player_bikes;

	public GameObject[] Levels;

	private Transform selected_bike;

	private GameObject fuelPump;

	private Vector3 startingPosition;

	private Transform[] AIs;

	public GameObject[] AIBikes;

	public GUIStyle FontStyleObj;

	public SmoothFollow()
	{
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public virtual void Start()
	{
		countDown = true;
		for (int i = 0; i < Levels.Length; i++)
		{
			if (i == GameManager.activeLevelIndex)
			{
				activateLevel();
			}
			else
			{
				Levels[i].SetActive(false);
			}
		}
		audio0 = (AudioClip)Resources.Load("1");
		audio2 = (AudioClip)Resources.Load("3");
		audio3 = (AudioClip)Resources.Load("4");
		countDownPos = new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.3f);
		// The value is truncated toward zero to choose a case. Cases 0, 1 and 2 play the clips
		// loaded as "1", "3" and "4".
		int trackIndex = (int)UnityEngine.Random.Range(0f, 3f);
		audio.volume = 0.8f;
		switch (trackIndex)
		{
		case 0:
			audio.loop = true;
			audio.clip = audio0;
			audio.Play();
			break;
		case 1:
			audio.loop = true;
			audio.clip = audio2;
			audio.Play();
			break;
		case 2:
			audio.loop = true;
			audio.clip = audio3;
			audio.Play();
			break;
		}
		// AIs are spawned before the player bike, and startingPosition is read before selectBike,
		// which places the bike there.
		instantiateAis();
		startingPosition = GameObject.Find("start").transform.position;
		selectBike();
		((AIBike_Script)selected_bike.GetComponent(typeof(AIBike_Script))).enabled = false;
		selected_bike.tag = GameManager.race_bike_tag;
		print("race type: " + GameManager.raceModesType);
		fuelPump = GameObject.Find("FuelPoint");
		// The fuel pump stays active only when the mode is "Laps" or the race type is "single".
		if (GameManager.raceModesType != "Laps" && GameManager.raceType != "single")
		{
			fuelPump.active = false;
		}
		FontStyleObj.font = (Font)Resources.Load("Fonts/digital");
		FontStyleObj.alignment = TextAnchor.MiddleCenter;
		FontStyleObj.fontStyle = FontStyle.BoldAndItalic;
		FontStyleObj.fontSize = 100;
		FontStyleObj.normal.textColor = Color.white;
	}

	/// <summary>
	/// Maps the chosen bike name to player_bikes index 0–3. A name that matches none leaves
	/// selected_bike unset.
	/// </summary>
	public virtual void selectBike()
	{
		adjustAngleWithLevel();
		if (GameManager.selected_bike == "HayabusaBike")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[0], startingPosition, Quaternion.Euler(0f, mAngle, 0f))).transform;
			return;
		}
		if (GameManager.selected_bike == "HarleyVRodDef")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[1], startingPosition, Quaternion.Euler(0f, mAngle, 0f))).transform;
			return;
		}
		if (GameManager.selected_bike == "HarleyVRodRed")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[2], startingPosition, Quaternion.Euler(0f, mAngle, 0f))).transform;
			return;
		}
		if (GameManager.selected_bike == "HayabusaBikeBlue")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[3], startingPosition, Quaternion.Euler(0f, mAngle, 0f))).transform;
		}
	}

	/// <summary>
	/// mAngle depends on the scene name and the level index. Scene and index pairs not listed keep
	/// mAngle's previous value, which starts at 0.
	/// </summary>
	public virtual void adjustAngleWithLevel()
	{
		float angle = 48.79919f;
		if (Application.loadedLevelName.Equals("Superior"))
		{
			if (GameManager.activeLevelIndex == 0)
			{
				mAngle = 90;
			}
			else
			{
				if (GameManager.activeLevelIndex == 1)
				{
					mAngle = 170;
				}
				else
				{
					if (GameManager.activeLevelIndex == 2)
					{
						mAngle = 290;
					}
					else
					{
						if (GameManager.activeLevelIndex == 3)
						{
							// Casting 48.79919 to int truncates it to 48.
							mAngle = (int)angle;
						}
					}
				}
			}
		}
		if (Application.loadedLevelName.Equals("Country"))
		{
			if (GameManager.activeLevelIndex == 0)
			{
				mAngle = 180;
			}
			else
			{
				if (GameManager.activeLevelIndex == 1)
				{
					mAngle = -90;
				}
				else
				{
					if (GameManager.activeLevelIndex == 2)
					{
						mAngle = 119;
					}
				}
			}
		}
		if (Application.loadedLevelName.Equals("Forest"))
		{
			if (GameManager.activeLevelIndex == 1)
			{
				mAngle = 325;
			}
			else
			{
				if (GameManager.activeLevelIndex == 2)
				{
					mAngle = 75;
				}
			}
		}
	}

	public virtual void activateLevel()
	{
		Levels[GameManager.activeLevelIndex].SetActive(true);
		for (int i = 0; i < Levels.Length; i++)
		{
			if (GameManager.activeLevelIndex == i)
			{
				continue;
			}
			Levels[i].SetActive(false);
		}
	}

	/// <summary>
	/// Spawns one AI per remaining knockout rival, using AIBikes[i] at the object named
	/// i.ToString(). So AIBikes and the named spawn points must cover knockout_remaining_ais. Each
	/// spawned bike has its PlayerBike_Script disabled and is tagged with ai_bike_tag.
	/// </summary>
	public virtual void instantiateAis()
	{
		if (Application.loadedLevelName != "SingleRace")
		{
			AIs = new Transform[GameManager.knockout_remaining_ais];
			for (int i = 0; i < AIs.Length; i++)
			{
				adjustAngleWithLevel();
				Vector3 position = GameObject.Find(i.ToString()).transform.position;
				AIs[i] = ((GameObject)UnityEngine.Object.Instantiate(AIBikes[i], position, Quaternion.Euler(0f, mAngle, 0f))).transform;
				((PlayerBike_Script)AIs[i].GetComponent(typeof(PlayerBike_Script))).enabled = false;
				AIs[i].tag = GameManager.ai_bike_tag;
			}
		}
	}

	public virtual IEnumerator resetAudioVolume()
	{
		// After the wait, the volume goes back to 0.6 and coinPicked is cleared.
		yield return new WaitForSeconds(1.828f);
		audio.volume = 0.6f;
		GameManager.coinPicked = false;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		// While a flag stays set, each frame drops the volume to 0.2 and starts another reset
		// coroutine. Only coinPicked is cleared by that coroutine.
		if (GameManager.coinPicked || GameManager.bikeCrashed)
		{
			audio.volume = 0.2f;
			StartCoroutine_Auto(resetAudioVolume());
		}
		if (GameManager.gameStopped)
		{
			audio.mute = true;
		}
		else
		{
			audio.mute = false;
		}
		float targetRotation = target.eulerAngles.y;
		float targetHeight = target.position.y + height;
		float currentRotation = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// Both values move a fraction of the way each frame: with rotationDamping 3 and a 1/60 s
		// frame, yaw covers 5% of the remaining gap.
		currentRotation = Mathf.LerpAngle(currentRotation, targetRotation, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);
		Quaternion rotation = Quaternion.Euler(0f, currentRotation, 0f);
		transform.position = target.position;
		// This places the camera distance units behind the target along the smoothed yaw. At yaw 0
		// and distance 10 it sits 10 units down −z from the target, then its y is replaced by the
		// smoothed height.
		transform.position = transform.position - rotation * Vector3.forward * distance;
		Vector3 position = transform.position;
		position.y = currentHeight;
		transform.position = position;
		transform.LookAt(target);
	}

	public virtual void OnGUI()
	{
		// count is seconds since the scene loaded. Each one-second band from 0 to 4 shows "4",
		// "3", "2", "1", and 4 to 5 shows "GO". Nothing here runs while timeScale is 0.
		count = Time.timeSinceLevelLoad;
		if (Time.timeScale != 0f)
		{
			if (!(count < 0f) && !(count >= 1f))
			{
				// Outside SingleRace the camera follows AI number 0 during this second. If there
				// is no such AI, the exception is printed and target keeps its previous value.
				try
				{
					if (Application.loadedLevelName != "SingleRace")
					{
						target = AIs[0];
					}
				}
				catch (Exception ex)
				{
					print(ex.Message);
				}
				GUI.Label(countDownPos, "4", FontStyleObj);
			}
			if (!(count < 1f) && !(count >= 2f))
			{
				try
				{
					if (Application.loadedLevelName != "SingleRace")
					{
						target = AIs[1];
					}
				}
				catch (Exception ex)
				{
					print(ex.Message);
				}
				GUI.Label(countDownPos, "3", FontStyleObj);
			}
			if (!(count < 2f) && !(count >= 3f))
			{
				try
				{
					if (Application.loadedLevelName != "SingleRace")
					{
						target = AIs[2];
					}
				}
				catch (Exception ex)
				{
					print(ex.Message);
				}
				GUI.Label(countDownPos, "2", FontStyleObj);
			}
			if (!(count < 3f) && !(count >= 4f))
			{
				try
				{
					if (Application.loadedLevelName != "SingleRace")
					{
						target = AIs[3];
					}
				}
				catch (Exception ex)
				{
					print(ex.Message);
				}
				GUI.Label(countDownPos, "1", FontStyleObj);
			}
			if (!(count < 4f) && !(count >= 5f))
			{
				// From 4 to 5 seconds the camera switches to the player's bike by tag. After that,
				// target is no longer changed here.
				target = GameObject.FindGameObjectWithTag(GameManager.race_bike_tag).transform;
				GUI.Label(countDownPos, "GO", FontStyleObj);
			}
			if (!(count < 4f))
			{
				countDown = false;
			}
		}
	}
}
