// Stand-in for the Unity engine (UnityEngine), not Unity's code: one scene of live GameObjects, components,
// SendMessage, a fixed-step frame loop with Start/Update, coroutines, tweens, Input set by the host, and level
// loading through the host's level builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void Destroy(Object o)
		{
			if (o is GameObject g)
			{
				Engine.objects.Remove(g);
				foreach (var c in g.components) c.destroyed = true;
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.tag == tag);

		/// <summary>Calls the named method, public or private, on each component that has it.</summary>
		public void SendMessage(string method, object arg = null)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				var m = Engine.Method(c, method);
				if (m == null) continue;
				received = true;
				Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			if (!received) Engine.log($"SendMessage {method} has no receiver on {name}");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool destroyed;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	/// <summary>Plain positions and angles: world = parent's + local; no quaternions.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);
		Transform p;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => p;
			set { p?.children.Remove(this); p = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			get => p == null ? localPosition : p.position + localPosition;
			set => localPosition = p == null ? value : value - p.position;
		}

		public Vector3 eulerAngles
		{
			get => p == null ? localEulerAngles : p.eulerAngles + localEulerAngles;
			set => localEulerAngles = p == null ? value : value - p.eulerAngles;
		}

		public Transform GetChild(int i) => children[i];
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine, wake = Time.time });

		public static void print(object message) => Engine.log(message.ToString());
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public enum KeyCode { Escape }

	/// <summary>Set by the host: a key is down for one frame, the button's release is seen in the next frame only.</summary>
	public static class Input
	{
		public static bool held, released;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonUp(int button) => released;
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time;
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>LoadLevel clears the scene but for kept objects and has the host build that level.</summary>
		public static void LoadLevel(int level)
		{
			if (level < 0 || level >= Engine.levels.Length)
			{
				Engine.log($"no level {level} in the build");
				return;
			}
			foreach (var g in Engine.objects.Where(g => !g.kept).ToArray()) Object.Destroy(g);
			loadedLevel = level;
			Engine.log($"level {level} loaded");
			Engine.levels[level]();
		}

		public static void OpenURL(string url) => Engine.log("OpenURL " + url);
	}

	/// <summary>The engine's part that the host drives: the scene, the levels, the log and the frame loop.</summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
		}

		public static List<GameObject> objects = new List<GameObject>();
		public static Action[] levels = new Action[0];
		public static Action<string> log = Console.WriteLine;
		static readonly List<Routine> routines = new List<Routine>();
		static int frames;

		/// <summary>One frame: Start then Update for each enabled behaviour, then coroutines, then tweens.</summary>
		public static void Frame()
		{
			Time.time = ++frames * Time.deltaTime;
			foreach (var b in objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>())
			{
				if (b.destroyed || !b.enabled) continue;
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
				Call(b, "Update");
			}
			foreach (var r in routines.ToArray())
			{
				if (r.owner.destroyed) routines.Remove(r);
				else if (r.wake <= Time.time + 1e-4f) Resume(r);
			}
			DG.Tweening.DOTween.Step(Time.deltaTime);
			Input.released = false;
			Input.keys.Clear();
		}

		/// <summary>Runs a coroutine to its next yield; a WaitForSeconds holds it that long past its last wake.</summary>
		internal static void Resume(Routine r)
		{
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(e); }
			routines.Remove(r);
			if (!more) return;
			r.wake += (r.body.Current as WaitForSeconds)?.seconds ?? 0;
			routines.Add(r);
		}

		/// <summary>The named method of the script, public or private.</summary>
		internal static MethodInfo Method(object target, string name) =>
			target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		static void Call(object target, string method) => Call(target, Method(target, method), null);

		static void Report(Exception e) => log($"{e.GetType().Name}: {e.Message}");

		/// <summary>An exception in a script is logged and the game goes on, as in the editor.</summary>
		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try { m?.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}
	}
}

namespace UnityEngine.UI { }
