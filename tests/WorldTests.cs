/*
 * Checks world components one at a time. Each test adds a component to a bare object with
 * Play.Add, sets the fields that component reads, and advances frames with Play.Frames, which
 * takes an optional fixed time step as its second argument. It then compares the resulting
 * transform, material offset, emitter, audio or drawn output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Fresh
{
    [Fact]
    public void SparksFireForEightSecondsAfterAPlayerEnters()
    {
        var sparks = Play.Add<SparksParticleSystem>();
        sparks.gameObject.AddComponent<ParticleSystem>();
        var emitter = sparks.gameObject.AddComponent<ParticleEmitter>();
        Play.Frames(1);
        // The collider sits on an untagged object, so the sparks must stay off.
        sparks.SendMessage("OnTriggerEnter", Play.Add<BoxCollider>("car"));
        Play.Frames(1);
        Assert.False(emitter.emit);
        sparks.SendMessage("OnTriggerEnter", new GameObject("car") { tag = "player" }.AddComponent<BoxCollider>());
        int firing = 0;
        for (int i = 0; i < 600; i++)
        {
            // The emit flag is reset before every frame, so only frames where the component sets
            // it again are counted. Between 480 and 482 of the 600 frames should fire.
            emitter.emit = false;
            Play.Frames(1);
            if (emitter.emit) firing++;
        }
        Assert.InRange(firing, 480, 482);
    }

    [Fact]
    public void WheelSitsAtItsSuspensionSpinsTurnsAndSlips()
    {
        var bike = new GameObject("bike");
        bike.transform.position = new Vector3(0, 0, 10);
        var wheel = SingleRaceScene.Child(bike, "Wheel", new Vector3(0, 1, 2)).AddComponent<WheelCollider>();
        // The mesh is expected at (0, 1.3, 12): the wheel's local y of 1, plus the 0.5 centre,
        // minus the 0.2 suspension gives 1.3, and the bike's z of 10 plus the local 2 gives 12.
        // The yaw of 20 matches the steer angle.
        wheel.center = new Vector3(0, 0.5f, 0);
        wheel.suspensionDistance = 0.2f;
        wheel.rpm = 10;
        wheel.steerAngle = 20;
        var mesh = Play.Add<WheelAlignment_Script>("Mesh");
        mesh.CorrespondingCollider = wheel;
        mesh.SlipPrefab = Host.MakePrefab(new GameObject("Slip"));
        Play.Frames(2);
        Play.Near(new Vector3(0, 1.3f, 12), mesh.transform.position);
        Play.Near(new Vector3(1, 20, 0), mesh.transform.eulerAngles);
        Assert.Null(GameObject.Find("Slip(Clone)"));
        // A sideways slip of −2.5 is enough to spawn the slip prefab.
        wheel.groundHit = new WheelHit { sidewaysSlip = -2.5f };
        Play.Frames(1);
        Assert.NotNull(GameObject.Find("Slip(Clone)"));
    }

    [Fact]
    public void TextureAnimationStepsAtItsRateAndLoopsOrStops()
    {
        var frames = new[] { new Texture2D { name = "a" }, new Texture2D { name = "b" } };
        var materials = new[] { true, false }.Select(loop =>
        {
            var animation = Play.Add<LevelAnimation>();
            animation.gameObject.AddComponent<Renderer>();
            (animation.FPS, animation.frames, animation.Loop) = (10, frames, loop);
            return animation.renderer.material;
        }).ToArray();
        var shown = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            // Each frame lasts 0.1 seconds, which is one step at 10 FPS. Both materials show no
            // texture after the first frame, then a, then b. After that the looping one wraps back
            // to a, while the other holds b.
            Play.Frames(1, 0.1f);
            shown.AddRange(materials.Select(m => m.mainTexture?.name));
        }
        Assert.Equal(new[] { null, null, "a", "a", "b", "b", "a", "b" }, shown);
    }

    [Fact]
    public void RotatedPictureIsCentredOnItsPositionAndTheMatrixIsRestored()
    {
        var item = Play.Add<RotatableGuiItem>();
        item.transform.localPosition = new Vector3(200, 100, 0);
        item.angle = 30;
        item.texture = new Texture2D { name = "dial" };
        Play.Frames(1);
        var drawn = Play.Find("texture", "dial");
        // The texture is 128 square, so centring it on (200, 100) gives a corner at 200−64 = 136
        // and 100−64 = 36.
        Assert.Equal(new Rect(136, 36, 128, 128), drawn.rect);
        Assert.Equal(30, drawn.rotation, 3);
        // The GUI matrix must be identity again after the rotated draw.
        Assert.Equal(Matrix4x4.identity, GUI.matrix);
    }

    [Fact]
    public void FuelPointArrowBobsBetweenItsStartAndThreeAbove()
    {
        var arrow = Play.Add<FuelPointArrow>();
        arrow.transform.position = new Vector3(0, 1, 0);
        var heights = new List<float>();
        for (int i = 0; i < 600; i++)
        {
            Play.Frames(1);
            heights.Add(arrow.transform.position.y);
        }
        // The arrow starting at 1 must rise above 3 and later fall below 2, and it must never
        // leave the range 1 to 4.
        int top = heights.FindIndex(y => y > 3);
        Assert.True(top > 0 && heights.Skip(top).Any(y => y < 2));
        Assert.All(heights, y => Assert.InRange(y, 1, 4));
    }

    [Fact]
    public void ScrollingTextureOffsetMovesAtItsRate()
    {
        var scroll = Play.Add<ScrollBehaviour>();
        scroll.gameObject.AddComponent<Renderer>();
        scroll.uvAnimationRate = new Vector2(0.5f, 0.25f);
        // Four steps of 0.5 seconds give 2 seconds, so the rates 0.5 and 0.25 move the offset to
        // (1, 0.5).
        Play.Frames(4, 0.5f);
        Assert.Equal(new Vector2(1, 0.5f), scroll.renderer.material.GetTextureOffset("_MainTex"));
    }

    [Fact]
    public void LookAtFacesItsTargetAndTheCameraAtItsOwnHeight()
    {
        var look = Play.Add<LookAtBehaviour>();
        look.Target = new GameObject("target").transform;
        look.Target.position = new Vector3(10, 0, 10);
        Play.Add<Camera>("camera").tag = "MainCamera";
        Camera.main.transform.position = new Vector3(-5, 50, 0);
        var face = Play.Add<LookAtCameraBehaviour>();
        face.transform.position = new Vector3(0, 2, 0);
        Play.Frames(1);
        // A target at (10, 0, 10) from the origin gives a yaw of 45.
        Play.Near(new Vector3(0, 45, 0), look.transform.eulerAngles);
        // The camera lies along −x, so the face turns to a yaw of 270 with no pitch, even though
        // the camera is at height 50.
        Play.Near(new Vector3(0, 270, 0), face.transform.eulerAngles);
    }

    [Fact]
    public void TurningPropsEachTurnByTheirOwnRule()
    {
        var props = new Component[] { Play.Add<CoinRotator>(), Play.Add<Coin_Controller>(), Play.Add<coins_handler>(), Play.Add<windmillWings>(), Play.Add<Rotator>(), Play.Add<RotateBehaviour>(), Play.Add<Test>() };
        ((RotateBehaviour)props[5]).RotationAmount = new Vector3(0, 0, 12);
        // Three steps of 0.5 seconds give 1.5 seconds, so RotateBehaviour's 12 on z gives 18.
        // Rotator's 292.5 is −67.5 wrapped into the range 0 to 360.
        Play.Frames(3, 0.5f);
        var turned = new[] { new Vector3(0, 0, 15), new Vector3(0, 15, 0), new Vector3(0, 0, 15), new Vector3(9, 0, 0), new Vector3(0, 292.5f, 0), new Vector3(0, 0, 18), new Vector3(0, 4.5f, 0) };
        Assert.All(turned.Zip(props), p => Play.Near(p.First, p.Second.transform.eulerAngles));
    }

    [Fact]
    public void WaypointGizmosMarkEachWaypointAndJoinThem()
    {
        var gizmos = Play.Add<DrawWaypointGizmos>("WayPoints");
        SingleRaceScene.Child(gizmos.gameObject, "WayPoint_1", new Vector3(0, 0, 10));
        SingleRaceScene.Child(gizmos.gameObject, "WayPoint_2", new Vector3(5, 0, 20));
        Play.Frames(1);
        gizmos.SendMessage("OnDrawGizmos");
        Vector3 a = Vector3.zero, b = new Vector3(0, 0, 10), c = new Vector3(5, 0, 20);
        // Entries that repeat one point with 0.5 mark the parent and each waypoint. Entries
        // between two points with 0 join each waypoint to the one before it, starting from the
        // parent.
        Assert.Equal(new[] { (a, a, 0.5f), (b, b, 0.5f), (a, b, 0f), (c, c, 0.5f), (b, c, 0f) }, Gizmos.drawn);
    }

    [Fact]
    public void MenuMusicLoopsOneOfThreeTracks()
    {
        var sounds = Play.Add<SoundsScript>();
        sounds.gameObject.AddComponent<AudioSource>();
        Play.Frames(1);
        // The chosen clip must loop and already be playing after one frame.
        Assert.True(sounds.audio.loop && sounds.audio.isPlaying);
        Assert.Contains(sounds.audio.clip.name, new[] { "bg1", "bg2", "bg3" });
    }

    [Fact]
    public void BikeMovementHoldsAReverseTorque()
    {
        var movement = Play.Add<BikeMovement>();
        movement.BWheel = movement.gameObject.AddComponent<WheelCollider>();
        Play.Frames(1);
        // After one frame the rear wheel holds a motor torque of −500.
        Assert.Equal(-500, movement.BWheel.motorTorque);
    }
}
