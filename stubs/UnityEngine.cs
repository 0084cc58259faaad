// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, behaving
// as Unity does in the plainest form. The frame loop that calls them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>Removed at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj) { Host.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		// A destroyed object compares equal to null, as Unity's objects do.
		static Object Alive(Object o) { return o is null || o.destroyed ? null : o; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			Host.Objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		/// <summary>
		/// A tag that is not defined gives false in this stub, unlike Unity, which throws for it.
		/// </summary>
		public bool CompareTag(string value) { return tag == value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the host's next wake pass here, whereas Unity calls it inside
			// AddComponent on an active object.
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls the named method, private too, after the given seconds of game time.</summary>
		public void Invoke(string methodName, float time) { Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time }); }

		/// <summary>Runs the first step now and one step a frame after, waiting on a yielded AsyncOperation.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Host.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}

		public void BroadcastMessage(string methodName)
		{
			if (!Host.Broadcast(gameObject, methodName))
				Console.WriteLine("Error: BroadcastMessage " + methodName + " has no receiver!");
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			// Angles are added and never wrapped, so a y of 350 turned by 20 reads 370, where
			// Unity composes the rotation and reports 10.
			eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		/// <summary>Game time since the launch, scaled by timeScale.</summary>
		public static float time { get; internal set; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>Set by the host: the platform the game runs on.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string persistentDataPath = ".";
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor; } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// This only prints, and the program keeps running, whereas a Unity player exits.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}

	/// <summary>Int and string keys kept in a file under persistentDataPath, so they last between runs.</summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), JsonUtility.options) : new Store();
		}

		static void Write(Action<Store> change)
		{
			Store store = Read();
			change(store);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store, JsonUtility.options));
		}

		public static int GetInt(string key) { int value; return Read().ints.TryGetValue(key, out value) ? value : 0; }
		public static void SetInt(string key, int value) { Write(s => s.ints[key] = value); }
		public static string GetString(string key) { string value; return Read().strings.TryGetValue(key, out value) ? value : ""; }
		public static void SetString(string key, string value) { Write(s => s.strings[key] = value); }
		public static bool HasKey(string key) { Store s = Read(); return s.ints.ContainsKey(key) || s.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Write(s => { s.ints.Remove(key); s.strings.Remove(key); }); }
	}

	/// <summary>Serializes public fields, as Unity's JsonUtility does.</summary>
	public static class JsonUtility
	{
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// Public properties are written too in this stub, which Unity's JsonUtility leaves out.
		/// </summary>
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Gives the machine name in this stub, not Unity's per-device identifier.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Debug.Log("Sound: " + name); }
	}

	public class AudioClip : Object { }

	public class Collider : Component { }

	public class AsyncOperation
	{
		public float progress;
		internal bool isDone;
		internal string sceneName;
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class SerializeField : Attribute { }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class MultilineAttribute : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame the scene's objects go and the host builds the named scene.</summary>
		public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

		/// <summary>Loads entry sceneBuildIndex of the host's build list over a few frames.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			Host.loading = new AsyncOperation { sceneName = Host.BuildList[sceneBuildIndex] };
			return Host.loading;
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour { public float value; }

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public bool raycastTarget = true;
	}

	public class Text : Behaviour { public string text = ""; }

	public class Button : Behaviour { public bool interactable = true; }
}
