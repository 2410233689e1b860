// Stand-in for the Unity engine's core types, written from what src/ calls: the engine cannot run
// here, so a host program builds the objects and sends the engine's messages itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	public class Transform {
		public Vector3 position;
	}

	public class GameObject {
		// The objects of the loaded scene, as GameObject.Find sees them.
		private static readonly List<GameObject> scene = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();

		public string name;
		public string tag = "Untagged";
		public Transform transform = new Transform();

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
		}

		public static GameObject Find(string name) {
			return scene.Find(g => g.name == name);
		}

		internal static void UnloadScene() {
			scene.Clear();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : class {
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Calls the named method, private ones too, on every behaviour of this object, as the engine
		/// sends Start, Update and the collision messages.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
					method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
				}
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the coroutine through at once; waits are not timed.</summary>
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class CharacterController : Component {
		// Set by the host: the stand-in has no physics to find the ground.
		public bool isGrounded;

		public void Move(Vector3 motion) {
			transform.position = transform.position + motion;
		}
	}

	public class Animator : Component {
		public float speed = 1f;
		// The state last played, for the host to read.
		public string state;

		public void Play(string stateName) {
			state = stateName;
		}
	}

	public class AudioSource : Component {
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds(float seconds) {
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>Changes scene: keeps the name and drops the current objects from GameObject.Find.</summary>
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			GameObject.UnloadScene();
		}
	}
}
