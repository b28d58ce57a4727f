/*
 * Drives a built race scene frame by frame and checks the countdown, pausing, crashes and scoring,
 * pickup audio, road and coin recycling, and rival spawning and overtaking. Each test builds the
 * scene with SingleRaceScene.Build or Play.SingleRace and advances time with Play.Frames. It then
 * reads the outcome from static fields on GameManager, GUIController and AIBikeController, and
 * from labels and buttons that Play.Find locates. Some tests set those static fields directly,
 * such as the coin count, to reach a state without playing up to it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SingleRaceTests : Fresh
{
    [Fact]
    public void CountdownShowsFourToGo()
    {
        SingleRaceScene.Build();
        var shown = new List<string>();
        // Each pass reads the label after 30 frames and then runs 30 more, so consecutive reads
        // are 60 frames apart and land midway through each countdown step.
        for (int second = 0; second < 5; second++)
        {
            Play.Frames(30);
            // The null-conditional keeps a null entry when no label exists, so a missing step
            // fails the sequence comparison instead of throwing.
            shown.Add(Play.Find("label", "")?.text);
            Play.Frames(30);
        }
        Assert.Equal(new[] { "4", "3", "2", "1", "GO" }, shown);
        // The countdown flag must be cleared once GO has been shown.
        Assert.False(SmoothFollow.countDown);
    }

    [Fact]
    public void PauseStopsTheGameWithADieOnTheRoadAndResumeCarriesOn()
    {
        var bike = Play.SingleRace();
        Assert.NotNull(GameObject.FindGameObjectWithTag("diamond"));
        Play.Click(Play.Find("button", "pause-off"));
        Play.Frames(2);
        Assert.Equal(0, Time.timeScale);
        // The speed label is hidden while paused and must come back after Resume.
        Assert.Null(Play.Find("label", "kph"));
        Assert.True(GameManager.gameStopped && bike.GetComponent<AudioSource>().mute && Camera.main.audio.mute);
        Play.Click(Play.Find("button", "Resume"));
        Play.Frames(2);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Play.Find("label", "kph"));
        Assert.False(GameManager.gameStopped || bike.GetComponent<AudioSource>().mute || Camera.main.audio.mute);
    }

    [Fact]
    public void CrashOnARivalFailsTheRaceAndItsScoreIsTheNextRacesBest()
    {
        var bike = Play.SingleRace();
        // Two collected coins should score 20, because each coin is worth 10.
        GameManager.level_specific_coins_collected = 2;
        Play.Frames(1);
        SingleRaceScene.Collide(bike, GameObject.FindGameObjectWithTag("ai_bike"));
        // The failure is delayed: after 40 frames the race still runs, and by frame 50 time is
        // stopped and the failure screen is up.
        Play.Frames(40);
        Assert.Equal("Running", GUIController.race_status);
        Play.Frames(10);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Play.Find("label", "Level Failed"));
        Assert.NotNull(Play.Find("label", "Score: 20<"));
        Play.Click(Play.Find("button", "Main Menu"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // A fresh race starts the score at 0 but keeps the previous 20 as the best.
        Play.SingleRace();
        Assert.NotNull(Play.Find("label", "Score: 0<"));
        Assert.NotNull(Play.Find("label", "Best: 20<"));
    }

    [Fact]
    public void CrashSoundsOnAnythingButTheRoadAndAWallSparksAtEachContact()
    {
        var bike = Play.SingleRace();
        GameManager.level_specific_coins_collected = 1;
        Play.Frames(1);
        // Touching the road must not create a one-shot crash sound.
        SingleRaceScene.Collide(bike, new GameObject("asphalt") { tag = "road" });
        Assert.Null(GameObject.Find("One shot audio"));
        var wall = new GameObject("wall") { tag = "side_walls" };
        // A wall collision with two contact points should spawn two spark particle systems, one
        // for each contact.
        bike.SendMessage("OnCollisionEnter", new Collision { gameObject = wall, contacts = new ContactPoint[2] });
        Assert.Equal("crash", GameObject.Find("One shot audio").GetComponent<AudioSource>().clip.name);
        Assert.Equal(2, Object.FindObjectsOfType<ParticleSystem>().Length);
        // One coin scores 10.
        Assert.Equal(10, GameManager.RaceScore);
        Play.Frames(50);
        Assert.Equal("LevelFailed", GUIController.race_status);
    }

    [Fact]
    public void PickupSoundsAndDucksEngineAndMusicUntilTheyComeBack()
    {
        var bike = Play.SingleRace();
        var music = Camera.main.audio;
        bike.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("coins").GetComponent<Collider>());
        Assert.True(GameManager.coinPicked);
        // The engine drops to half volume at once, while the music only drops to 0.2 on the next
        // frame.
        Assert.Equal(0.5f, bike.GetComponent<AudioSource>().volume);
        Assert.Equal("coin", GameObject.Find("One shot audio").GetComponent<AudioSource>().clip.name);
        Play.Frames(1);
        Assert.Equal(0.2f, music.volume);
        // After 63 frames the engine is back to full but the music is still ducked. The music
        // returns to 0.6 by frame 113, when the pickup flag also clears.
        Play.Frames(62);
        Assert.Equal(1f, bike.GetComponent<AudioSource>().volume);
        Assert.Equal(0.2f, music.volume);
        Play.Frames(50);
        Assert.Equal(0.6f, music.volume);
        Assert.False(GameManager.coinPicked);
    }

    /// <summary>
    /// Returns the z positions of every coin currently tagged, in the order the tag search yields
    /// them.
    /// </summary>
    static float[] Coins() => GameObject.FindGameObjectsWithTag("coins").Select(c => c.transform.position.z).ToArray();

    [Fact]
    public void RoadLeapfrogsAheadCoinsStayAheadAndADieComesAtEachSeventhCoin()
    {
        SingleRaceScene.Build();
        Play.Frames(1);
        // The coins start 60 apart ahead of the origin, and exactly one die is placed.
        Assert.Equal(new[] { 60f, 120f, 180f }, Coins());
        Assert.Single(GameObject.FindGameObjectsWithTag("diamond"));
        // Jumping the player to z 720 should move the road piece forward to about 902.58 and
        // recycle all three coins into the 800 to 1245 range.
        Play.Player().transform.position = new Vector3(0, 0, 720);
        Play.Frames(4);
        Assert.Equal(902.58f, GameObject.Find("HighwayTrack1").transform.position.z, 2);
        Assert.Equal(3, Coins().Length);
        Assert.All(Coins(), z => Assert.InRange(z, 800, 1245));
        // The count is raised from 6 to 7 across separate frames, so the step onto a seventh coin
        // is what adds the second die.
        GameManager.level_specific_coins_collected = 6;
        Play.Frames(1);
        GameManager.level_specific_coins_collected = 7;
        Play.Frames(2);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("diamond").Length);
    }

    [Fact]
    public void RivalsSpawnAheadApartAndTheirCapRisesWithThePlayersZUpToFive()
    {
        SingleRaceScene.Build();
        Play.Frames(10);
        var rival = GameObject.FindGameObjectsWithTag("ai_bike").Single().transform.position;
        // The first rival appears between 105 and 154 ahead and within 5 of the centre line.
        Assert.InRange(rival.z, 105, 154);
        Assert.InRange(rival.x, -5, 5);
        var counts = new List<int>();
        // Each step moves the player 60 further. The rival cap goes 2, 3, 4, 5 and then stays at
        // 5.
        foreach (float z in new[] { 60.5f, 120.5f, 180.5f, 240.5f, 300.5f })
        {
            Play.Player().transform.position = new Vector3(0, 0, z);
            Play.Frames(30);
            counts.Add(GameObject.FindGameObjectsWithTag("ai_bike").Length);
        }
        Assert.Equal(new[] { 2, 3, 4, 5, 5 }, counts);
        var rivals = GameObject.FindGameObjectsWithTag("ai_bike");
        // Every pair of rivals must be at least 5 apart.
        Assert.All(rivals, a => Assert.All(rivals.Where(b => b != a), b => Assert.True(Vector3.Distance(a.transform.position, b.transform.position) >= 5)));
    }

    [Fact]
    public void RivalWaitsThenRidesIsOvertakenCountedOnceBehindAndRemovedByACar()
    {
        SingleRaceScene.Build();
        Play.Frames(3);
        var rival = GameObject.FindGameObjectWithTag("ai_bike");
        float z = rival.transform.position.z;
        // The rival holds still for 180 frames and then covers roughly 15 units over the next 120.
        Play.Frames(3 * 60);
        Assert.Equal(z, rival.transform.position.z);
        Play.Frames(2 * 60);
        Assert.InRange(rival.transform.position.z - z, 14.5f, 16.5f);
        var bike = Play.Player();
        // Being 2 ahead shows the +5 label without counting the overtake. At 8 ahead the rival is
        // removed and counted exactly once.
        bike.transform.position = rival.transform.position + new Vector3(0, 0, 2);
        Play.Frames(1);
        Assert.NotNull(Play.Find("label", "+5<"));
        Assert.Equal(0, GameManager.bikesOvertaken);
        bike.transform.position = rival.transform.position + new Vector3(0, 0, 8);
        Play.Frames(1);
        Assert.False(rival);
        Assert.Equal(1, GameManager.bikesOvertaken);
        Play.Frames(2);
        var next = GameObject.FindGameObjectWithTag("ai_bike");
        var car = new GameObject("car") { tag = "ai_car" };
        // A rival that hits a car is removed.
        SingleRaceScene.Collide(next, car);
        Play.Frames(1);
        Assert.False(next);
        int rivals = AIBikeController.AIBikeCounter;
        // A player hitting a car is neither removed nor changes the rival counter.
        SingleRaceScene.Collide(bike, car);
        Play.Frames(1);
        Assert.True(bike && AIBikeController.AIBikeCounter == rivals);
    }

    [Fact]
    public void CoinTouchedByThePlayerCountsFliesOffShowsTenAndGoes()
    {
        var bike = Play.SingleRace();
        var coin = GameObject.FindGameObjectWithTag("coins");
        Vector3 start = coin.transform.position;
        coin.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
        // The coin counts as soon as the trigger fires, before any frame runs.
        Assert.Equal(1, GameManager.level_specific_coins_collected);
        Play.Frames(1);
        // The one-shot record is cleared after the first frame, so a null afterwards proves the
        // pickup sound is not replayed.
        coin.GetComponent<AudioSource>().lastOneShot = null;
        Play.Frames(2);
        Assert.Null(coin.GetComponent<AudioSource>().lastOneShot);
        // After three frames the coin sits exactly 5 units from its start, higher and further back
        // in z.
        Assert.Equal(5, Vector3.Distance(start, coin.transform.position), 3);
        Assert.True(coin.transform.position.y > start.y && coin.transform.position.z < start.z);
        Assert.NotNull(Play.Find("label", "+10<"));
        Play.Frames(27);
        // By frame 30 the coin is destroyed.
        Assert.False(coin);
    }

    [Fact]
    public void DieSpinsAndWhenTouchedCountsGoldWithAShortEffect()
    {
        var bike = Play.SingleRace();
        var die = GameObject.FindGameObjectWithTag("diamond");
        var turned = die.transform.rotation;
        Play.Frames(1);
        // The die turns every frame.
        Assert.NotEqual(turned, die.transform.rotation);
        die.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
        Assert.Equal(1, GameManager.level_gold_coins_collected);
        Play.Frames(1);
        Assert.False(die);
        // The touched die is gone after one frame and leaves an effect, and the effect is removed
        // within 95 further frames.
        Assert.NotNull(GameObject.Find("DieEffect(Clone)"));
        Play.Frames(95);
        Assert.Null(GameObject.Find("DieEffect(Clone)"));
    }
}
