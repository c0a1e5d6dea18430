// Stand-in for the Unity engine (UnityEngine), which can't run here: a scene of objects, a frame loop
// that sends the scripts' messages, the maths they use and PlayerPrefs kept in memory. It is not the
// engine: no renderer, no physics engine (Physics.Raycast meets sphere colliders only), no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject (original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Deferred, as in Unity: at the end of the frame, or once t seconds of game time have passed.
		public static void Destroy (Object obj, float t = 0)
		{
			Engine.destroys.Add ((obj as GameObject, Time.time + t));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public void SetActive (bool value) => activeSelf = value;
		public static GameObject Find (string name) => scene.FirstOrDefault (o => o.activeSelf && o.name == name);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
		public Vector3 InverseTransformDirection (Vector3 direction) => Quaternion.Inverse (rotation) * direction;
		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position);
		public void Rotate (Vector3 eulerAngles) => rotation = rotation * Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public float magnitude => MathF.Sqrt (Dot (this, this));
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		static Quaternion AngleAxis (float degrees, Vector3 axis)
		{
			float half = degrees * MathF.PI / 360;
			axis = axis * MathF.Sin (half);
			return new Quaternion (axis.x, axis.y, axis.z, MathF.Cos (half));
		}

		// Unity's order: about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) =>
			AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);

		// With the world's up kept up: a turn about y, then a tilt about x.
		public static Quaternion LookRotation (Vector3 forward) =>
			Euler (-MathF.Atan2 (forward.y, MathF.Sqrt (forward.x * forward.x + forward.z * forward.z)) * 180 / MathF.PI,
				MathF.Atan2 (forward.x, forward.z) * 180 / MathF.PI, 0);

		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		// The nearest active sphere collider that the ray enters within maxDistance.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			direction = direction.normalized;
			foreach (var o in GameObject.scene.Where (o => o.activeSelf))
			{
				var sphere = o.GetComponent<SphereCollider> ();
				if (sphere == null)
					continue;
				Vector3 toCentre = o.transform.position - origin;
				float along = Vector3.Dot (toCentre, direction);
				float inside = sphere.radius * sphere.radius - Vector3.Dot (toCentre, toCentre) + along * along;
				if (inside < 0)
					continue;
				float enter = along - MathF.Sqrt (inside);
				if (enter >= 0 && enter <= maxDistance)
				{
					maxDistance = enter;
					hitInfo.collider = sphere;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do
					v = new Vector3 (random.NextSingle (), random.NextSingle (), random.NextSingle ()) * 2 - new Vector3 (1, 1, 1);
				while (v.magnitude > 1);
				return v;
			}
		}
	}

	public struct Color
	{
		public float r, a;
		public static Color red => new Color { r = 1, a = 1 };
	}

	public static class Debug
	{
		// There is no scene view, so nothing is drawn.
		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip> ();
		string playing;

		public void AddClip (AnimationClip clip, string newName) => clips[newName] = clip;

		public bool Play (string animation)
		{
			if (!clips.ContainsKey (animation))
				return false;
			playing = animation;
			return true;
		}

		public bool IsPlaying (string name) => playing == name;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// The stand-in's own: there is no sound, so it counts the one-shots played.
		public int oneShotsPlayed;

		public void PlayOneShot (AudioClip clip) => oneShotsPlayed++;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> saved = new Dictionary<string, int> ();

		public static bool HasKey (string key) => saved.ContainsKey (key);
		public static int GetInt (string key) => saved.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => saved[key] = value;
		public static void DeleteAll () => saved.Clear ();
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) => Engine.levelToLoad = index;

		public static void OpenURL (string url) => Console.WriteLine ("Application.OpenURL " + url);
	}

	/// <summary>
	/// The stand-in's own: what the engine does by itself, the frame loop and the loading of a scene.
	/// </summary>
	public static class Engine
	{
		const float Step = 1 / 60f;
		internal static List<(GameObject obj, float at)> destroys = new List<(GameObject, float)> ();
		internal static int levelToLoad = -1;

		/// <summary>
		/// Empties the scene and makes index the loaded level; the caller then builds the scene's objects,
		/// as the scene file would.
		/// </summary>
		public static void Load (int index)
		{
			GameObject.scene.Clear ();
			destroys.Clear ();
			levelToLoad = -1;
			Application.loadedLevel = index;
		}

		/// <summary>
		/// One frame: Awake, then Start, of each behaviour new to the scene, Update of each enabled one,
		/// then the deferred Destroys and level load.
		/// </summary>
		public static void Frame ()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			var fresh = Behaviours ().Where (b => !b.started).ToList ();
			foreach (var b in fresh)
			{
				b.started = true;
				Send (b, "Awake");
			}
			foreach (var b in fresh)
				Send (b, "Start");
			foreach (var b in Behaviours ().Where (b => b.enabled))
				Send (b, "Update");
			foreach (var d in destroys.Where (d => d.at <= Time.time).ToList ())
			{
				destroys.Remove (d);
				GameObject.scene.Remove (d.obj);
			}
			if (levelToLoad >= 0)
				Load (levelToLoad);
		}

		public static void Frames (int count)
		{
			for (int k = 0; k < count; k++)
				Frame ();
		}

		static List<MonoBehaviour> Behaviours () =>
			GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		// The messages are private in the scripts, so they are found by name.
		static void Send (MonoBehaviour b, string message) =>
			b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (b, null);
	}
}
