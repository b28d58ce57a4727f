/*
 * Drives a wheel-collider motorbike from mouse or touch input on on-screen buttons, keyboard axes
 * and device tilt, and draws the race HUD. Start must run first: it loads clips and textures,
 * builds the HUD rectangles from the screen size, sets the speed limits and collects waypoints.
 * Each Update then tracks waypoints outside SingleRace, drains fuel or time by race mode once the
 * SmoothFollow countdown is over, and then steers and drives the bike, or only brakes it during
 * the countdown. OnGUI draws buttons and readouts, recomputes the score and sets
 * GUIController.race_status, as do the fuel, timer and collision paths. The static fields are
 * shared with other scripts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerBike_Script : MonoBehaviour
{
    public WheelCollider FrontWheel;
    public WheelCollider BackWheel;
    /// <summary>
    /// Indexed by CurrentGear in MoveBike and ShiftGears, so it needs at least one entry and
    /// CurrentGear must stay inside it.
    /// </summary>
    public float[] GearRatio;
    public int CurrentGear = 0;
    float bikeSpeed;
    public float EngineTorque = 380.0f;
    public float MaxEngineRPM = 3000.0f;
    public float MinEngineRPM = 1000.0f;
    public float CurrentSpeed;
    public float steerSensitivity;
    public WheelHit wheelHitPoint;
    public GameObject skidMark;
    public float TiltRatio = 0.00001f;
    public GameObject Rider;
    float EngineRPM = 0.0f;
    float steerSpeed = 10f;
    int motor_torque;

    public static float xAxis;
    public static float yAxis;

    /// <summary>
    /// Starts at 116, loses 2 per second in Laps mode and is also used directly as the fuel bar's
    /// pixel width.
    /// </summary>
    public static float bikeFuel = 116f;
    bool isAcc;
    bool isBrake;
    float throttle;

    public bool rendererActive;
    public bool brakerOn = true;
    public bool reverse = false;
    /// <summary>
    /// The initializer reads GameManager once, when the type is first used; Start then sets it to
    /// 5, and runningGUI clamps it to 1 through knockout_remaining_ais + 1.
    /// </summary>
    public static int pos = GameManager.knockout_remaining_ais + 1;

    public Texture2D brakeOff;
    public Texture2D brakeOn;
    public Texture2D accOff;
    public Texture2D accOn;
    public GUIStyle speedBoard;
    public GUIStyle scoreBoard;
    public GUIStyle cameraStyle;
    public GUIStyle pauseStyle;
    public GUIStyle timeStyle;
    public GUIStyle resetButtonStyle;
    public GUIStyle progressBarEnding;
    public GUIStyle progressBarFull;
    Rect posPos;
    Rect resetButtonPos;
    Rect scorePos;
    Rect fuelPos;
    Rect highestscorePos;
    Rect speedBoardPos;
    Rect RemainingTimePos;
    Rect pausePos;
    Rect cameraPos;
    Rect accPos;
    Rect brakePos;

    Vector2 scoreLerpPos;
    Vector2 scoreTargetPos;

    /// <summary>
    /// Screen size cached in Start; every HUD rectangle is a fraction of these, and h flips the
    /// mouse y into GUI coordinates.
    /// </summary>
    float w;
    float h;

    AudioClip click;
    AudioClip crash;
    AudioClip engine;
    AudioClip coinPickedSound;
    /// <summary>
    /// maxBikeSpeed is the km/h cap above which motor torque is cut; below maxAutoSpeed the
    /// throttle builds up without input.
    /// </summary>
    float maxBikeSpeed;
    float maxAutoSpeed;
    public static float remaining_time;
    int cameraIndex;
    public static float RaceScore;
    int highestScore;
    /// <summary>
    /// Accumulates seconds between fuel drains.
    /// </summary>
    float timer;
    GameObject myTrailRend;
    public GameObject collisionSpark;

    GameObject waypointContainer;
    Transform[] waypoints;
    /// <summary>
    /// Index into waypoints, moved forward by NavigateTowardsWaypoint and used by the reset button.
    /// </summary>
    public int currentWaypoint;
    public Vector3 RelativeWaypointPosition;

    public virtual void Start()
    {
        // Only the bike tagged race_bike_tag keeps this script enabled; other bikes still finish
        // this Start call but get no later Update or OnGUI calls.
        if (!gameObject.tag.Equals(GameManager.race_bike_tag))
        {
            ((PlayerBike_Script)gameObject.GetComponent(typeof(PlayerBike_Script))).enabled = false;
        }

        w = Screen.width;
        h = Screen.height;
        timer = 0.0f;

        // The statics outlive scene loads, so they are reset here for every race.
        bikeFuel = 116f;
        RaceScore = 0f;
        highestScore = 0;
        rendererActive = false;
        cameraIndex = 0;

        Vector3 _tempCenterOfMass = rigidbody.centerOfMass;
        _tempCenterOfMass.y = 0f;
        rigidbody.centerOfMass = _tempCenterOfMass;
        // The centre of mass ends at the body's local origin.
        rigidbody.centerOfMass = new Vector3(0f, 0f, 0f);
        

        pos = 5;
		remaining_time = GameManager.LevelFixedTime;

        engine = (AudioClip)Resources.Load("engine");
        click = (AudioClip)Resources.Load("click");
        crash = (AudioClip)Resources.Load("crash");
        coinPickedSound = (AudioClip)Resources.Load("coin");

        // The engine clip loops; MoveBike raises its pitch with engine RPM.
        audio.loop = true;
        audio.clip = engine;
        audio.Play();

        setSpeed();

        // Per-level coin and overtake counters feed RaceScore and are reset only for the player
        // bike.
        if (this.transform.gameObject.tag.Equals(GameManager.race_bike_tag))
        {
            GameManager.level_specific_coins_collected = 0;
            GameManager.level_gold_coins_collected = 0;
            GameManager.bikesOvertaken = 0;
        }

        // get trailrender
        Transform[] rendererArr = this.transform.GetComponentsInChildren<Transform>();
      
        // If several children are named TrailRenderer, the last one in hierarchy order is kept.
        for (int z=0; z < rendererArr.Length; z++)
          if (rendererArr[z].gameObject.name == "TrailRenderer")
             myTrailRend = rendererArr[z].gameObject;

        // GUI rectangles use a top-left origin, and most sizes scale by width so buttons stay
        // square; on 1280x720, for example, pausePos is at (1152, 36) with size 89.6 x 89.6.
        posPos = new Rect(0.02f * w, 0.13f * h, 0.5f * w, 0.07f * w);
        resetButtonPos = new Rect(0.02f * w, 0.23f * h, 0.07f * w, 0.07f * w);
        scorePos = new Rect(0.01f * w, 0.003f * h, 0.17f * w, 0.04f * w);
        fuelPos = new Rect(0.015f * w, 0.08f * h, 0.17f * w, 0.03f * w);
        highestscorePos = new Rect(0.195f * w, 0.003f * h, 0.17f * w, 0.04f * w);
        speedBoardPos = new Rect(0.5f * w - (0.17f * w / 2), 0f * h, 0.17f * w, 0.04f * w);
        pausePos = new Rect(0.9f * w, 0.05f * h, 0.07f * w, 0.07f * w);
        cameraPos = new Rect(0.9f * w, 0.18f * h, 0.07f * w, 0.07f * w);
        accPos = new Rect(0.87f * w, 0.75f * h, 0.12f * w, 0.12f * w);
        brakePos = new Rect(0.01f * w, 0.785f * h, 0.2f * w, 0.1f * w);

        // Button styles use the on textures for both hover and pressed states.
        pauseStyle.normal.background = (Texture2D)Resources.Load("pause-off");
        pauseStyle.hover.background = (Texture2D)Resources.Load("pause-on");
        pauseStyle.active.background = (Texture2D)Resources.Load("pause-on");

        resetButtonStyle.normal.background = (Texture2D)Resources.Load("reset-off");
        resetButtonStyle.hover.background = (Texture2D)Resources.Load("reset-on");
        resetButtonStyle.active.background = (Texture2D)Resources.Load("reset-on");

        progressBarEnding.normal.background = (Texture2D)Resources.Load("fuelEnding");
        progressBarEnding.hover.background = (Texture2D)Resources.Load("fuelEnding");
        progressBarEnding.active.background = (Texture2D)Resources.Load("fuelEnding");
      
        progressBarFull.normal.background = (Texture2D)Resources.Load("fuelFull");
        progressBarFull.hover.background = (Texture2D)Resources.Load("fuelFull");
        progressBarFull.active.background = (Texture2D)Resources.Load("fuelFull");
      
        cameraStyle.normal.background = (Texture2D)Resources.Load("camera-off");
        cameraStyle.hover.background = (Texture2D)Resources.Load("camera-on");
        cameraStyle.active.background = (Texture2D)Resources.Load("camera-on");

        accOff = (Texture2D)Resources.Load("race-off");
        accOn = (Texture2D)Resources.Load("race-on");
        brakeOff = (Texture2D)Resources.Load("brake-off");
        brakeOn = (Texture2D)Resources.Load("brake-on");

        speedBoard.normal.background = (Texture2D)Resources.Load("speed-bar");
        speedBoard.hover.background = (Texture2D)Resources.Load("speed-bar");
        speedBoard.active.background = (Texture2D)Resources.Load("speed-bar");

        scoreBoard.normal.background = (Texture2D)Resources.Load("score-bar");
        scoreBoard.hover.background = (Texture2D)Resources.Load("score-bar");
        scoreBoard.active.background = (Texture2D)Resources.Load("score-bar");

        timeStyle.normal.textColor = Color.white;
        // GetFontSize(12) gives 720 / 12 = 60 on a 1280x720 screen.
        timeStyle.fontSize = GetFontSize(12);
        timeStyle.fontStyle = FontStyle.BoldAndItalic;
        timeStyle.font = (Font)Resources.Load("digital");

        // Waypoints exist only outside SingleRace; Update and runningGUI test the same condition
        // before using them.
        if (Application.loadedLevelName != "SingleRace")
        {
            waypointContainer = GameObject.Find("WayPoints");
          
            GetWaypoints();
        }

    }

    public virtual void Update()
    {
        if (Application.loadedLevelName != "SingleRace")
        {
            NavigateTowardsWaypoint();
        }
        
        // Fuel and time drain only after the countdown has finished.
        if (!SmoothFollow.countDown)
        {
        if(GameManager.raceModesType == "Laps")
        fuelHandler();
            
        if (GameManager.raceModesType == "Beat")
        timeHandler();
        }
        setTrailRenderer();

        // During the countdown the bike is held by its brakes and steering and throttle input are
        // skipped.
        if (SmoothFollow.countDown == true)
        {
            StopBike();
            return;
        }

        SteerBike();
        MoveBike();
    }

    /// <summary>
    /// The trail shows only while the accelerate button is held, since MoveBike sets
    /// rendererActive.
    /// </summary>
    public virtual void setTrailRenderer()
    {
      if(rendererActive == true) myTrailRend.active= true;
      else if(rendererActive == false || this.gameObject.tag.Equals(GameManager.ai_bike_tag)) myTrailRend.active = false;
    }

    public virtual void fuelHandler()
    {
        // Drains per elapsed second rather than per frame, and resetting timer to 0 drops the part
        // past 1 s; from 116, fuel reaches 0 after 58 drains (116 - 2 x 58), about 58 s, and the
        // level fails.
        timer += Time.deltaTime;
        if (timer > 1)
        {
            bikeFuel -= 2;
            
            if (bikeFuel < 1)
            {
                bikeFuel = 0;
                GameManager.currentGameScore += RaceScore;
                GUIController.race_status = "LevelFailed";
            }

            timer = 0;
        }
    }

    public virtual void timeHandler()
    {
        // In Beat mode the timer counts down every frame; unlike the fuel path, the score is
        // assigned rather than added when time runs out.
        remaining_time -= Time.deltaTime;
        if (remaining_time <= 0)
        {
            GameManager.currentGameScore = RaceScore;
            GUIController.race_status = "LevelFailed";
        }
    }

    /// <summary>
    /// Both limits are in km/h and are compared with bikeSpeed in MoveBike.
    /// </summary>
    public virtual void setSpeed()
    {
        if (Application.loadedLevelName == "SingleRace")
        {
            maxBikeSpeed = 120f;
            maxAutoSpeed = 80f;
        }
        else
        {
            maxBikeSpeed = 70f;
            maxAutoSpeed = 40f;
        }
    }

    /// <summary>
    /// MoveBike zeroes brake torque at its start, so this hold lasts only while StopBike keeps
    /// being called each frame.
    /// </summary>
    public virtual void StopBike()
    {
        BackWheel.brakeTorque = 500;
        FrontWheel.brakeTorque = 500;
    }

    /// <summary>
    /// At or above MaxEngineRPM, picks the lowest gear index whose ratio times front wheel rpm is
    /// below the maximum; at or below MinEngineRPM, picks the highest index whose product is above
    /// the minimum; with no match the gear stays. With ratios {4, 3, 2}, rpm 1000 and a maximum of
    /// 3000, the products are 4000, 3000 and 2000, so gear 2 is chosen.
    /// </summary>
    public virtual void ShiftGears()
    {
        int AppropriateGear;

        if (EngineRPM >= MaxEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (var i = 0; i < GearRatio.Length; i++)
            {
                if (FrontWheel.rpm * GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }

        if (EngineRPM <= MinEngineRPM)
        {
            AppropriateGear = CurrentGear;

            for (var j = GearRatio.Length - 1; j >= 0; j--)
            {
                if (FrontWheel.rpm * GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }
            }

            CurrentGear = AppropriateGear;
        }
    }

    public virtual void MoveBike()
    {
        // Brakes are cleared every frame and reapplied only from brake input below; drag grows
        // with speed, for example 25 m/s gives 0.1.
        BackWheel.brakeTorque = 0;
        FrontWheel.brakeTorque = 0;
        rigidbody.drag = rigidbody.velocity.magnitude / 250;

        BackWheel.GetGroundHit(out wheelHitPoint);
   
        // A skid mark is spawned every frame while steering or pressing back, at the back wheel's
        // last ground contact point.
        if ((Input.GetAxis("Horizontal") < 0) || (Input.GetAxis("Horizontal") > 0) || (Input.GetAxis("Vertical") < 0))
            Instantiate(skidMark, wheelHitPoint.point, BackWheel.gameObject.transform.rotation);

        //get engine's rpm and speed
        EngineRPM = ((FrontWheel.rpm / 2) * GearRatio[CurrentGear]);
        ShiftGears();
        // Pitch runs from 1 at idle toward 2; EngineRPM 1500 with a maximum of 3000 gives 1.5.
        audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1.0f;

        if (audio.pitch > 2f)
            audio.pitch = 2f;

        CurrentSpeed = rigidbody.velocity.magnitude;
        // Converts m/s to km/h: 10 m/s becomes 36.
        bikeSpeed = CurrentSpeed * 3.6f;

        if (bikeSpeed < maxBikeSpeed)
        {
            if ((Application.loadedLevelName == "SingleRace") && (throttle < 0))
            {
            //do nothing
            }
          else
            {
                // The throttle ramps up by 1 per frame, capped at 3, while under maxAutoSpeed or
                // already positive and not braking. The code below then resets it, so with no
                // press each frame applies torque at 1x, and holding accelerate (1.5) gives 2.5 on
                // the next frame.
                if ((bikeSpeed < maxAutoSpeed) || (throttle > 0))
                {
                       if (isBrake == false)
                       {
                         throttle += 1f;

                         if (throttle > 3f)
                           throttle = 3f;
                       }
                }

                // With the default 380 torque, ratio 4 and throttle 2.5, the motor torque is 380 /
                // 4 x 2.5 = 237.5.
                BackWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * throttle; 
            }
        }
        else
        {
            motor_torque = 0;
            BackWheel.motorTorque = 0;
        }

        if (Input.GetKey(KeyCode.Mouse0))
        {
            // Input.mousePosition has a bottom-left origin, so y is flipped with h to match the
            // top-left GUI rectangle.
            Vector2 accPos2 = new Vector2(Input.mousePosition.x, h - Input.mousePosition.y);

            if (accPos.Contains(accPos2))
            {
                isAcc = true;
                throttle = 1.5f;
                rendererActive = true;
            }
        }
        else
        {
            isAcc = false;
            throttle = 0f; 
            rendererActive = false;
        }

        // Holding inside brakePos outside SingleRace adds 200 brake torque to the cleared brakes.
        // Below 1 m/s after the countdown, the bike switches to reverse: brakes are released and
        // negative torque is applied. brakerOn stays false to keep the brakes off while reversing,
        // until release resets all three flags.
        if (Input.GetKey(KeyCode.Mouse0))
        {
            // Local, so it restarts at 0 on every call.
            int revcount = 0;
            Vector2 brakePos2 = new Vector2(Input.mousePosition.x, h - Input.mousePosition.y);

            if ((brakePos.Contains(brakePos2)) && (Application.loadedLevelName != "SingleRace"))
            {
                int brakeForce = 200;
                isBrake = true;

                if (isBrake)
                {
                    if (brakerOn)
                    {
                        FrontWheel.brakeTorque = FrontWheel.brakeTorque + brakeForce;
                        BackWheel.brakeTorque = BackWheel.brakeTorque + brakeForce;
                    }

                    if ((rigidbody.velocity.magnitude < 1) && (revcount==0) && (!SmoothFollow.countDown))
                    {
                        reverse = true;
                        brakerOn = false;
                        revcount += 1;
                    }

                    if (reverse)
                    {
                        FrontWheel.brakeTorque = 0;
                        BackWheel.brakeTorque = 0;
                        BackWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * -1f;
                    }
                }
            }
        }
        else
        {
            isBrake = false;
            brakerOn = true;
            reverse = false;
        }
    }

    /// <summary>
    /// Leans the body toward -(steerAngle / 5) x TiltRatio degrees; at 60 fps the lerp factor 1000
    /// x deltaTime is above 1 and LerpAngle clamps it, so the lean snaps to its target.
    /// </summary>
    public virtual void SteerBike()
    {
        float steer;
        float temp_rotation = Mathf.LerpAngle(this.transform.rotation.eulerAngles.z, -(((FrontWheel.steerAngle) / 5) * TiltRatio), 1000 * Time.deltaTime);
        Vector3 _tempEulerAngles = this.transform.rotation.eulerAngles;
        _tempEulerAngles.z = temp_rotation;
        this.transform.rotation = Quaternion.Euler(_tempEulerAngles);
        steerSensitivity = 15f;

        

        // Device tilt takes priority over the keyboard axis; a tilt of 0.5 gives a 7.5 degree
        // steer angle at sensitivity 15.
        if ((Input.GetAxis("Horizontal") < 0) || (Input.GetAxis("Horizontal") > 0) || (Input.acceleration.x < 0) || (Input.acceleration.x > 0))
        {
          if (Input.acceleration.x != 0) steer = Input.acceleration.x;
                                else steer = Input.GetAxis("Horizontal");

          FrontWheel.steerAngle = steerSensitivity * steer;
        }
        else FrontWheel.steerAngle = 0f;

        animate();
    }

    public virtual void animate()
    {
        // Between -1 and 1 degrees no cross-fade is started, so the current animation continues.
        if (FrontWheel.steerAngle < -1)
        {
            animation.CrossFade("SteerLeft");
            Rider.animation.CrossFade("TurnLeft");
        }
        else if (FrontWheel.steerAngle > 1)
        {
            animation.CrossFade("SteerRight");
            Rider.animation.CrossFade("TurnRight");
        }
    }

    public virtual void OnGUI()
    {
        runningGUI();
    }

    public virtual void runningGUI()
    {
        // A time scale of 0 means paused: the engine is muted and gameStopped is flagged.
        if (Time.timeScale != 0)
        {
            GameManager.gameStopped = false;
            audio.mute = false;
             
            if (GUI.Button(pausePos, string.Empty, pauseStyle))
            {
                audio.PlayOneShot(click);
                GUIController.race_status = "Paused";
            }

            if (isAcc) GUI.DrawTexture(accPos, accOn);
            else GUI.DrawTexture(accPos, accOff); 

            if(!((Application.loadedLevelName).Equals("SingleRace")))
            {
              if (isBrake) GUI.DrawTexture(brakePos, brakeOn);
              else GUI.DrawTexture(brakePos, brakeOff);     
            }

            GUI.contentColor = Color.white;

            // The displayed value is twice bikeSpeed, so 36 km/h shows as "72.0".
            float kph = bikeSpeed * 2f;
            string speed;
            speed = kph.ToString("0.0");

            speedBoard.alignment = TextAnchor.MiddleCenter;
            GUI.Label(speedBoardPos, ("<size=16><color=yellow>" + speed + " kph</color></size>"), speedBoard);

            int min, sec;

            if (GameManager.raceType == "career")
            {
                if (GameManager.raceModesType == "Beat")
                {
                    // 125.7 s shows as 2:5, since seconds are not zero-padded.
                    min = (int)(remaining_time / 60);
                    sec = (int)(remaining_time % 60);

                    if (sec < 0) sec = 0;

                    string timeText;
                    timeText = ("<size=24>Time: " + min + ":" + sec + " </size>"); // format string to min,sec assign to timeText
                    GUI.Label(posPos, timeText);
                }

                if (GameManager.raceModesType == "Laps")
                {
                    // The bar's pixel width equals the fuel value; at 25 or below it switches to
                    // the ending style.
                    if (bikeFuel > 25)
                    {
                        fuelPos.width = bikeFuel;                                                                                             
                        GUI.Label(fuelPos, string.Empty, progressBarFull);
                    }
                    else
                    {
                        fuelPos.width = bikeFuel;                                                                                        
                        GUI.Label(fuelPos, string.Empty, progressBarEnding);
                    }
                }

                if (GameManager.raceModesType == "Sprint")
                {
                    if (pos < 1) pos = 1;
                    if (pos > (GameManager.knockout_remaining_ais + 1)) pos = (GameManager.knockout_remaining_ais + 1);

                    string posText;
                    posText = ("<size=24>Pos: " + pos + "/" + (GameManager.knockout_remaining_ais + 1) + "</size>");
                    GUI.Label(posPos, posText);
                }
            }

            scoreBoard.alignment = TextAnchor.LowerCenter;

            // Recomputed on every GUI call: 3 coins, 1 gold coin and 2 overtakes give 30 + 100 +
            // 10 = 140.
            RaceScore = (GameManager.level_specific_coins_collected * 10) + (GameManager.level_gold_coins_collected * 100 + GameManager.bikesOvertaken * 5);
            GUI.Label(scorePos, ("<size=14><color=white>Score: " + RaceScore + "</color></size>"), scoreBoard);
            
                        
            if (Application.loadedLevelName == "SingleRace")
            {
                // The shown best is raised to the current score when it is higher or when none is
                // stored; it is not saved here.
                highestScore = GameManager.getPlayerPrefs(GameManager.selected_bike, GameManager.raceType, GameManager.raceModesType);

                if ((highestScore == 0) || (highestScore < RaceScore)) highestScore = (int)RaceScore;

                GUI.Label(highestscorePos, ("<size=14><color=white>Best: " + highestScore + "</color></size>"), scoreBoard);
            }

            if (GameManager.raceType == "single")
            {
                // In single races the camera button moves under the position area.
                cameraPos.x = posPos.x;
                cameraPos.y = h * 0.09f;
                cameraPos.width = w * 0.08f;
                cameraPos.height = w * 0.07f;
            }
            
            if (GUI.Button(cameraPos, string.Empty, cameraStyle))
            {
                // Cycles 0, 1, 2, 0 through three distance and height presets for the follow
                // camera.
                cameraIndex++;

                if (cameraIndex >= 3) cameraIndex = 0;

                switch (cameraIndex)
                {
                    case 0:
                        SmoothFollow.distance = 10f;
                        SmoothFollow.height = 5f;
                        break;

                    case 1:
                        SmoothFollow.distance = 12.5f;
                        SmoothFollow.height = 7.5f;
                        break;

                    case 2:
                        SmoothFollow.distance = 15f;
                        SmoothFollow.height = 10f;
                        break;
                }
            }
            
            // The reset button appears only while at least two waypoints remain after the current
            // one, which keeps currentWaypoint + 1 in range; it moves the bike to the current
            // waypoint facing the next.
            if((Application.loadedLevelName != "SingleRace") && (currentWaypoint < waypoints.Length - 2))
            {
                if (GUI.Button(resetButtonPos, string.Empty, resetButtonStyle))
                {
                     this.transform.position = waypoints[currentWaypoint].position;
                     this.transform.LookAt(waypoints[currentWaypoint + 1]);
                }
            }

        }

        else
        {
            audio.mute = true;
            GameManager.gameStopped = true;
        }
    }

    public virtual int GetFontSize(int Ratio)
    {
        // Integer division of the smaller screen side.
        return Mathf.Min(Screen.width, Screen.height) / Ratio;
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        // Anything other than the road or the base plays the crash sound; exceptions from playback
        // are ignored.
        if ((other.gameObject.tag != "road") && (other.gameObject.name != "base"))
        {
            try
            {
                AudioSource.PlayClipAtPoint(crash, this.transform.position, 1f);
            }
            catch (System.Exception) { }
        }

        // In SingleRace, hitting an AI bike or a side wall spawns a spark at each contact point
        // and fails the level after 0.8 s.
        if ((other.gameObject.tag == GameManager.ai_bike_tag) || (other.gameObject.tag == "side_walls"))
        {
            if ((Application.loadedLevelName == "SingleRace") && (this.gameObject.tag.Equals(GameManager.race_bike_tag)))
            {
                foreach (ContactPoint contact in other.contacts)
                {
                    GameManager.RaceScore = (int)RaceScore;
                    Instantiate(collisionSpark, contact.point, Quaternion.identity);
                }

                audio.volume = 0.3f;
                StartCoroutine(WaitSeconds());
            }
        }
    }

    public virtual IEnumerator WaitSeconds()
    {
        yield return new WaitForSeconds(0.8f);
        GUIController.race_status = "LevelFailed";
        audio.volume = 1f;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A coin or diamond pickup sets coinPicked and lowers the engine volume to 0.5 for one
        // second.
        if ((other.gameObject.tag == "coins") || (other.collider.tag == "diamond"))
        {
            GameManager.coinPicked = true;
            audio.volume = 0.5f;

            try
            {
                AudioSource.PlayClipAtPoint(coinPickedSound, this.transform.position, 1f);
            }
            catch (System.Exception) { }

            StartCoroutine(resetAudioVolume());
        }
    }

    public virtual IEnumerator resetAudioVolume()
    {
        yield return new WaitForSeconds(1.0f);
        audio.volume = 1f;
    }

    public virtual void GetWaypoints()
    {
        // The result includes the container's own transform, so the array holds one fewer entry
        // and that transform is skipped; order follows the hierarchy.
        Component[] waypointObjectsArray = waypointContainer.GetComponentsInChildren(typeof(Transform));

        waypoints = new Transform[waypointObjectsArray.Length - 1];
        int i = 0;

        foreach (Transform t in waypointObjectsArray)
        {
            if (t != waypointContainer.transform)
            {
                waypoints[i] = t;
                i++;
            }
        }

        // Starts at the first waypoint if it is named WayPoint_1; otherwise at the last.
        if (waypoints[0].name == "WayPoint_1")
            currentWaypoint = 0;
        else currentWaypoint = (waypoints.Length) - 1;

    }

    public virtual void NavigateTowardsWaypoint()
    {
        // The waypoint is flattened to the bike's height, so only horizontal distance counts.
        RelativeWaypointPosition = this.transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, this.transform.position.y, waypoints[currentWaypoint].position.z));

        // Advances within 100 units and stops at the last index.
        if (RelativeWaypointPosition.magnitude < 100 && currentWaypoint < waypoints.Length - 1)
            currentWaypoint += 1;
    }
}
