// Stand-in for the ex2D sprite plug-in's sprite animation: named clips that advance in Update and,
// when a clip that plays once ends, send its message to the object. Not ex2D's code.
using System.Collections.Generic;
using UnityEngine;

public class exSpriteAnimClip
{
	public string name;
	public int frames = 1;
	public float fps = 10;
	public bool loop;
	/// <summary>Sent (SendMessage) after the clip has stopped at its end; empty for none.</summary>
	public string message = "";
}

public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> clips = new List<exSpriteAnimClip>();
	public string defaultAnimation = "";
	public bool playAutomatically;
	exSpriteAnimClip current;
	float time;

	/// <summary>The clip playing, null when none.</summary>
	public string playing => current?.name;

	void Start()
	{
		if (playAutomatically && current == null) PlayDefault();
	}

	public void Play(string name)
	{
		current = clips.Find(c => c.name == name);
		time = 0;
	}

	public void PlayDefault() => Play(defaultAnimation);

	public void Stop() => current = null;

	/// <summary>"" asks whether any clip plays.</summary>
	public bool IsPlaying(string name) => current != null && (name.Length == 0 || current.name == name);

	public int GetCurFrameIndex() => current == null ? 0 : System.Math.Min((int)(time * current.fps), current.frames - 1);

	void Update()
	{
		if (current == null) return;
		time += Time.deltaTime;
		float length = current.frames / current.fps;
		if (time < length) return;
		if (current.loop)
		{
			time -= length;
			return;
		}
		string message = current.message;
		current = null;
		if (message.Length > 0) SendMessage(message);
	}
}
