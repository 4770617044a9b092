// Test helper: runs the start program on a prefs file of the test's own, one command at a time,
// and fails on any printed exception line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly List<string> Lines = new List<string>();
	readonly string prefs = Path.GetTempFileName();
	readonly string[] args;

	/// <summary>Starts on saved prefs lines (key=value), with the player's options.</summary>
	public Play(string[] saved = null, params string[] options)
	{
		File.WriteAllLines(prefs, saved ?? new string[0]);
		args = options.Concat(new[] { "--prefs", prefs }).ToArray();
		Game.Start(args, Lines.Add);
		Clean();
	}

	public Play Do(params string[] commands)
	{
		foreach (string c in commands) Game.Command(c);
		Clean();
		return this;
	}

	void Clean() => Assert.DoesNotContain(Lines, l => l.StartsWith("exception"));

	/// <summary>Quits and starts again on the same prefs file; the lines start anew.</summary>
	public Play Restart()
	{
		Engine.Quit();
		Lines.Clear();
		Game.Start(args, Lines.Add);
		return this;
	}

	/// <summary>The scene loaded last.</summary>
	public string Scene => Lines.Last(l => l.StartsWith("scene ")).Substring(6);

	/// <summary>The lines printed since the mark.</summary>
	public List<string> Since(int mark) => Lines.Skip(mark).ToList();

	public int Saved(string key) => File.ReadAllLines(prefs).Where(l => l.StartsWith(key + "=")).Select(l => int.Parse(l.Substring(key.Length + 1))).Single();

	public static GameObject Find(string name) => GameObject.Find(name);
	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static string Sprite(string name) => Get<exSprite>(name).spriteName;
	public static float X(string name) => Find(name).transform.position.x;
	public static float Y(string name) => Find(name).transform.position.y;
	public static ManData Data => GameObject.FindGameObjectWithTag("data").GetComponent<ManData>();

	/// <summary>Plays level N (1-based) from the menu; levels up to N are open.</summary>
	public static Play Level(int n, params string[] options)
	{
		string[] open = Enumerable.Range(0, n).Select(i => "DestroyData_LD_" + i + "_State=1").ToArray();
		Play p = new Play(open.Concat(new[] { "DestroyMapData=1", "DestroyData_CurrentLevel=" + (n - 1) }).ToArray(), options);
		p.Do("tap play", "wait 0.2");
		Vector3 tile = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(Tile(n).transform.position);
		return p.Do($"tap {tile.x} {tile.y}", "wait 0.1");
	}

	public static GameObject Tile(int n) => Engine.Live().Where(g => g.GetComponent<LevelObj>() != null).ElementAt(n - 1);

	public void Dispose()
	{
		Engine.Quit();
		File.Delete(prefs);
	}
}
