// Stand-in for the Unity engine, not Unity: the host's frame loop and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<string> log = new List<string>();
		public static List<(Rect rect, string what)> screen = new List<(Rect, string)>();
		public static string[] scenes = new string[0];
		public static Action<string> loadScene;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float due, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		internal static int frame;
		internal static int? levelToLoad;
		internal static bool quit;

		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			log.Clear();
			screen.Clear();
			PlayerPrefs.prefs.Clear();
			Input.Clear();
			scenes = new string[0];
			loadScene = null;
			levelToLoad = null;
			quit = false;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
			Time.timeScale = 1;
			Time.time = 0;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds * 30); n > 0 && !quit; n--)
				Step();
		}

		public static void Step(float seconds = 1f / 30)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (var s in Scripts())
				if (!s.started)
				{
					s.started = true;
					s.Call("Start");
				}
			foreach (var s in Scripts())
				if (s.started)
					s.Call("Update");
			foreach (var o in objects.ToArray())
				foreach (var agent in o.components.OfType<NavMeshAgent>())
					if (agent.enabled && o.activeInHierarchy)
						agent.Move();
			foreach (var i in invokes.ToArray())
				if (Time.time >= i.due)
				{
					invokes.Remove(i);
					if (i.owner)
						i.owner.Call(i.method);
				}
			foreach (var c in coroutines.ToArray())
				if (frame > c.frame && Time.time >= c.due)
				{
					coroutines.Remove(c);
					if (c.owner)
						Resume(c.owner, c.routine);
				}
			screen.Clear();
			foreach (var s in Scripts())
				if (s.started)
					s.Call("OnGUI");
			if (levelToLoad is int level)
			{
				levelToLoad = null;
				foreach (var o in objects.ToArray())
					Object.Destroy(o);
				Application.loadedLevel = level;
				Application.loadedLevelName = scenes[level];
				log.Add("load " + scenes[level]);
				loadScene?.Invoke(scenes[level]);
			}
		}

		// Each script is checked just before its call, since the ones before it may change the scene.
		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (var o in objects.ToArray())
				foreach (var c in o.components.ToArray())
					if (c is MonoBehaviour m && m.Exists && m.enabled && o.activeInHierarchy)
						yield return m;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static (float x, float y)? click;

		public static void Press(KeyCode key) => pressed.Add(key);
		public static void Click(float x, float y) => click = (x, y);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// This reads the key-down set, so it is true only on the press frame; Unity's GetKey stays
		/// true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool anyKeyDown => down.Count > 0;

		internal static void NextFrame()
		{
			up = down;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			GUI.click = click;
			click = null;
		}

		internal static void Clear()
		{
			pressed.Clear();
			down.Clear();
			up.Clear();
			click = null;
		}
	}

	public enum KeyCode { Escape, Space }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(int index) => Engine.levelToLoad = index;
		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.scenes, name));
		/// <summary>
		/// This logs the address and opens nothing, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) => Engine.log.Add("url " + url);

		public static void Quit()
		{
			// This stops Engine.Run's loop and logs "quit", instead of closing the player as Unity
			// does.
			Engine.quit = true;
			Engine.log.Add("quit");
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => prefs[key] = value;
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? (int)v : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? (string)v : "";

		// The prefs live in memory only, so they are kept as they are.
		public static void Save()
		{
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Handheld.style = style;
		public static void StartActivityIndicator() => Engine.log.Add("activity indicator " + style);
	}

	public static class Resources
	{
		/// <summary>
		/// This looks for a png beside the binaries and returns a Texture2D whatever type is asked
		/// for; Unity loads from the built Resources folders.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
	}

	public static class Physics
	{
		// The nearest sphere collider that the ray meets; one that holds the origin is skipped.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			float nearest = float.MaxValue;
			var dir = Vector3.Times(direction, 1 / Vector3.Distance(direction, new Vector3()));
			foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
				foreach (var c in o.components.OfType<Collider>())
				{
					var to = c.transform.position - origin;
					float along = Vector3.Dot(to, dir), miss = Vector3.Dot(to, to) - along * along, r2 = c.radius * c.radius;
					if (Vector3.Dot(to, to) <= r2 || along <= 0 || miss > r2)
						continue;
					float t = along - MathF.Sqrt(r2 - miss);
					if (t >= nearest)
						continue;
					nearest = t;
					var point = origin + Vector3.Times(dir, t);
					hitInfo = new RaycastHit { point = point, normal = Vector3.Times(point - c.transform.position, 1 / c.radius), collider = c };
				}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public static class Debug
	{
		// Editor lines: nothing to show here.
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static int Range(int min, int max) => rng.Next(min, max);
	}
}
