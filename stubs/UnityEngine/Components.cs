// Stand-in for the Unity engine, not Unity's own code: the components and services that the
// game's scripts call. Nothing is drawn, heard or collided; bodies move by their velocity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float drag;
		public float mass = 1;
		internal Vector2 force;

		public void AddForce(Vector2 f) => force += f;

		// No gravity and no collisions: forces and drag change the velocity of a body that is not
		// kinematic, and the velocity moves every body.
		internal void Simulate(float dt)
		{
			if (!isKinematic)
				velocity = (velocity + force * (dt / mass)) * (1 / (1 + drag * dt));
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public class Collider2D : Behaviour { }

	public class HingeJoint2D : Behaviour
	{
		public bool useLimits;
	}

	public static class Physics2D
	{
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreCollision(Collider2D a, Collider2D b) { ignored.Add((a, b)); ignored.Add((b, a)); }
		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => ignored.Contains((a, b));
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// Plays nothing; it keeps the time that a clip would be playing, on the unscaled clock.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake;
		internal bool awake, playing;
		float playedAt;

		public bool isPlaying => playing && clip != null && (loop || Time.realtimeSinceStartup - playedAt < clip.length);

		public void Play() { playing = true; playedAt = Time.realtimeSinceStartup; }
		public void Stop() => playing = false;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material material => shared ??= new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class Camera : Behaviour
	{
		static Camera found;
		public static Camera main => found && found.enabled && found.gameObject.activeInHierarchy ? found : found = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Canvas : Behaviour { }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, B, P, X, Z }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	// Kept in memory for the life of the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static void SetString(string key, string value) => values[key] = value;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : "";
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public enum SystemLanguage { English, Russian }

	public static class Application
	{
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;

		// The level loads at the end of the frame.
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
	}
}
