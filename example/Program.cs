// The start: builds the scenes and prefabs (Game.cs), loads "Loading", then reads one command a
// line from standard input until quit or the end of input. Argument: the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Game.Setup();
		Host.SetPrefsFile(args.Length > 0 ? args[0] : "playerprefs.txt");
		Host.LoadScene("Loading");
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Command(line.Trim().Split(' ', 2));
		if (!Host.quit)
			Application.Quit();
	}

	static void Command(string[] word)
	{
		string arg = word.Length > 1 ? word[1] : "";
		switch (word[0])
		{
			case "wait":
				Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "tap":
				var xy = arg.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				Host.Tap(xy[0], xy[1]);
				Host.Step();
				break;
			case "click":
				if (!UICamera.Click(GameObject.Find(arg)))
					Console.WriteLine("nothing to click: " + arg);
				Host.Step();
				break;
			case "key":
				Host.PressKey(KeyCode.Escape);
				Host.Step();
				break;
			case "show":
				Show();
				break;
			case "quit":
				Application.Quit();
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: wait S, tap X Y, click NAME, key escape, show, quit");
				break;
		}
	}

	/// <summary>Time, music, sounds since the last show, then every active object: labels with their
	/// text, sprites with their fill, others with their position; one line a name.</summary>
	static void Show()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:0.00} timeScale {1}", Time.time, Time.timeScale));
		var source = Host.SceneObjects().Select(go => go.GetComponent<AudioSource>()).FirstOrDefault(a => a != null);
		if (source != null)
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "music {0} volume {1:0.00}", source.clip == null ? "none" : source.clip.name, source.volume));
		Console.WriteLine("sounds " + string.Join(", ", Host.sounds));
		Host.sounds.Clear();
		var lines = new Dictionary<string, List<string>>();
		foreach (var go in Host.SceneObjects().Where(go => go.activeInHierarchy))
		{
			var label = go.GetComponent<UILabel>();
			var sprite = go.GetComponent<UISprite>();
			string what = label != null ? "\"" + label.text.Replace("\n", " / ") + "\""
				: sprite != null ? string.Format(CultureInfo.InvariantCulture, "fill {0:0.00}", sprite.fillAmount)
				: ((Vector2)go.transform.position).ToString();
			if (!lines.ContainsKey(go.name))
				lines[go.name] = new List<string>();
			lines[go.name].Add(what);
		}
		foreach (var pair in lines)
			Console.WriteLine(pair.Key + (pair.Value.Count > 1 ? " x" + pair.Value.Count : "") + ": " + string.Join(" ", pair.Value));
		Console.WriteLine();
	}
}
