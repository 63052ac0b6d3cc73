// Stand-in for the Unity engine, not Unity's own code: the host's side of it. The host builds a
// scene, registers it as a level, feeds the keys and runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameStep;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static int frame;
		internal static int? pendingLevel;
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void RegisterLevel(int index, Action build) => levels[index] = build;

		// Takes the whole tree out of the scene: a prefab or asset that only Instantiate copies.
		public static GameObject Asset(GameObject root)
		{
			scene.Remove(root);
			foreach (Transform child in root.transform)
				Asset(child.gameObject);
			return root;
		}

		// A fresh start: the clock at zero, 60 frames a second, no keys, and level 0 built.
		public static void Start()
		{
			Time.time = Time.realtimeSinceStartup = 0;
			FrameStep = 1f / 60;
			Time.timeScale = 1;
			Input.held.Clear();
			Load(0);
		}

		public static void Press(KeyCode key) { Hold(key); Input.released.Add(key); }
		public static void Hold(KeyCode key) { Input.down.Add(key); Input.held.Add(key); }
		public static void Release(KeyCode key) => Input.held.Remove(key);

		public static void Run(float seconds)
		{
			for (var i = 0; i < Math.Round(seconds / FrameStep); i++)
				Frame();
		}

		// One frame: bodies move, then Start, the host's events (clicks, contacts), Update,
		// coroutines, LateUpdate, OnGUI, and the destroys that the frame asked for.
		public static void Frame(Action events = null)
		{
			frame++;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameStep;
			var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			foreach (var body in live.OfType<Rigidbody2D>())
				body.Simulate(Time.deltaTime);
			foreach (var source in live.OfType<AudioSource>().Where(a => !a.awake))
			{
				source.awake = true;
				if (source.playOnAwake)
					source.Play();
			}
			var scripts = live.OfType<MonoBehaviour>().ToList();
			foreach (var script in scripts.Where(s => !s.started))
				if (Runs(script))
				{
					script.started = true;
					Send(script, "Start");
				}
			events?.Invoke();
			Call(scripts, "Update");
			foreach (var r in routines.ToList())
				if (r.frame < frame && (!r.owner || !r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext()))
					routines.Remove(r);
			Call(scripts, "LateUpdate");
			Call(scripts, "OnGUI");
			Input.down.Clear();
			Input.held.ExceptWith(Input.released);
			Input.released.Clear();
			Flush();
			if (pendingLevel is int level)
				Load(level);
		}

		static bool Runs(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy;

		static void Call(List<MonoBehaviour> scripts, string message)
		{
			foreach (var script in scripts)
				if (script.started && Runs(script))
					Send(script, message);
		}

		static void Send(MonoBehaviour script, string message)
		{
			var key = (script.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
				for (var t = script.GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
					messages[key] = method = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
			method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Flush()
		{
			var list = doomed.ToList();
			doomed.Clear();
			foreach (var obj in list)
				if (obj)
					Remove(obj);
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				go.transform.parentTransform?.children.Remove(go.transform);
				scene.Remove(go);
				foreach (var c in go.components)
					c.destroyed = true;
				foreach (var child in go.transform.children.ToList())
					Remove(child.gameObject);
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
		}

		static void Load(int level)
		{
			pendingLevel = null;
			foreach (var go in scene.ToList())
				Remove(go);
			routines.Clear();
			doomed.Clear();
			levels[level]();
		}
	}
}
