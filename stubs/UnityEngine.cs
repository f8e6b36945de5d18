// Stand-in for the Unity engine, which can't run here: only what the game's scripts call, doing what
// the engine does for them. Engine (not Unity's) is the frame loop that the host in example/ and the
// tests drive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		// Builds the scene of a level that Application.LoadLevel names.
		public static Action<string> onLoad;
		internal static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static float clock;
		internal static KeyCode? keyDown;

		// One frame: Start, Update and LateUpdate on enabled behaviours of active objects, then the
		// Invokes whose scaled time has come.
		public static void Step(float seconds, KeyCode? key = null)
		{
			keyDown = key;
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (var b in Behaviours())
				b.Call("Update");
			foreach (var b in Behaviours())
				b.Call("LateUpdate");
			foreach (var i in invokes.Where(i => i.at <= clock).ToList())
			{
				invokes.Remove(i);
				i.target.Call(i.method);
			}
			keyDown = null;
		}

		static List<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Here only null gives false. In Unity, a destroyed object also compares false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, no Awake or OnEnable runs when a component is added. Start is left for
			// the next Step.
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// This searches inactive children too. Unity's GetComponentInChildren() skips inactive
		/// ones by default.
		/// </summary>
		public T GetComponentInChildren<T>() =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		// Calls the method of that name on each enabled behaviour of an active object.
		public void SendMessage(string methodName, object value = null)
		{
			if (activeInHierarchy)
				foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
					b.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.clock + time, this, methodName));

		public static void print(object message) => Debug.Log(message);

		internal void Call(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			// Unlike Unity, the child is not removed from its old parent's children, and null
			// throws instead of unparenting.
			set
			{
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public Vector3 forward => Vector3.Transform(Vector3.UnitZ, rotation.value);

		public Transform GetChild(int index) => children[index];

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public struct Quaternion
	{
		public System.Numerics.Quaternion value;

		Quaternion(System.Numerics.Quaternion value) => this.value = value;

		public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);

		// Z, then X, then Y, in degrees.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

		// Turns +Z to forward, keeping +Y up.
		public static Quaternion LookRotation(Vector3 forward) =>
			new Quaternion(System.Numerics.Quaternion.CreateFromRotationMatrix(Matrix4x4.CreateWorld(Vector3.Zero, -forward, Vector3.UnitY)));

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
			new Quaternion(System.Numerics.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0, 1)));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public bool freezeRotation;
		public bool isKinematic;
	}

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject other) => gameObject = other;
	}

	public class AudioSource : Behaviour
	{
		public void Play() => Debug.Log(name + " plays its sound");
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keyDown == key;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in a file in the working directory, so that launches share them.
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		/// <summary>
		/// Unlike Unity, which writes prefs to disk only on Save or quit, every SetInt and
		/// DeleteAll rewrites the file at once.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
	}

	public static class Application
	{
		// The build list, set by the host.
		public static string[] levels = { };
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int index) => LoadLevel(levels[index]);

		// Ends the current scene and has the host build the new one.
		public static void LoadLevel(string name)
		{
			Engine.objects.Clear();
			Engine.invokes.Clear();
			loadedLevel = Array.IndexOf(levels, name);
			Debug.Log("Level loaded: " + name);
			Engine.onLoad?.Invoke(name);
		}

		public static void OpenURL(string url) => Debug.Log("Opening " + url);

		public static void Quit() => Debug.Log("Application quits");
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
