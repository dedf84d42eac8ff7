// Stand-in for the Unity engine (4.x API): time, scenes, screen, input, saved settings, sound and
// animation, with no device behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			realtimeSinceStartup += seconds;
		}
	}

	public static class Application
	{
		public static bool runInBackground;
		public static int loadedLevel { get; internal set; }

		/// <summary>Loads at the frame's end.</summary>
		public static void LoadLevel(string name)
		{
			LoadLevel(PlayerLoop.SceneIndex(name));
		}

		public static void LoadLevel(int index)
		{
			PlayerLoop.levelToLoad = index;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			operation.level = PlayerLoop.SceneIndex(name);
			PlayerLoop.loading.Add(operation);
			return operation;
		}

		public static void Quit()
		{
			PlayerLoop.quit = true;
		}
	}

	/// <summary>The scene is ready at once; it is made at the end of a frame that allows activation.</summary>
	public class AsyncOperation
	{
		internal int level;
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; } = 0.9f;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>The start and the tests set the pointer from typed input.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseHeld;
		}
	}

	/// <summary>Save writes every key to a file in the working folder, read back at the next start.</summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FileName)
						? File.ReadAllLines(FileName).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				return values;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			return Values.ContainsKey(key) ? Values[key] : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return int.Parse(GetString(key, defaultValue.ToString()));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, string>();
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>
	/// Plays named states; an event added to a state sends its message to the animator's object once
	/// the state has played that long.
	/// </summary>
	public class Animator : Behaviour
	{
		private List<Tuple<string, string, float>> events = new List<Tuple<string, string, float>>();
		private string state;
		private float time;

		/// <summary>Not a Unity API: what a clip's animation event does in the engine.</summary>
		public void AddEvent(string stateName, string message, float at)
		{
			events.Add(Tuple.Create(stateName, message, at));
		}

		public void Play(string stateName)
		{
			state = stateName;
			time = 0f;
		}

		private void Update()
		{
			float before = time;
			time += Time.deltaTime;
			foreach (Tuple<string, string, float> e in events.ToArray())
				if (e.Item1 == state && before < e.Item3 && time >= e.Item3)
					gameObject.SendMessage(e.Item2);
		}
	}
}
