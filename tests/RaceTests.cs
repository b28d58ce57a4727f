/*
 * Plays races in the stubbed engine and checks the bike, rivals, camera and HUD. A single race
 * comes from SingleRaceScene.Build and a career race from Play.Career, and most tests then run
 * Play.Countdown frames so the bikes are past the start. Inputs are faked by pressing GUI rects or
 * setting axes and tilt, and results are read from wheel torques and angles, GameManager and
 * GUIController statics, and labels and textures in the GUI record.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Fresh
{
    /// <summary>
    /// Runs Play.Countdown frames after building the scene, so the returned bike is already past
    /// its start.
    /// </summary>
    static PlayerBike_Script CareerBike(string mode)
    {
        Play.Career(mode);
        Play.Frames(Play.Countdown);
        return Play.Player().GetComponent<PlayerBike_Script>();
    }

    [Fact]
    public void CareerStartSpawnsMapBikeAndRivalsAndTheCameraShowsRivalsThenFollows()
    {
        GameManager.activeLevelIndex = 1;
        GameManager.selected_bike = "HarleyVRodRed";
        var follow = Play.Career("Sprint");
        Play.Frames(30);
        // activeLevelIndex 1 selects the second map, so only Map2 stays active.
        Assert.Equal(new[] { false, true }, follow.Levels.Select(l => l.activeSelf));
        var rivals = GameObject.FindGameObjectsWithTag("ai_bike");
        // Rivals stand on the four grid points placed at x = 2i + 2.
        Assert.Equal(new[] { 2f, 4, 6, 8 }, rivals.Select(r => r.transform.position.x));
        Assert.All(rivals, r => Assert.False(r.GetComponent<PlayerBike_Script>().enabled));
        Assert.Equal(rivals[0].transform, follow.target);
        var bike = Play.Player();
        Assert.Equal("HarleyVRodRed(Clone)", bike.name);
        Assert.False(bike.GetComponent<AIBike_Script>().enabled);
        // Yaw is compared to 3 decimal places, and the Sprint mode is expected to remove the
        // FuelPoint.
        Assert.Equal(170, bike.transform.eulerAngles.y, 3);
        Assert.Null(GameObject.Find("FuelPoint"));
        Assert.True(follow.audio.loop && follow.audio.isPlaying);
        // The music clip is chosen at random, but the seed fixed in Fresh keeps it repeatable.
        Assert.Contains(follow.audio.clip.name, new[] { "1", "3", "4" });
        // The camera shows the first rival, then the second after one more second, and after five
        // more seconds follows the player's bike.
        Play.Frames(60);
        Assert.Equal(rivals[1].transform, follow.target);
        Play.Frames(5 * 60);
        Assert.Equal(bike.transform, follow.target);
        // Behind the bike by the camera distance along yaw 170: position minus (sin 170°, 0, cos
        // 170°) times distance. Only x and z are compared, since the camera height differs.
        Vector3 behind = bike.transform.position - Quaternion.Euler(0, 170, 0) * Vector3.forward * SmoothFollow.distance;
        Play.Near(new Vector3(behind.x, 0, behind.z), new Vector3(follow.transform.position.x, 0, follow.transform.position.z));
        // Four rivals plus the player make five bikes, and the player is expected last.
        Assert.NotNull(Play.Find("label", "Pos: 5/5"));
    }

    [Fact]
    public void BikeBrakesThroughTheCountdownThenAutoAndTouchThrottleDriveWithTheTrail()
    {
        SingleRaceScene.Build();
        Play.Frames(60);
        var bike = Play.Player().GetComponent<PlayerBike_Script>();
        // During the countdown the back wheel is held with 500 brake torque.
        Assert.Equal(500, bike.BackWheel.brakeTorque);
        Play.Frames(Play.Countdown - 60);
        Assert.Equal(0, bike.BackWheel.brakeTorque);
        // With no input, auto throttle gives 380 / 4.31, about 88.17. Holding the throttle rect
        // multiplies it by 2.5, about 220.42, and shows the trail and the race-on texture until
        // release.
        Assert.Equal(380 / 4.31f, bike.BackWheel.motorTorque, 3);
        Host.Press(SingleRaceScene.Throttle);
        Play.Frames(2);
        Assert.Equal(380 / 4.31f * 2.5f, bike.BackWheel.motorTorque, 3);
        Assert.True(bike.transform.Find("TrailRenderer").gameObject.activeSelf);
        Assert.NotNull(Play.Find("texture", "race-on"));
        Input.Release();
        Play.Frames(2);
        Assert.False(bike.transform.Find("TrailRenderer").gameObject.activeSelf);
    }

    [Fact]
    public void GearsShiftByEngineRpmAndSetTheEnginePitch()
    {
        var bike = CareerBike("Sprint");
        // At 2000 front wheel rpm the bike is in gear 3 with pitch 2. At 300 rpm it drops to gear
        // 0 with pitch 1 + 211.5 / 3000 = 1.0705.
        bike.FrontWheel.rpm = 2000;
        Play.Frames(1);
        Assert.Equal(3, bike.CurrentGear);
        Assert.Equal(2f, bike.audio.pitch);
        bike.FrontWheel.rpm = 300;
        Play.Frames(1);
        Assert.Equal(0, bike.CurrentGear);
        Assert.Equal(1 + 150 * 1.41f / 3000, bike.audio.pitch, 4);
    }

    /// <summary>
    /// Sets a forward speed (kph / 3.6 gives m/s), holds or releases the throttle rect for two
    /// frames, and returns the back wheel torque.
    /// </summary>
    static float Torque(PlayerBike_Script bike, float kph, bool throttle)
    {
        bike.rigidbody.velocity = new Vector3(0, 0, kph / 3.6f);
        if (throttle) Host.Press(SingleRaceScene.Throttle);
        else Input.Release();
        Play.Frames(2);
        return bike.BackWheel.motorTorque;
    }

    [Fact]
    public void AutoThrottleStopsAtTheModesSpeedAndTopSpeedCutsTheThrottle()
    {
        var bike = Play.SingleRace().GetComponent<PlayerBike_Script>();
        // In a single race, auto throttle drives below 80 kph but not above, and held throttle
        // drives below 120 but not above. A career Sprint uses 40 and 70 instead.
        Assert.Equal(new[] { true, false, true, false }, new[] { Torque(bike, 79, false), Torque(bike, 81, false), Torque(bike, 119, true), Torque(bike, 121, true) }.Select(t => t > 0));
        // Only the Host is reset here. PlayerPrefs and the GameManager fields set by Fresh carry
        // over into the career race.
        Host.Reset();
        bike = CareerBike("Sprint");
        Assert.Equal(new[] { true, false, true, false }, new[] { Torque(bike, 39, false), Torque(bike, 41, false), Torque(bike, 69, true), Torque(bike, 71, true) }.Select(t => t > 0));
    }

    [Fact]
    public void SteeringTakesTheAxisOrTiltFirstWithAnimationsAndSkidMarks()
    {
        var bike = Play.SingleRace().GetComponent<PlayerBike_Script>();
        Input.SetAxis("Horizontal", -1);
        Play.Frames(1);
        // A full left axis gives -15 degrees, so the steer angle is 15 times the input.
        Assert.Equal(-15, bike.FrontWheel.steerAngle);
        Assert.True(bike.animation.IsPlaying("SteerLeft") && bike.Rider.animation.IsPlaying("TurnLeft"));
        Assert.NotNull(GameObject.Find("SkidMark(Clone)"));
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Play.Frames(1);
        // The axis is still -1, yet a tilt of 0.5 gives +7.5, so tilt decides when both are
        // present.
        Assert.Equal(7.5f, bike.FrontWheel.steerAngle);
        Assert.True(bike.animation.IsPlaying("SteerRight") && bike.Rider.animation.IsPlaying("TurnRight"));
    }

    [Fact]
    public void CareerBrakeButtonBrakesThenReversesOnceStopped()
    {
        var bike = CareerBike("Sprint");
        bike.rigidbody.velocity = new Vector3(0, 0, 10);
        // The press is never released, so the brake button stays held for both frames below.
        Host.Press(Play.Find("texture", "brake-off").rect);
        Play.Frames(1);
        // At 10 m/s the brake applies 200 torque. Once stopped, the bike switches to reverse,
        // drops the brake and drives at -380 / 4.31.
        Assert.Equal(200, bike.BackWheel.brakeTorque);
        Assert.False(bike.reverse);
        bike.rigidbody.velocity = Vector3.zero;
        Play.Frames(1);
        Assert.True(bike.reverse);
        Assert.Equal(0, bike.BackWheel.brakeTorque);
        Assert.Equal(-380 / 4.31f, bike.BackWheel.motorTorque, 3);
        Assert.NotNull(Play.Find("texture", "brake-on"));
    }

    [Fact]
    public void HudShowsSpeedScoreAndTheBestInASingleRace()
    {
        Play.SingleRace().GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        GameManager.level_specific_coins_collected = 2;
        GameManager.level_gold_coins_collected = 1;
        GameManager.bikesOvertaken = 3;
        Play.Frames(2);
        // The angle brackets around each value keep a value such as 135 from matching inside a
        // longer number.
        Assert.NotNull(Play.Find("label", ">144.0 kph<"));
        Assert.NotNull(Play.Find("label", "Score: 135<"));
        Assert.NotNull(Play.Find("label", "Best: 135<"));
        GameManager.setPlayerPrefs("HayabusaBike", "single", null, 500);
        Play.Frames(1);
        // Once a higher best of 500 is saved for this bike and race type, the HUD shows it instead
        // of the current score.
        Assert.NotNull(Play.Find("label", "Best: 500<"));
    }

    [Fact]
    public void BeatShowsTheTimeLeftAndFailsWhenItRunsOut()
    {
        GameManager.LevelFixedTime = 65;
        CareerBike("Beat");
        // 65 seconds shows as 1:4, and the trailing space rules out matching 1:45 and similar. 640
        // frames of 0.1 s (64 s) still leave the race running, while 20 more frames fail it.
        Assert.NotNull(Play.Find("label", "Time: 1:4 "));
        Play.Frames(640, 0.1f);
        Assert.Equal("Running", GUIController.race_status);
        Play.Frames(20, 0.1f);
        Assert.Equal("LevelFailed", GUIController.race_status);
    }

    [Fact]
    public void LapsShowsTheFuelPointAndBurnsFuelUntilItFails()
    {
        CareerBike("Laps");
        Assert.NotNull(GameObject.Find("FuelPoint"));
        // The full fuel bar is 116 wide. After 52 s of 0.1 s frames fuel is ending, and 20 s later
        // it is empty, the race has failed and time is stopped.
        Assert.Equal(116, Play.Find("label", "fuelFull").rect.width);
        Play.Frames(520, 0.1f);
        Assert.NotNull(Play.Find("label", "fuelEnding"));
        Play.Frames(200, 0.1f);
        Assert.Equal(0, PlayerBike_Script.bikeFuel);
        Assert.Equal("LevelFailed", GUIController.race_status);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CameraButtonCyclesPresetsAndResetPutsTheBikeOnItsWaypointUnlessNearTheLast()
    {
        var bike = CareerBike("Sprint");
        var presets = new List<(float, float)>();
        for (int i = 0; i < 3; i++)
        {
            Play.Click(Play.Find("button", "camera-off"));
            presets.Add((SmoothFollow.distance, SmoothFollow.height));
        }
        // The camera button cycles through three distance and height presets.
        Assert.Equal(new[] { (12.5f, 7.5f), (15f, 10f), (10f, 5f) }, presets);
        Play.Click(Play.Find("button", "reset-off"));
        // Reset puts the bike on waypoint 1. The waypoints all lie on one line from the origin, so
        // the expected yaw is atan(100 / 300), about 18.43 degrees.
        Play.Near(new Vector3(100, 0, 300), bike.transform.position);
        Assert.Equal(18.435f, bike.transform.eulerAngles.y, 2);
        bike.currentWaypoint = 2;
        Play.Frames(1);
        // With currentWaypoint set to 2, the reset button is no longer drawn.
        Assert.Null(Play.Find("button", "reset-off"));
    }

    [Fact]
    public void CareerRivalsBrakeThenSteerForTheirWaypointAndDrive()
    {
        Play.Career("Sprint");
        Play.Frames(60);
        var rival = GameObject.FindGameObjectsWithTag("ai_bike")[0].GetComponent<AIBike_Script>();
        // During the countdown a rival is braked like the player. Afterwards it drives with the
        // full 380, without the player's division by 4.31.
        Assert.Equal(500, rival.BackWheel.brakeTorque);
        Play.Frames(Play.Countdown - 60);
        Assert.Equal(380, rival.BackWheel.motorTorque);
        Assert.Equal(0, rival.BackWheel.brakeTorque);
        Assert.InRange(rival.FrontWheel.steerAngle, -15, -14);
        // Putting the rival on waypoint 1 advances its currentWaypoint to 1 within one frame.
        rival.transform.position = new Vector3(100, 0, 300);
        Play.Frames(1);
        Assert.Equal(1, rival.currentWaypoint);
        Assert.InRange(rival.FrontWheel.steerAngle, -15, -14);
    }
}
