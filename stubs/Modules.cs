// Stand-in for Unity's engine services and built-in components (UnityEngine): time, input, random
// draws, player prefs, level loading, sphere physics and the camera's rays; audio, animation,
// rendering and lights are plain holders that keep what the scripts set, so it can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame lasts the fixed 0.02 s of Engine.Step here, unlike Unity, where deltaTime
		/// follows the real frame time.
		/// </summary>
		public static float deltaTime => Engine.Step;
		public static float time { get; internal set; }
	}

	public static class Input
	{
		/// <summary>
		/// Only button 0 can ever be down in this stub, and only in the frame after Engine.Click.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.s_MouseDown;
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();
		public static void InitState(int seed) => s_Random = new System.Random(seed);
		// The maximum is excluded.
		public static int Range(int min, int max) => s_Random.Next(min, max);
		public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), angle = Range(0, 2 * MathF.PI), r = MathF.Sqrt(1 - z * z);
				return new Vector3(r * MathF.Cos(angle), r * MathF.Sin(angle), z);
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which keeps them between runs.
		/// </summary>
		static readonly Dictionary<string, int> s_Ints = new Dictionary<string, int>();
		public static int GetInt(string key) => s_Ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => s_Ints[key] = value;
	}

	// The level is built at the end of the frame.
	public static class Application
	{
		public static void LoadLevel(int index) => Engine.s_PendingLevel = index;
		public static void LoadLevel(string name) => LoadLevel(Engine.s_Levels.First(l => l.Value.name == name).Key);
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Physics
	{
		// The nearest enabled collider on an active object that the ray meets within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			foreach (SphereCollider c in Engine.Components<SphereCollider>(false).Where(c => c.enabled))
			{
				Vector3 o = ray.origin - c.transform.position;
				float b = -Vector3.Dot(o, ray.direction), disc = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
				float t = b - MathF.Sqrt(disc);
				if (disc < 0 || t < 0 || t > maxDistance) continue;
				maxDistance = t;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main => Engine.Components<Camera>(false).FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera"));
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = MathF.Tan(fieldOfView / Quaternion.Degrees / 2);
			Vector3 d = new Vector3((2 * position.x / pixelWidth - 1) * tan * pixelWidth / pixelHeight, (2 * position.y / pixelHeight - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Collider : Behaviour { }

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 force;
		/// <summary>
		/// Forces only add up in this field and nothing moves the body, unlike Unity's physics.
		/// </summary>
		public void AddForce(Vector3 force) => this.force += force;
	}

	public class Material : Object
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetTextureOffset(string name, Vector2 value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;
		public Vector3[] positions = new Vector3[2];
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class Light : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
		public bool isPlaying;
		public AudioClip lastOneShot;
		/// <summary>
		/// isPlaying stays true until Stop, since no clip ever ends in this stub.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public Dictionary<string, bool> parameters;
		public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, bool>())[name] = value;
		public bool GetBool(string name) => parameters != null && parameters.TryGetValue(name, out bool value) && value;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color;
	}
}
