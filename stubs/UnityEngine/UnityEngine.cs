// A plain stand-in for the Unity engine, which can't run here: what the game's scripts call, plus
// PlayerLoop and Application.levels for the host. Colliders are spheres, the floor is the plane y = 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Turns about the vertical axis only, as every script turns things: yaw 0 faces +z, 90 faces +x.
	public struct Quaternion
	{
		public float yaw;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion LookRotation (Vector3 forward)
		{
			return new Quaternion { yaw = (float)(Math.Atan2 (forward.x, forward.z) * 180 / Math.PI) };
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			float turn = ((b.yaw - a.yaw) % 360 + 540) % 360 - 180;
			return new Quaternion { yaw = a.yaw + turn * Math.Max (0, Math.Min (1, t)) };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			double r = rotation.yaw * Math.PI / 180;
			return new Vector3 ((float)(point.x * Math.Cos (r) + point.z * Math.Sin (r)), point.y, (float)(point.z * Math.Cos (r) - point.x * Math.Sin (r)));
		}
	}

	public struct Matrix4x4
	{
		public Quaternion rotation;
		public Vector3 position;

		public Vector3 MultiplyPoint (Vector3 point) { return position + rotation * point; }
	}

	public enum Space { World, Self }

	[Flags]
	public enum CollisionFlags { None = 0, CollidedSides = 1, CollidedBelow = 4 }

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent) { }
	}

	public class Object
	{
		public string name;

		// Copies the object with its components, their field values and its children, active and in the scene.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Copy (original.name + "(Clone)");
			// The copy is always active here, unlike Unity, where a clone of an inactive object
			// stays inactive.
			copy.active = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Removes the object and its children at the end of the frame.
		public static void Destroy (GameObject obj) { PlayerLoop.destroyed.Add (obj); }

		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return PlayerLoop.scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	// An object kept inactive serves as a prefab.
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.scene.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		// The object's own first, then its children's, depth first.
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public static GameObject Find (string name)
		{
			// The name is matched whole here, unlike Unity, which reads slashes in it as a path
			// through the hierarchy.
			return PlayerLoop.scene.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		// Calls the method, private ones too, on the object's scripts, as a UI button does; false when none has it.
		public bool SendMessage (string methodName) { return PlayerLoop.Send (this, methodName, null); }

		internal GameObject Copy (string copyName)
		{
			GameObject copy = new GameObject (copyName) { tag = tag, active = active };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components.Skip (1))
				copy.components.Add (component.CopyTo (copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy (child.gameObject.name).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T> (); }

		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		// Calls the method after that many seconds of game time.
		public void Invoke (string methodName, float time) { PlayerLoop.invokes.Add (Tuple.Create (this, methodName, Time.time + time)); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		// Setting the parent keeps the local position and rotation.
		public Transform parent {
			get { return parentTransform; }
			// Unity's parent setter keeps the world position instead.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint (localPosition); }
			set { localPosition = parent == null ? value : new Quaternion { yaw = -parent.rotation.yaw } * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : new Quaternion { yaw = parent.rotation.yaw + localRotation.yaw }; }
			set { localRotation.yaw = value.yaw - (parent == null ? 0 : parent.rotation.yaw); }
		}

		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { rotation = rotation, position = position }; } }
		/// <summary>
		/// The x and z angles are ignored here and in the overload below, while Unity turns about
		/// all three axes.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation.yaw += yAngle; }
		public void Rotate (Vector3 eulerAngles, Space relativeTo) { localRotation.yaw += eulerAngles.y; }
		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
	}

	public class Collider : Component
	{
		public float radius = 1;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody> (); } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Collider collider;
		public Vector3 moveDirection;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded, detectCollisions = true;
		public CollisionFlags collisionFlags;

		public void Move (Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			collisionFlags = isGrounded ? CollisionFlags.CollidedBelow : CollisionFlags.None;
			p.y = Math.Max (p.y, 0);
			// The move is never blocked: solid colliders it overlaps are only reported to
			// OnControllerColliderHit, unlike Unity, where the controller stops at them or slides
			// along them.
			transform.position = p;
			List<Collider> hits = new List<Collider> ();
			foreach (Collider other in Object.FindObjectsOfType<Collider> ()) {
				bool touching = other.gameObject != gameObject && (other.transform.position - p).magnitude < radius + other.radius;
				if (!other.isTrigger) {
					if (touching)
						hits.Add (other);
				} else if (!touching) {
					PlayerLoop.touching.Remove ((this, other));
				} else if (PlayerLoop.touching.Add ((this, other))) {
					PlayerLoop.Send (gameObject, "OnTriggerEnter", other);
					PlayerLoop.Send (other.gameObject, "OnTriggerEnter", this);
				}
			}
			if (hits.Count > 0)
				collisionFlags |= CollisionFlags.CollidedSides;
			foreach (Collider other in hits)
				PlayerLoop.Send (gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = other.gameObject, collider = other, moveDirection = motion.normalized });
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		public void CombineMeshes (CombineInstance[] combine)
		{
			vertices = combine.Where (c => c.mesh != null).SelectMany (c => c.mesh.vertices.Select (v => c.transform.MultiplyPoint (v))).ToArray ();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }
	public class Material : Object { }
	public class Camera : Component { }
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		/// <summary>
		/// Prints the clip's name to standard output instead of playing it, and ignores
		/// volumeScale.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale) { Console.WriteLine (clip.name); }
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int width, height;
		public static bool fullScreen, showCursor = true;

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string axisName)
		{
			float value;
			// An axis that was never set gives 0 here, while Unity throws for an axis that isn't
			// set up.
			axes.TryGetValue (axisName, out value);
			return value;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		// The maximum is excluded.
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	// The player's log is standard error.
	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	public static class Application
	{
		public static bool quitting;
		// The levels the host builds, by name.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();

		public static void Quit () { quitting = true; }

		public static void LoadLevel (string name)
		{
			if (!levels.ContainsKey (name)) {
				Debug.Log ("Level '" + name + "' couldn't be loaded");
				return;
			}
			PlayerLoop.scene.Clear ();
			PlayerLoop.started.Clear ();
			PlayerLoop.invokes.Clear ();
			PlayerLoop.destroyed.Clear ();
			PlayerLoop.touching.Clear ();
			levels[name] ();
		}
	}

	// The host calls Frame once a frame: Start once for each new script of an active object, then Update,
	// then the due Invoke calls, then the removal of destroyed objects.
	public static class PlayerLoop
	{
		public static List<GameObject> scene = new List<GameObject> ();
		internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject> ();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (MonoBehaviour script in scripts)
				if (script.gameObject.activeInHierarchy && started.Add (script))
					Call (script, "Start", null);
			foreach (MonoBehaviour script in scripts)
				if (script.gameObject.activeInHierarchy && started.Contains (script))
					Call (script, "Update", null);
			foreach (var due in invokes.Where (i => i.Item3 <= Time.time).ToArray ()) {
				invokes.Remove (due);
				if (scene.Contains (due.Item1.gameObject))
					Call (due.Item1, due.Item2, null);
			}
			foreach (GameObject obj in destroyed)
				Remove (obj);
			destroyed.Clear ();
		}

		static void Remove (GameObject obj)
		{
			foreach (Transform child in obj.transform.children.ToArray ())
				Remove (child.gameObject);
			obj.transform.parent = null;
			scene.Remove (obj);
		}

		internal static bool Send (GameObject obj, string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour> ().ToArray ())
				received |= Call (script, methodName, value);
			return received;
		}

		static bool Call (MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : new[] { value });
			return method != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
