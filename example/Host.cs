// The console host, a stand-in for the Unity player: it builds each level's objects as the scene files would,
// runs frames and turns typed lines into input. Not the game's code.
using System;
using System.Globalization;
using UnityEngine;

// The first argument, if given, is the level to start on; otherwise level 0. Each line read after
// that is run until input ends.
Host.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
string line;
while ((line = Console.ReadLine()) != null) Host.Run(line);

public static class Host
{
	/// <summary>A fresh world (kept objects and GameManager too) with level in it.</summary>
	public static void Start(int level)
	{
		// Kept objects are destroyed too, because Application.LoadLevel below clears only objects
		// that are not kept. GameManager and the mouse state live outside the scene, so they are
		// reset here by hand.
		foreach (var g in Engine.objects.ToArray()) UnityEngine.Object.Destroy(g);
		GameManager.Instance = new GameManager ();
		Input.held = false;
		// Each entry's index is the level number that LoadLevel takes. Level 1 gets only its pop
		// panel and its script object.
		Engine.levels = new Action[] { MainMenuLevel, () => Script<RoomScene_2>(true), SurgeryLevel, MermaidCaptureLevel, TruckDriverLevel };
		Application.LoadLevel(level);
	}

	/// <summary>Follows one typed line; one it can't follow is reported.</summary>
	public static void Run(string line)
	{
		// Empty entries are dropped, so extra spaces between words do no harm. w[0] is the command
		// and the rest are its arguments.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "": break;
				case "wait":
					// The wait is turned into whole frames at the fixed step: wait 0.5 gives
					// round(0.5 / 0.02) = 25 frames. A time under half a step runs no frame.
					for (int i = (int)Math.Round(Number(w[1]) / Time.deltaTime); i > 0; i--) Engine.Frame();
					break;
				// The optional fourth word is passed on as a string argument; with only three
				// words the method gets null.
				case "send": Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
				case "touch":
					var tool = Find(w[1]).GetComponent<Collider>();
					var mark = Find(w[2]).GetComponent<Collider>();
					// Stands in for a physics contact: the tool's own scripts get OnTriggerEnter
					// with the mark's collider. This happens only when both objects have a
					// collider that is enabled.
					if (tool != null && tool.enabled && mark != null && mark.enabled) tool.gameObject.SendMessage("OnTriggerEnter", mark);
					else Engine.log($"no contact: {w[1]} or {w[2]} has no collider on");
					break;
				case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2])); break;
				case "hold": Input.held = true; break;
				// Engine.Frame clears released after the next frame, so GetMouseButtonUp is true
				// for that one frame only.
				case "release": Input.held = false; Input.released = true; break;
				// An unknown key name makes Enum.Parse throw ArgumentException, which the catch
				// below reports.
				case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1])); break;
				case "show": Engine.log(Show(Find(w[1]))); break;
				// An unknown command is reported through the same catch as a bad argument.
				default: throw new FormatException("unknown command");
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			// A missing word raises IndexOutOfRangeException, which is reported here like bad
			// numbers and names; any other exception goes up to the caller.
			Engine.log($"can't follow \"{line}\": {e.Message}");
		}
	}

	/// <summary>
	/// Invariant culture reads 0.5 the same whatever the machine's locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// A name with no object raises an ArgumentException, so the command is reported instead of
	/// failing on null.
	/// </summary>
	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException($"no {name} in the scene");

	static string Show(GameObject g)
	{
		var t = g.transform;
		string s = $"{g.name} position {t.position} z {t.eulerAngles.z.ToString("0.00", CultureInfo.InvariantCulture)} scale {t.localScale}";
		var sprite = g.GetComponent<SpriteRenderer>();
		if (sprite != null) s += $" colour {sprite.color}" + (sprite.sprite == null ? "" : $" sprite {sprite.sprite.name}");
		var audio = g.GetComponent<AudioSource>();
		var particles = g.GetComponent<ParticleSystem>();
		// The object reads as playing if either its audio or its particles play. Objects with
		// neither get no state word.
		if (audio != null || particles != null) s += audio?.isPlaying == true || particles?.isPlaying == true ? " playing" : " stopped";
		return s;
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float scale = 1, Transform parent = null)
	{
		var g = new GameObject(name);
		// The parent is set before the local position, so x and y are taken relative to the parent
		// when there is one.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y);
		g.transform.localScale = new Vector3(scale, scale, scale);
		return g;
	}

	static SpriteRenderer Sprite(string name, float alpha, float x = 0, float y = 0, float scale = 1)
	{
		var sprite = Obj(name, x, y, scale).AddComponent<SpriteRenderer>();
		sprite.color = new Color(1, 1, 1, alpha);
		return sprite;
	}

	/// <summary>The object named after the script that holds it, built last; pop scenes get their panel below the view.</summary>
	static T Script<T>(bool pop) where T : MonoBehaviour, new()
	{
		if (pop) Obj("pop", 0, -10);
		// Frame goes through objects in the order they were made. Because this one is added after
		// the level's other objects, its Start and Update run after theirs in each frame.
		return Obj(typeof(T).Name).AddComponent<T>();
	}

	static void Drive()
	{
		Obj("cam");
		var left = Obj("left", -6, -6);
		// Arrow copies its tag into GameManager.arrowName when pressed, so "l" and "r" are the
		// values the scripts read.
		left.tag = "l";
		left.AddComponent<Arrow>();
		var right = Obj("right", -4, -6);
		right.tag = "r";
		right.AddComponent<Arrow>();
	}

	static void MainMenuLevel()
	{
		Obj("sbg").AddComponent<AudioSource>();
		Obj("sbg1").AddComponent<AudioSource>();
		// Disabled, so shake's Start, which records the rest angle, waits until something turns
		// the script on.
		Obj("play", 0, -6).AddComponent<shake>().enabled = false;
		Obj("title_1", 0, 7).AddComponent<shake>().enabled = false;
		Sprite("fade", 0);
		Obj("cam");
		Obj("boat", 0, 9);
		Obj("char", -3, 10.5f);
		Obj("mask", 1, 0, 3);
		// iTweenPath.GetPath finds these three nodes under the name "char".
		var path = Obj("char path").AddComponent<iTweenPath>();
		path.pathName = "char";
		path.nodes = new[] { new Vector3(-3, 10.5f), new Vector3(0, 11), new Vector3(3, 10.5f) };
		Script<MainMenu>(false);
	}

	static void SurgeryLevel()
	{
		Obj("s_clip").AddComponent<AudioSource>();
		float x = -3;
		foreach (var name in new[] { "clip", "paste", "drop" })
		{
			// x starts at -3 and grows by 2 before each use, which puts the tools at -1, 1 and 3.
			// Only clip starts fully visible.
			var tool = Sprite(name, name == "clip" ? 1 : 0.5f, x += 2, -3);
			tool.gameObject.AddComponent<Drag>();
			// Only the clip's collider starts on, so touch reports no contact for paste or drop
			// until their colliders are enabled.
			tool.gameObject.AddComponent<BoxCollider>().enabled = name == "clip";
			Obj(name + "_done", 0, 0.5f, 0, tool.transform);
		}
		for (int i = 1; i <= 3; i++) Obj("t_" + i, i - 2, 1).AddComponent<BoxCollider>();
		foreach (var parent in new[] { "cream", "green", "spray" })
		{
			var p = Obj(parent).transform;
			for (int i = 1; i <= 4; i++)
			{
				// The children take the names c_, g_ and spray_ with 1 to 4, at x from -1.5 to
				// 1.5. Only the spray children start at scale 1; the others start at 0.
				var child = Obj(parent == "cream" ? "c_" + i : parent == "green" ? "g_" + i : "spray_" + i, i - 2.5f, 2, parent == "spray" ? 1 : 0, p);
				child.AddComponent<BoxCollider>();
			}
		}
		Obj("ind3", 0, 0, 0);
		Obj("ind4", 0, 0, 0);
		Sprite("fade", 0);
		Obj("next", 8, -4);
		var surgery = Script<Surgery>(true);
		surgery.clip = new Sprite { name = "clip" };
		surgery.defaultClip = new Sprite { name = "defaultClip" };
		// The renderer starts on the very Sprite the script holds as defaultClip, so the tests can
		// tell the two sprites apart by name.
		Find("clip").GetComponent<SpriteRenderer>().sprite = surgery.defaultClip;
	}

	static void MermaidCaptureLevel()
	{
		Drive();
		foreach (var name in new[] { "t_tyre_1", "t_tyre_2", "b_tyre_1", "b_tyre_2", "boat_box", "ind" }) Obj(name);
		Obj("ind1", 0, 0, 0);
		// Both buses sit at x 11; the closed one starts hidden and the open one shown.
		Sprite("b_bus_close", 0, 11);
		Sprite("b_bus_open", 1, 11);
		Sprite("box", 0);
		Obj("next", 20, -4);
		Obj("s_0").AddComponent<AudioSource>();
		Obj("s_2").AddComponent<AudioSource>();
		Obj("lift", 11);
		Obj("f_particle").AddComponent<ParticleSystem>();
		Script<MermaidCapture>(true);
	}

	static void TruckDriverLevel()
	{
		Drive();
		Obj("b_tyre_1");
		Obj("b_tyre_2");
		Script<TruckDriver>(false);
	}
}
