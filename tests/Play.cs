using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene with nothing saved.
public abstract class Fresh
{
    protected Fresh()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        GameManager.selected_bike = "HayabusaBike";
        GameManager.activeLevelIndex = 0;
        GameManager.raceModesType = null;
    }
}

// Host-side helpers: frames, clicks, reads of the GUI record, and a career race scene.
static class Play
{
    // Frames until the bikes' Update sees the countdown over: it ends in the GUI of the frame past 4 s.
    public const int Countdown = 4 * 60 + 2;

    public static void Frames(int count, float seconds = 1f / 60f)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }

    public static GUI.Drawn Find(string kind, string content) =>
        GUI.drawn.FirstOrDefault(d => d.kind == kind && ((d.text ?? "").Contains(content) || d.image == content));

    public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{expected} != {actual}");

    // Holds button 0 on what was drawn for one frame, then lets go.
    public static void Click(GUI.Drawn drawn)
    {
        Host.Press(drawn.rect);
        Host.Frame();
        Input.Release();
    }

    public static T Add<T>(string name = "Object") where T : Component => new GameObject(name).AddComponent<T>();

    public static GameObject Player() => GameObject.FindGameObjectWithTag("player_bike");

    // A single race, played until the countdown has ended.
    public static GameObject SingleRace()
    {
        SingleRaceScene.Build();
        Frames(Countdown);
        return Player();
    }

    // A career race on "Superior": two maps, four grid points, four waypoints; the bike is not started yet.
    public static SmoothFollow Career(string mode)
    {
        GameManager.raceType = "career";
        GameManager.raceModesType = mode;
        Application.LoadLevel("Superior");
        var follow = Add<SmoothFollow>("Main Camera");
        follow.gameObject.AddComponent<Camera>();
        follow.gameObject.AddComponent<AudioSource>();
        follow.player_bikes = follow.AIBikes = new[] { "HayabusaBike", "HarleyVRodDef", "HarleyVRodRed", "HayabusaBikeBlue" }.Select(SingleRaceScene.Bike).ToArray();
        follow.Levels = new[] { new GameObject("Map1"), new GameObject("Map2") };
        new GameObject("start");
        for (int i = 0; i < 4; i++) new GameObject(i.ToString()).transform.position = new Vector3(2 * i + 2, 0, -5);
        new GameObject("FuelPoint");
        var waypoints = new GameObject("WayPoints");
        for (int i = 1; i <= 4; i++) SingleRaceScene.Child(waypoints, "WayPoint_" + i, new Vector3(100 * i, 0, 300 * i));
        Add<GUIController>("GUI");
        return follow;
    }
}
