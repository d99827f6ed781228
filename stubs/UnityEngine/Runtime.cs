// Stand-in for the Unity 3 engine (not the engine itself): the small runtime a host drives.
// It keeps the scene, runs frames (Start, FixedUpdate with the physics step, Update, coroutines,
// LateUpdate, OnGUI), loads scenes registered by name and sends messages; input is set by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		static float fixedTime;

		/// The scene last loaded, the lines printed (Debug.Log, OpenURL) and the script errors caught.
		public static string loadedLevel;
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToList(); } }

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
				sceneNames.Add(name);
			scenes[name] = build;
		}

		/// Forgets the scene, time, input and physics settings, as at a fresh start.
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			log.Clear();
			errors.Clear();
			GUI.drawn.Clear();
			pendingLevel = loadedLevel = null;
			fixedTime = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Input.Reset();
		}

		/// Takes an object and its subtree out of the scene: it is kept only to be instantiated.
		public static void MakePrefab(GameObject prefab)
		{
			foreach (GameObject part in prefab.Subtree())
				objects.Remove(part);
		}

		internal static void Add(GameObject root)
		{
			List<GameObject> parts = root.Subtree().ToList();
			objects.AddRange(parts);
			AwakeAll(parts);
		}

		internal static void AwakeAll(IEnumerable<GameObject> parts)
		{
			if (building)
				return;
			foreach (GameObject o in parts.ToList())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
					if (o.active && !o.destroyed && !b.awoken)
					{
						b.awoken = true;
						Call(b, "Awake");
					}
		}

		/// Destroys every object not kept by DontDestroyOnLoad, builds the scene registered under
		/// that name, wakes it, and tells the survivors.
		public static void LoadLevel(string name)
		{
			List<GameObject> survivors = objects.Where(o => o.keepOnLoad).ToList();
			foreach (GameObject o in objects.Where(o => !o.keepOnLoad))
				o.destroyed = true;
			objects.RemoveAll(o => o.destroyed);
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			loadedLevel = name;
			AwakeAll(objects.Except(survivors));
			foreach (GameObject o in survivors)
				SendMessage(o, "OnLevelWasLoaded", sceneNames.IndexOf(name));
		}

		/// Calls the named method, public or not, on every script of the object that has it.
		public static void SendMessage(GameObject target, string method, object value)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				Call(b, method, value);
		}

		/// Sends OnApplicationQuit to every active object.
		public static void Quit()
		{
			foreach (GameObject o in objects.Where(o => o.active).ToList())
				SendMessage(o, "OnApplicationQuit", null);
		}

		internal static object Call(MonoBehaviour b, string method, params object[] args)
		{
			Type type = b.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				// As the engine does, a script's exception is reported and the frame goes on.
				string error = type.Name + "." + method + ": " + e.InnerException;
				errors.Add(error);
				Console.Error.WriteLine(error);
				return null;
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject o in objects.ToList())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
					if (o.active && !o.destroyed && b.enabled && b.awoken)
						yield return b;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started)
					Call(b, method);
		}

		/// Runs one frame of the given real seconds, scaled by Time.timeScale.
		public static void Frame(float seconds)
		{
			Input.BeginFrame();
			float scaled = seconds * Time.timeScale;
			Time.time += scaled;
			foreach (MonoBehaviour b in Live())
				if (!b.started)
				{
					b.started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null)
						Resume(new Coroutine { owner = b, routine = routine });
				}
			fixedTime += scaled;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				foreach (GameObject o in objects.Where(o => o.active && o.rigidbody != null).ToList())
					o.rigidbody.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = scaled;
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				coroutines.Remove(c);
				if (!c.owner || !c.owner.gameObject.active)
					continue;
				if ((c.wait -= scaled) > 0)
					coroutines.Add(c);
				else
					Resume(c);
			}
			Each("LateUpdate");
			GUI.drawn.Clear();
			Each("OnGUI");
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		/// Runs the routine to its next yield and keeps it, with the time it waits, until it ends.
		static void Resume(Coroutine c)
		{
			if (!c.routine.MoveNext())
				return;
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.wait = w == null ? 0 : w.seconds;
			coroutines.Add(c);
		}

		class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float wait;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow, Mouse0, JoystickButton0 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public bool enabled;
	}

	/// Input that the host sets; a key pressed or released between two frames counts in the next.
	public static class Input
	{
		public static Touch[] touches;
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static Gyroscope gyro;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		static Input() { Reset(); }

		internal static void Reset()
		{
			touches = new Touch[0];
			acceleration = mousePosition = Vector3.zero;
			gyro = new Gyroscope();
			axes.Clear();
			held.Clear();
			pressed.Clear();
			released.Clear();
			down.Clear();
			up.Clear();
		}

		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown ? held.Add(key) : held.Remove(key))
				(isDown ? pressed : released).Add(key);
		}

		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(pressed);
			up = new HashSet<KeyCode>(released);
			pressed.Clear();
			released.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
		public static int sleepTimeout;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
	}

	public static class Application
	{
		public static void LoadLevelAsync(string levelName) { Engine.pendingLevel = levelName; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log.Add(message.ToString());
			Console.WriteLine(message);
		}
	}
}
