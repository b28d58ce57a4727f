// Stand-in for the Unity engine: assets and built-in components as plain state; no sound, rendering or physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastOneShot;
		public bool loop, mute, isPlaying;
		public float volume = 1f, pitch = 1f;
		public void Play() => isPlaying = true;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;

		// Plays the clip on a new "One shot audio" object, gone when the clip ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			var g = new GameObject("One shot audio");
			g.transform.position = position;
			var source = g.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(g, clip.length);
		}
	}

	public class Material
	{
		public Texture mainTexture;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetFloat(string name, float value) => floats[name] = value;
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
		public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get => materials[0]; set => materials[0] = value; }
	}

	public class Animation : Behaviour
	{
		string playing;
		public void CrossFade(string animation) => playing = animation;
		public bool IsPlaying(string name) => playing == name;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren) => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float drag;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void MovePosition(Vector3 position) => this.position = position;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider { }

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	// Torques and steering are what the scripts set; rpm and the ground hit are set by the host side.
	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, radius, suspensionDistance, rpm;
		public Vector3 center;
		public bool isGrounded;
		public WheelHit groundHit;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit;
			return isGrounded;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	// There is no physics world, so a ray hits nothing.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			return false;
		}
	}

	public class Camera : Behaviour
	{
		// The first enabled camera tagged "MainCamera".
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
	}
}
