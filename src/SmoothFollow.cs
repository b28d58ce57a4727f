using System;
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

	[NonSerialized]
	public static float distance = 10f;

	[NonSerialized]
	public static float height = 4f;

	private Rect countDownPos;

	private float count;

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
		for (int i = 0; i < ((global::System.Array)Levels).Length; i++)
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
		countDownPos = new Rect((float)Screen.width * 0.25f, (float)Screen.height * 0.2f, (float)Screen.width * 0.5f, (float)Screen.height * 0.3f);
		int trackIndex = (int)UnityEngine.Random.Range((float)0f, (float)3f);
		((Component)this).audio.volume = 0.8f;
		switch (trackIndex)
		{
		case 0:
			((Component)this).audio.loop = true;
			((Component)this).audio.clip = audio0;
			((Component)this).audio.Play();
			break;
		case 1:
			((Component)this).audio.loop = true;
			((Component)this).audio.clip = audio2;
			((Component)this).audio.Play();
			break;
		case 2:
			((Component)this).audio.loop = true;
			((Component)this).audio.clip = audio3;
			((Component)this).audio.Play();
			break;
		}
		instantiateAis();
		startingPosition = global::UnityEngine.GameObject.Find("start").transform.position;
		selectBike();
		((AIBike_Script)((Component)selected_bike).GetComponent(typeof(AIBike_Script))).enabled = false;
		((Component)selected_bike).tag = "player_bike";
		print("race type: " + GameManager.raceModesType);
		fuelPump = global::UnityEngine.GameObject.Find("FuelPoint");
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

	public virtual void selectBike()
	{
		adjustAngleWithLevel();
		if (GameManager.selected_bike == "HayabusaBike")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[0], startingPosition, global::UnityEngine.Quaternion.Euler((float)0, (float)mAngle, (float)0))).transform;
			return;
		}
		if (GameManager.selected_bike == "HarleyVRodDef")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[1], startingPosition, global::UnityEngine.Quaternion.Euler((float)0, (float)mAngle, (float)0))).transform;
			return;
		}
		if (GameManager.selected_bike == "HarleyVRodRed")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[2], startingPosition, global::UnityEngine.Quaternion.Euler((float)0, (float)mAngle, (float)0))).transform;
			return;
		}
		if (GameManager.selected_bike == "HayabusaBikeBlue")
		{
			selected_bike = ((GameObject)UnityEngine.Object.Instantiate(player_bikes[3], startingPosition, global::UnityEngine.Quaternion.Euler((float)0, (float)mAngle, (float)0))).transform;
		}
	}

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
		for (int i = 0; i < ((global::System.Array)Levels).Length; i++)
		{
			if (GameManager.activeLevelIndex == i)
			{
				continue;
			}
			Levels[i].SetActive(false);
		}
	}

	public virtual void instantiateAis()
	{
		if (Application.loadedLevelName != "SingleRace")
		{
			AIs = new Transform[GameManager.knockout_remaining_ais];
			for (int i = 0; i < AIs.Length; i++)
			{
				adjustAngleWithLevel();
				string aiName = i.ToString();
				Vector3 position = global::UnityEngine.GameObject.Find(aiName).transform.position;
				AIs[i] = ((GameObject)UnityEngine.Object.Instantiate(AIBikes[i], position, global::UnityEngine.Quaternion.Euler((float)0, (float)mAngle, (float)0))).transform;
				((PlayerBike_Script)((Component)AIs[i]).GetComponent(typeof(PlayerBike_Script))).enabled = false;
				((Component)AIs[i]).tag = "ai_bike";
			}
		}
	}

	public virtual global::System.Collections.IEnumerator resetAudioVolume()
	{
		yield return new WaitForSeconds(1.828f);
		((Component)this).audio.volume = 0.6f;
		GameManager.coinPicked = false;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		if (GameManager.coinPicked || GameManager.bikeCrashed)
		{
			((Component)this).audio.volume = 0.2f;
			StartCoroutine_Auto(resetAudioVolume());
		}
		if (GameManager.gameStopped)
		{
			((Component)this).audio.mute = true;
		}
		else
		{
			((Component)this).audio.mute = false;
		}
		float targetRotation = target.eulerAngles.y;
		float targetHeight = target.position.y + height;
		float currentRotation = ((Component)this).transform.eulerAngles.y;
		float currentHeight = ((Component)this).transform.position.y;
		currentRotation = Mathf.LerpAngle(currentRotation, targetRotation, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);
		Quaternion rotation = global::UnityEngine.Quaternion.Euler((float)0, currentRotation, (float)0);
		((Component)this).transform.position = target.position;
		((Component)this).transform.position = ((Component)this).transform.position - rotation * global::UnityEngine.Vector3.forward * distance;
		Vector3 position = ((Component)this).transform.position;
		position.y = currentHeight;
		((Component)this).transform.position = position;
		((Component)this).transform.LookAt(target);
	}

	public virtual void OnGUI()
	{
		count = Time.timeSinceLevelLoad;
		if ((float)Time.timeScale != 0f)
		{
			if (!(count < 0f) && !(count >= 1f))
			{
				try
				{
					if (Application.loadedLevelName != "SingleRace")
					{
						target = AIs[0];
					}
				}
				catch (global::System.Exception ex)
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
				catch (global::System.Exception ex)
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
				catch (global::System.Exception ex)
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
				catch (global::System.Exception ex)
				{
					print(ex.Message);
				}
				GUI.Label(countDownPos, "1", FontStyleObj);
			}
			if (!(count < 4f) && !(count >= 5f))
			{
				target = global::UnityEngine.GameObject.FindGameObjectWithTag("player_bike").transform;
				GUI.Label(countDownPos, "GO", FontStyleObj);
			}
			if (!(count < 4f))
			{
				countDown = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
