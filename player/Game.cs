// The start program: does the Unity player's part. It builds a scene by name, runs frames, turns
// typed commands into taps, swipes and keys, and prints what a user would see or hear.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game
{
	public static void Main(string[] args) => Run(args, Console.In, Console.WriteLine);

	/// <summary>Starts, runs one command a line until the input ends, then quits.</summary>
	public static void Run(string[] args, TextReader commands, Action<string> output)
	{
		Start(args, output);
		for (string line = commands.ReadLine(); line != null; line = commands.ReadLine()) Command(line);
		Engine.Quit();
	}

	/// <summary>Options: --screen WxH, --prefs FILE, --gizmos, then the scene (Menu by default).</summary>
	public static void Start(string[] args, Action<string> output)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.Output = output;
		Engine.Gizmos = false;
		Screen.width = 854;
		Screen.height = 480;
		string scene = "Menu", prefs = "prefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--screen" && i + 1 < args.Length)
			{
				string[] size = args[++i].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--gizmos") Engine.Gizmos = true;
			else scene = args[i];
		}
		PlayerPrefs.Open(prefs);
		Scenes.Register();
		Engine.Load(scene);
		Step();
	}

	/// <summary>One frame; a frame that loads a scene is followed by the new scene's first frame.</summary>
	static void Step()
	{
		Engine.Frame();
		if (Engine.Loaded) Engine.Frame();
	}

	static void Touch(TouchPhase phase, Vector2 point, float dx = 0)
	{
		Input.Feed(phase, point, new Vector2(dx, 0));
		Step();
	}

	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string rest = string.Join(" ", words.Skip(1));
		Vector2? point;
		switch (words[0])
		{
			case "tap":
			case "press":
			case "release":
				if ((point = Point(words, rest)) == null) return;
				if (words[0] != "release") Touch(TouchPhase.Began, point.Value);
				if (words[0] != "press") Touch(TouchPhase.Ended, point.Value);
				return;
			case "swipe":
				if (words.Length < 3) break;
				float x1 = float.Parse(words[1]), x2 = float.Parse(words[2]);
				float y = words.Length > 3 ? float.Parse(words[3]) : Screen.height / 2f;
				int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(x2 - x1) / 50));
				Touch(TouchPhase.Began, new Vector2(x1, y));
				for (int i = 1; i <= steps; i++)
					Touch(TouchPhase.Moved, new Vector2(x1 + (x2 - x1) * i / steps, y), (x2 - x1) / steps);
				Touch(TouchPhase.Ended, new Vector2(x2, y));
				return;
			case "key":
				if (!Enum.TryParse(rest, true, out KeyCode key) || key == KeyCode.None) break;
				Input.Feed(null, default, default, key);
				Step();
				Input.Feed(null, default, default, KeyCode.None, key);
				Step();
				return;
			case "wait":
				int frames = (int)Math.Round(float.Parse(rest) * 30);
				for (int i = 0; i < frames; i++) Step();
				return;
			case "look":
				foreach (GameObject g in Engine.Live())
					if (rest.Length == 0 || g.name == rest) Engine.Print(Look(g));
				return;
		}
		Engine.Print("unknown command " + line.Trim());
	}

	/// <summary>"X Y" in screen pixels, or the screen point of a live object's centre.</summary>
	static Vector2? Point(string[] words, string rest)
	{
		if (words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
			return new Vector2(x, y);
		GameObject target = GameObject.Find(rest), cam = GameObject.Find("Main Camera");
		if (target == null || cam == null)
		{
			Engine.Print("no object " + rest);
			return null;
		}
		Vector3 p = cam.camera.WorldToScreenPoint(target.transform.position);
		return new Vector2(p.x, p.y);
	}

	static string Look(GameObject g)
	{
		string text = g.name + " " + g.transform.position;
		exSprite sprite = g.GetComponent<exSprite>();
		if (sprite != null)
			text += " sprite=" + sprite.spriteName + " scale=" + Vector3.Text(sprite.scale.x) + "," + Vector3.Text(sprite.scale.y);
		exSpriteAnimation anim = g.GetComponent<exSpriteAnimation>();
		if (anim != null && anim.playing != null) text += " anim=" + anim.playing;
		return text;
	}
}
