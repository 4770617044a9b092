// The game's scenes, built by name: just the objects, components, prefabs, serialized values,
// atlases, clips and sounds that the scripts look up or are handed, laid out for 854x480.
using System;
using UnityEngine;

static class Scenes
{
	static exAtlas atlas;

	public static void Register()
	{
		Engine.Scenes["Menu"] = Menu;
		Engine.Scenes["SelLevel"] = SelLevel;
		for (int i = 1; i <= 60; i++) Engine.Scenes["sce" + i] = Level;
		Engine.Scenes["Over"] = Over;
		Engine.Scenes["Test"] = Test;
	}

	/// <summary>Adds a sprite name to the scene's atlas.</summary>
	static string Name(string name)
	{
		if (!atlas.names.Contains(name)) atlas.names.Add(name);
		return name;
	}

	static void Digits(string prefix)
	{
		for (int i = 0; i < 10; i++) Name(prefix + i);
	}

	static GameObject Go(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static GameObject Shown(string name, float x, float y, float z, string sprite, float w, float h, GameObject parent = null)
	{
		GameObject g = Go(name, x, y, z, parent);
		exSprite s = g.AddComponent<exSprite>();
		s.SetSprite(atlas, atlas.GetIndexByName(Name(sprite)));
		s.width = w;
		s.height = h;
		return g;
	}

	static GameObject Solid(string name, float x, float y, float z, string sprite, float w, float h, int layer, GameObject parent = null)
	{
		GameObject g = Shown(name, x, y, z, sprite, w, h, parent);
		g.layer = layer;
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 20);
		return g;
	}

	/// <summary>A button script on a sprite with a collider; its up and down sprites are NAME_up and NAME_down.</summary>
	static T Button<T>(string name, float x, float y, int layer = 8, GameObject parent = null, string up = null, string down = null) where T : MonoBehaviour, new()
	{
		up = Name(up ?? name + "_up");
		down = Name(down ?? name + "_down");
		T b = Solid(name, x, y, 50, up, 100, 60, layer, parent).AddComponent<T>();
		typeof(T).GetField("upName").SetValue(b, up);
		typeof(T).GetField("downName").SetValue(b, down);
		return b;
	}

	static exSpriteAnimClip Clip(string name, int frames, float fps, string message = "", bool loop = false) =>
		new exSpriteAnimClip { name = name, frames = frames, fps = fps, message = message, loop = loop };

	static exSpriteAnimation Anim(GameObject g, bool auto, params exSpriteAnimClip[] clips)
	{
		exSpriteAnimation a = g.AddComponent<exSpriteAnimation>();
		a.clips.AddRange(clips);
		a.defaultAnimation = clips[0].name;
		a.playAutomatically = auto;
		return a;
	}

	/// <summary>A hint: a sprite whose animation plays once.</summary>
	static void Hint(string name, float x, float y) => Anim(Shown(name, x, y, 350, name, 200, 60), false, Clip(name, 10, 10));

	static GameObject Prefab(Func<GameObject> build)
	{
		Engine.makingPrefab = true;
		GameObject g = build();
		Engine.makingPrefab = false;
		return g;
	}

