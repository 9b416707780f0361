// Stand-in for the Unity engine (UnityEngine): not the engine, only the members that Style Girl calls, and in Engine
// the part of Unity's player loop that a host needs to run it. There is no renderer: the screen is printed as text,
// a line when a panel is shown or hidden, a renderer's texture changes (a texture is named by its resource path) or a
// URL is opened. Debug.Log writes to standard error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute
	{
	}

	public struct Vector3
	{
		public static Vector3 zero = new Vector3();
	}

	public struct Quaternion
	{
		public static Quaternion identity = new Quaternion();
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return original.Copy(new Dictionary<Object, Object>());
		}

		// A copy of this GameObject or Component with all that it references: a prefab references nothing outside itself.
		private Object Copy(Dictionary<Object, Object> copies)
		{
			Object copy;
			if (copies.TryGetValue(this, out copy))
			{
				return copy;
			}
			copy = (Object)MemberwiseClone();
			copies[this] = copy;
			for (Type type = GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Object value = field.GetValue(this) as Object;
					if (value is GameObject || value is Component)
					{
						field.SetValue(copy, value.Copy(copies));
					}
				}
			}
			GameObject gameObject = copy as GameObject;
			if (gameObject != null)
			{
				gameObject.components = new List<Component>();
				foreach (Component component in ((GameObject)this).components)
				{
					gameObject.Add((Component)component.Copy(copies));
				}
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			Add(component);
			return component;
		}

		internal void Add(Component component)
		{
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.Add((MonoBehaviour)component);
			}
		}

		public void SetActive(bool value)
		{
			Console.WriteLine(name + (value ? " shown" : " hidden"));
		}

		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				Engine.Send(component, methodName);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Renderer : Component
	{
		internal Texture2D texture;

		public Material material
		{
			get { return new Material(this); }
		}
	}

	// The texture of a renderer.
	public class Material
	{
		private Renderer renderer;

		internal Material(Renderer renderer)
		{
			this.renderer = renderer;
		}

		public Texture2D mainTexture
		{
			get { return renderer.texture; }
			set
			{
				if (renderer.texture != value)
				{
					renderer.texture = value;
					Console.WriteLine(renderer.gameObject.name + " shows " + (value == null ? "nothing" : value.name));
				}
			}
		}
	}

	public class Texture2D : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutine(this, methodName);
		}
	}

	// What Unity's player loop does for the MonoBehaviours; a host calls it.
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float wakeTime;
		}

		private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static List<Routine> routines = new List<Routine>();
		private static int started = 0;

		// A new run of the player: no objects, no coroutines, game time 0, empty PlayerPrefs.
		public static void Reset()
		{
			behaviours.Clear();
			routines.Clear();
			started = 0;
			Time.time = 0;
			PlayerPrefs.values.Clear();
			Application.quitting = false;
		}

		// Whether a coroutine is still running.
		public static bool Busy
		{
			get { return routines.Count > 0; }
		}

		// One frame of deltaTime seconds: Start for the new MonoBehaviours, Update, then the coroutines that are due, in
		// the order they were started. After Application.Quit every MonoBehaviour gets OnDisable and it returns false.
		public static bool Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<Routine> due = new List<Routine>(routines);
			for (; started < behaviours.Count; started++)
			{
				Send(behaviours[started], "Start");
			}
			Broadcast("Update");
			Input.keyDown = KeyCode.None;
			foreach (Routine routine in due)
			{
				if (routines.Contains(routine) && routine.wakeTime <= Time.time)
				{
					Step(routine);
				}
			}
			if (!Application.quitting)
			{
				return true;
			}
			Broadcast("OnDisable");
			return false;
		}

		// Calls the method of that name, where it has one, on every MonoBehaviour (OnApplicationPause, for one).
		public static void Broadcast(string methodName, params object[] args)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				Send(behaviour, methodName, args);
			}
		}

		internal static void Send(Component target, string methodName, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(target, args);
			}
		}

		internal static void Add(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine routine = new Routine { owner = owner, name = name, body = body };
			routines.Add(routine);
			Step(routine);
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			routines.RemoveAll(routine => routine.owner == owner && routine.name == name);
		}

		private static void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wakeTime = wait == null ? 0 : Time.time + wait.seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "StyleGirl");
		internal static bool quitting = false;

		public static void OpenURL(string url)
		{
			Console.WriteLine("opens " + url);
		}

		public static void Quit()
		{
			quitting = true;
		}
	}

	public static class Input
	{
		// The key pressed in this frame; the host sets it.
		public static KeyCode keyDown = KeyCode.None;

		public static bool GetKeyDown(KeyCode key)
		{
			return keyDown == key;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Resources
	{
		// The asset at that path under the Resources/ folder: a .txt file is a TextAsset, a .png file a Texture2D.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt"))
			{
				return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
			}
			if (File.Exists(file + ".png"))
			{
				return new Texture2D { name = path };
			}
			return null;
		}

		// Nothing is kept in memory here, so nothing is unloaded.
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}
}
