// Builds in code what the "SingleRace" scene holds, and stands in for physics in the plainest way.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class SingleRaceScene
{
    static readonly HashSet<GameObject> touched = new HashSet<GameObject>();

    // Where PlayerBike_Script draws its throttle, in GUI space.
    public static Rect Throttle => new Rect(0.87f * Screen.width, 0.75f * Screen.height, 0.12f * Screen.width, 0.12f * Screen.width);

    // Loads "SingleRace" as the race-type menu leaves it, and returns the camera's SmoothFollow.
    public static SmoothFollow Build()
    {
        Host.Reset();
        touched.Clear();
        GameManager.raceType = "single";
        Application.LoadLevel("SingleRace");

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var follow = camera.AddComponent<SmoothFollow>();
        new GameObject("start").transform.position = new Vector3(0, 0, 5);
        new GameObject("FuelPoint");
        follow.player_bikes = new[] { "HayabusaBike", "HarleyVRodDef", "HarleyVRodRed", "HayabusaBikeBlue" }.Select(Bike).ToArray();

        var highway = new GameObject("Highway");
        follow.Levels = new[] { highway };
        var track = highway.AddComponent<trackController>();
        track.HighwayTrack1 = Child(highway, "HighwayTrack1", new Vector3(0, 0, 0));
        track.HighwayTrack3 = Child(highway, "HighwayTrack3", new Vector3(0, 0, 300.86f));
        track.HighwayTrack2 = Child(highway, "HighwayTrack2", new Vector3(0, 0, 601.72f));

        var coin = Prefab("Coin", "coins", typeof(coin_triggerer), typeof(Coin_Controller), typeof(AudioSource), typeof(BoxCollider));
        track.coinsPrefab = coin;
        var die = Prefab("Die", "diamond", typeof(DiceHandler), typeof(BoxCollider));
        die.GetComponent<DiceHandler>().particle = Prefab("DieEffect", "Untagged", typeof(ParticleSystem));
        track.diePrefab = die;

        new GameObject("AIBikeController").AddComponent<AIBikeController>().AIBikes = new[] { "RivalRed", "RivalBlue" }
            .Select(name => Prefab(name, "Untagged", typeof(AISingle), typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider))).ToArray();
        new GameObject("GUI").AddComponent<GUIController>();
        return follow;
    }

    // A bike prefab as SmoothFollow spawns it: its scripts, wheels, rider and trail.
    public static GameObject Bike(string name)
    {
        var bike = Prefab(name, "Untagged", typeof(PlayerBike_Script), typeof(AIBike_Script), typeof(AISingle), typeof(Rigidbody), typeof(AudioSource), typeof(Animation), typeof(BoxCollider));
        var player = bike.GetComponent<PlayerBike_Script>();
        var rider = bike.GetComponent<AIBike_Script>();
        player.FrontWheel = rider.FrontWheel = Wheel(bike, "Front", 0.8f);
        player.BackWheel = rider.BackWheel = Wheel(bike, "Back", -0.8f);
        player.GearRatio = new[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };
        player.Rider = Child(bike, "Rider", new Vector3(0, 1, 0));
        player.Rider.AddComponent<Animation>();
        Child(bike, "TrailRenderer", new Vector3(0, 0.5f, -1));
        player.skidMark = Prefab("SkidMark", "Untagged");
        player.collisionSpark = Prefab("Spark", "Untagged", typeof(ParticleSystem));
        return bike;
    }

    static WheelCollider Wheel(GameObject bike, string name, float z)
    {
        var wheel = Child(bike, name + "Wheel", new Vector3(0, 0.35f, z)).AddComponent<WheelCollider>();
        wheel.radius = 0.35f;
        wheel.suspensionDistance = 0.2f;
        Child(bike, name + "WheelMesh", new Vector3(0, 0.35f, z)).AddComponent<WheelAlignment_Script>().CorrespondingCollider = wheel;
        return wheel;
    }

    public static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    public static GameObject Prefab(string name, string tag, params System.Type[] components)
    {
        var prefab = new GameObject(name) { tag = tag };
        foreach (var type in components) prefab.AddComponent(type);
        return Host.MakePrefab(prefab);
    }

    // The bike moves by its rigidbody's velocity; a coin, die or rival that it reaches is told so once.
    public static void Move(GameObject bike)
    {
        bike.transform.position = bike.transform.position + bike.GetComponent<Rigidbody>().velocity * Time.deltaTime;
        foreach (var other in GameObject.FindGameObjectsWithTag("coins").Concat(GameObject.FindGameObjectsWithTag("diamond")).Concat(GameObject.FindGameObjectsWithTag(GameManager.ai_bike_tag)))
        {
            Vector3 d = other.transform.position - bike.transform.position;
            if (new Vector3(d.x, 0, d.z).magnitude < 1.5f && touched.Add(other))
            {
                if (other.tag == GameManager.ai_bike_tag) Collide(bike, other);
                else Trigger(bike, other);
            }
        }
    }

    public static void Trigger(GameObject a, GameObject b)
    {
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
    }

    public static void Collide(GameObject a, GameObject b)
    {
        var contact = new[] { new ContactPoint { point = Vector3.Lerp(a.transform.position, b.transform.position, 0.5f) } };
        a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, contacts = contact });
        b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, contacts = contact });
    }
}
