// Stand-in for Unity's engine services (not Unity's code): Time, Input, Camera, Screen, PlayerPrefs
// (kept in memory, or in a file the host names), Resources (what the host registered), Application,
// audio (no sound: the host reads which clips played), ParticleSystem, Debug and the coroutine
// yield types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>Scaled; inside FixedUpdate the fixed step.</summary>
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float time { get { return (float)Host.time; } }
	}

	public enum KeyCode { Escape }

	/// <summary>A tap or key press from the host holds for the one frame after it.</summary>
	public static class Input
	{
		static bool mouseDown;
		internal static bool escape;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }

		internal static void Press(Vector3 position)
		{
			mousePosition = position;
			mouseDown = true;
		}

		internal static void Clear() { mouseDown = escape = false; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 540;
		public static int height { get; private set; } = 960;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	/// <summary>Always orthographic: the view is 2 * orthographicSize high, centred on the camera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				var go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
				((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}
	}

	/// <summary>Missing keys read 0 and "". Written to the host's file on Save (and so on quit).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.OrderBy(p => p.Key).Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
		}

		/// <summary>Reads the file (kept in memory alone when null).</summary>
		internal static void Load(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path))
				return;
			foreach (var line in File.ReadAllLines(path))
			{
				var part = line.Split('\t');
				if (part.Length == 3)
					values[part[0]] = part[1] == "int" ? (object)int.Parse(part[2]) : part[2];
			}
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object Load(string path) { return assets.TryGetValue(path, out var asset) ? asset : null; }

		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		/// <summary>OnApplicationQuit to every script, PlayerPrefs saved, the host told to stop.</summary>
		public static void Quit()
		{
			foreach (var go in Host.SceneObjects())
				Host.SendAll(go, "OnApplicationQuit");
			PlayerPrefs.Save();
			Host.quit = true;
		}

		/// <summary>The scene is replaced at the end of the frame; the operation is then done.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.pendingScene = name;
			return Host.pendingLoad = new AsyncOperation();
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing: it keeps the clip, volume and playing state, and tells the host each
	/// one-shot clip.</summary>
	public class AudioSource : Behaviour
	{
		AudioClip current;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>A new clip stops the source.</summary>
		public AudioClip clip
		{
			get { return current; }
			set
			{
				if (value != current)
					isPlaying = false;
				current = value;
			}
		}

		public void Play() { isPlaying = true; }

		public void PlayOneShot(AudioClip clip) { Host.sounds.Add(clip == null ? "null" : clip.name); }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class Coroutine { }
}
