// Stand-in for the Unity engine, which no registry serves: the members that src/ and its host call.
// No rendering, gravity or collision response: the host sends the messages and moves the bodies.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>
		/// Destruction happens at once here, while Unity waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject gameObject) {
				GameObject.all.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			} else {
				Component component = (Component)obj;
				component.gameObject.components.Remove(component);
			}
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		/// <summary>
		/// Copies get no Awake here, unlike Unity, which sends Awake to the scripts of a new active
		/// copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			foreach (Component component in original.components) {
				if (!(component is Transform)) {
					copy.Add((Component)component.MemberwiseClone());
				}
			}
			copy.transform.position = position;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = Add(new Transform());
			all.Add(this);
		}

		public static GameObject Find(string name) => all.Find(g => g.name == name);

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		internal T Add<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		public bool CompareTag(string tag) => this.tag == tag;

		// Calls the named method, private too, on each script of the object.
		public void SendMessage(string methodName, object value = null) {
			// A method that no script has is skipped silently here, while Unity logs an error by
			// default.
			foreach (Component component in components.ToArray()) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null && !component.destroyed) {
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
	}

	public class MonoBehaviour : Component {}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 up => new Vector2(0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y);

		public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator /(Vector2 v, float d) => new Vector2(v.x / d, v.y / d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public static class Time {
		public static float deltaTime, fixedDeltaTime, maximumDeltaTime;
	}

	public static class Application {
		public static int targetFrameRate;
	}

	public static class Input {
		// Set by the host for the frame in which the left button went down.
		public static bool mouseButtonDown;

		public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values are held in memory only, so nothing outlasts the process, unlike Unity, which
		/// stores them between runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public enum RigidbodyType2D { Dynamic, Static }

	public enum ForceMode2D { Impulse }

	public class Rigidbody2D : Component {
		private Vector2 currentVelocity;
		private RigidbodyType2D type;

		// A static body has no velocity and takes none.
		public Vector2 velocity {
			get => currentVelocity;
			set { if (type != RigidbodyType2D.Static) currentVelocity = value; }
		}

		public RigidbodyType2D bodyType {
			get => type;
			set {
				type = value;
				if (value == RigidbodyType2D.Static) currentVelocity = new Vector2(0, 0);
			}
		}

		/// <summary>
		/// The force is added as it is; Unity divides an impulse by the body's mass.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode) {
			if (type == RigidbodyType2D.Dynamic) velocity += force;
		}
	}

	public class PhysicsMaterial2D : Object {
		public float bounciness;
	}

	public class Collider2D : Component {
		public bool enabled = true;
		public PhysicsMaterial2D sharedMaterial;
	}

	// Centred on its object's position.
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// The nearest enabled box that the ray crosses within distance; a box holding the origin is left out.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
			RaycastHit2D hit = new RaycastHit2D();
			Vector2 unit = direction / direction.magnitude;
			foreach (GameObject gameObject in GameObject.all) {
				Vector2 centre = gameObject.transform.position;
				foreach (Component component in gameObject.components) {
					if (!(component is BoxCollider2D box) || !box.enabled) continue;
					float near = 0, far = distance;
					// By default Unity also hits a collider that holds the ray's origin, at
					// distance 0; this stub leaves it out.
					bool inside = Math.Abs(origin.x - centre.x) < box.size.x / 2 && Math.Abs(origin.y - centre.y) < box.size.y / 2;
					if (!inside && Slab(origin.x - centre.x, unit.x, box.size.x / 2, ref near, ref far)
							&& Slab(origin.y - centre.y, unit.y, box.size.y / 2, ref near, ref far)) {
						distance = near;
						hit.collider = box;
					}
				}
			}
			return hit;
		}

		// Narrows near..far to where the ray lies within one axis of the box.
		static bool Slab(float offset, float direction, float half, ref float near, ref float far) {
			if (direction == 0) return Math.Abs(offset) <= half;
			float t1 = (-half - offset) / direction, t2 = (half - offset) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Here a source stays playing until Stop; in Unity it stops when a clip that does not loop
		/// ends.
		/// </summary>
		public void Play() => isPlaying = clip != null;

		public void Stop() => isPlaying = false;
	}

	public class TrailRenderer : Component {
		public int positionCount;

		public void Clear() => positionCount = 0;
	}

	public class SerializeField : Attribute {}

	public class HideInInspector : Attribute {}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) {}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Destroys every object that DontDestroyOnLoad did not keep; the host builds the new scene's objects.
		public static void LoadScene(string sceneName) {
			// Here the load happens at once and builds nothing; Unity finishes it in the next
			// frame and creates the scene's own objects.
			GameObject.all.FindAll(g => !g.kept).ForEach(Object.Destroy);
		}
	}
}