	static GameObject MainCamera()
	{
		GameObject cam = Go("Main Camera", 0, 0, 0);
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Clouds(float y)
	{
		CloudObj strip = Go("Clouds", 0, y, 400).AddComponent<CloudObj>();
		strip.CloudObj1 = Shown("cloud1", -213.5f, y, 400, "cloud", 427, 80, strip.gameObject);
		strip.CloudObj2 = Shown("cloud2", 213.5f, y, 400, "cloud", 427, 80, strip.gameObject);
	}

	static readonly (string, float)[] sounds =
	{
		("menu", 30), ("scene", 30), ("button", 0.2f), ("wood", 0.5f), ("iron", 0.5f), ("bomb", 1),
		("star", 0.5f), ("LevelWin", 2), ("LevelFail", 2), ("ShotWin", 1)
	};

	static void Menu()
	{
		atlas = new exAtlas(new string[0]);
		GameObject data = Prefab(() =>
		{
			GameObject d = new GameObject("Data") { tag = "data" };
			ManData md = d.AddComponent<ManData>();
			foreach ((string name, float length) in sounds)
			{
				GameObject s = new GameObject(name);
				s.AddComponent<AudioSource>().clip = new AudioClip(name, length);
				md.AudioList.Add(new ManData.AudioData { AudioName = name, go = s });
			}
			return d;
		});
		GameObject cam = MainCamera();
		cam.AddComponent<CreateData>().ObjData = data;
		cam.AddComponent<DrawBorder>();
		Shown("Logo", 100, 120, 100, "logo", 460, 150);
		Button<ButtonObj>("play", 100, -40).SceName = "SelLevel";
		Button<MoreClick>("more", 100, -160);
		Button<MusicObj>("music", 397, 190, up: "music_on", down: "music_off");
		Button<SoundObj>("sound", 397, 115, up: "sound_on", down: "sound_off");
		Button<ExitObj>("exit", 397, -190);
		Button<ShareObj>("Share", -397, -190);
		Clouds(200);
	}

	static void SelLevel()
	{
		atlas = new exAtlas(new string[0]);
		Digits("nums4_");
		Digits("nums5_");
		MainCamera();
		GameObject tile = Prefab(() =>
		{
			GameObject t = Solid("Level", 0, 0, 450, "level_locked", 110, 95, 8);
			t.AddComponent<LevelObj>().unlockname = Name("level_open");
			Shown("Num1", -12, 8, 449, "nums5_0", 22, 32, t);
			Shown("Num2", 12, 8, 449, "nums5_0", 22, 32, t);
			StarObj star = Shown("Star", 0, -30, 449, "star0", 80, 24, t).AddComponent<StarObj>();
			star.zeroname = Name("star0");
			star.onename = Name("star1");
			star.twoname = Name("star2");
			star.threename = Name("star3");
			return t;
		});
		Go("ManLevel", 0, 0, 450).AddComponent<ManLevel>().mLevelObj = tile;
		GameObject load = Go("Load", 0, 0, 40);
		Shown("Bomb Fire", 0, 40, 40, "bomb_fire", 60, 60, load);
		Shown("loading", 0, -40, 40, "loading", 200, 40, load);
		Button<SelButton>("LeftBut", -385, 10).mtype = 1;
		Button<SelButton>("RightBut", 385, 10).mtype = -1;
		Button<SelBack>("BackBut", -385, -190).SceName = "Menu";
	}

	/// <summary>One plain layout for every level; the level shown comes from ManData.</summary>
	static void Level()
	{
		atlas = new exAtlas(new string[0]);
		Digits("nums1_");
		Digits("nums2_");
		GameObject rabbit = Prefab(() =>
		{
			GameObject r = Shown("Rabbit", 0, -130, 250, "rabbit", 40, 30);
			Anim(r, false, Clip("rabbitLeft", 12, 12, "LeftOver"), Clip("rabbitRight", 12, 12, "RightOver"),
				Clip("eatLeft", 6, 6, "EatLeftOver"), Clip("eatRight", 6, 6, "EatRightOver"));
			r.AddComponent<RabbitObj>();
			return r;
		});
		GameObject particle = Prefab(() => Effect("Wood Particle")), decline = Prefab(() => Effect("Decline"));
		GameObject cam = MainCamera();
		cam.AddComponent<GameCheck>().RabbitObj = rabbit;
		cam.AddComponent<IntroObj>();
		cam.AddComponent<IronIntro>();
		Shown("Bg", 0, 70, 500, "bg", 854, 480);
		GameObject menu = Go("Menu", 0, 70, 450);
		Button<SelBack>("Retry", -380, 270, 8, menu);
		Button<SelBack>("Back", 380, 270, 8, menu).SceName = "SelLevel";
		GameObject count = Go("ClickCount", -250, 270, 400);
		count.AddComponent<CountClick>().mClickCount = 1;
		Anim(Shown("tap", -250, 235, 400, "tap", 60, 30, count), false, Clip("tap", 6, 12));
		Shown("Num1", -262, 270, 400, "nums2_0", 22, 32, count);
		Shown("Num2", -238, 270, 400, "nums2_0", 22, 32, count);
		GameObject level = Go("LevelNum", 0, 270, 400);
		level.AddComponent<Countlevel>();
		Shown("lnum1", -12, 270, 400, "nums1_0", 22, 32, level);
		Shown("lnum2", 12, 270, 400, "nums1_0", 22, 32, level);
		Shown("filler", -400, 90, 400, "bar", 16, 240).AddComponent<TimeObj>();
		Shown("Timecount Fire", -400, 210, 399, "fire", 30, 30);
		Go("LandCollider", 0, -150, 300).AddComponent<BoxCollider>().size = new Vector3(1200, 20, 100);
		Wood("Wood1", -100, particle);
		GameObject bomb = Shown("Bomb", -100, -60, 300, "bomb", 60, 60);
		bomb.tag = "Player";
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<BoxCollider>().size = new Vector3(60, 60, 20);
		Anim(bomb, true, Clip("idle", 4, 4, "", true), Clip("blink", 4, 8, "BlinkOver"), Clip("lookLeft", 6, 6, "LeftOver"),
			Clip("lookRight", 6, 6, "RightOver"), Clip("shock", 4, 12, "ShockOver"), Clip("explode", 6, 12, "ExplodeOver"));
		Role role = bomb.AddComponent<Role>();
		role.radius = 200;
		role.power = 400;
		GameObject explode = Go("Bomb Explode", -100, -60, 300, bomb);
		explode.tag = "bomb";
		foreach (string name in new[] { "Bomb dust", "Bomb explode", "Bomb explode spark", "Bomb piece" })
			Go(name, -100, -60, 300, explode).AddComponent<ParticleEmitter>().autodestruct = true;
		Wood("Wood2", 150, particle);
		TntExplode tnt = Solid("Tnt", 300, -115, 300, "tnt", 60, 50, 8).AddComponent<TntExplode>();
		tnt.radius = 200;
		tnt.power = 400;
		Solid("Iron", -300, -115, 300, "iron", 80, 50, 9).AddComponent<IronObj>().mDecline = decline;
		Hint("BombAn", -100, 40);
		Hint("DestroyAn", 100, 40);
		Hint("TimeAn", -250, 150);
		Hint("TotalAn", 250, 150);
		Hint("IronAn", -300, -40);
		Clouds(260);
	}

	/// <summary>A particle effect that emits when it starts and goes once its particles have died.</summary>
	static GameObject Effect(string name)
	{
		ParticleEmitter p = Go(name, 0, 0, 200).AddComponent<ParticleEmitter>();
		p.emit = p.autodestruct = true;
		return p.gameObject;
	}

	static void Wood(string name, float x, GameObject particle)
	{
		GameObject w = Solid(name, x, -115, 300, "wood", 80, 50, 8);
		w.AddComponent<Rigidbody>();
		w.AddComponent<ObjClick>().mParticle = particle;
	}

	static void Over()
	{
		atlas = new exAtlas(new string[0]);
		Digits("nums6_");
		MainCamera();
		GameObject reward = Prefab(() =>
		{
			GameObject r = Go("Reward", 0, 0, 60);
			Shown("Reward Left", -200, 0, 60, "reward_left", 120, 200, r);
			Shown("Reward Right", 200, 0, 60, "reward_right", 120, 200, r);
			return r;
		});
		Go("Panel", 0, 0, 100).AddComponent<OverObj>().mReward = reward;
		Shown("Bg", 0, 0, 500, "bg", 854, 480);
		for (int i = 0; i < 3; i++)
		{
			GameObject star = Shown("Star" + (i + 1), -120 + 120 * i, i == 1 ? 90 : 70, 90, "star_big", 100, 100);
			star.AddComponent<StarAnimal>();
			Anim(star, false, Clip("star", 10, 20, "StarOver"));
		}
		Go("Reward Each Star", 0, 80, 80).AddComponent<ParticleEmitter>();
		Shown("Result", 0, 190, 100, "lcf_txt_levelclear", 300, 60);
		Name("lcf_txt_levelfailed");
		Shown("Num1", -14, 140, 100, "nums6_0", 24, 36);
		Shown("Num2", 14, 140, 100, "nums6_0", 24, 36);
		Button<ButLevObj>("MenuNext", 180, -150);
		Button<ButLevObj>("MenuReplay", 0, -150);
		Button<ButLevObj>("MenuBut", -180, -150);
		Shown("Rate", 0, 20, 40, "rate", 400, 220);
		Button<RateNo>("No", -90, -40, 10);
		Button<RateNo>("Yes", 90, -40, 10);
	}

	static void Test()
	{
		atlas = new exAtlas(new string[0]);
		MainCamera().AddComponent<MouseClick>();
		Solid("Block", -200, 0, 100, "block", 100, 100, 8);
		Shown("Mover", 200, 0, 100, "mover", 80, 80).AddComponent<MouseMove>();
	}
}
