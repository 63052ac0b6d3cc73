// Stand-in for the Unity engine, not Unity's own code: objects, game objects, components and
// transforms, with only the members that the game's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object tests false, as in the engine.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		// Copies the whole hierarchy with its components. Public fields are copied, plain
		// [Serializable] classes and arrays are copied for each clone, and references inside the
		// copied hierarchy point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// The original is cast to GameObject, so passing a component throws here; Unity also
			// clones from a component and returns the copy's matching component.
			var copy = ((GameObject)original).CloneTree(null, map);
			copy.name += "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c)
					CopyFields(c, pair.Value, map);
			// Only the position is applied. The rotation argument is ignored here, while Unity
			// applies it to the copy's root.
			copy.transform.position = position;
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Only public fields are copied here. Unity also copies private fields marked
			// [SerializeField].
			for (var t = from.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			if (map.TryGetValue(value, out var mapped))
				return mapped;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (var i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is Object || !value.GetType().IsDefined(typeof(SerializableAttribute), false))
				return value;
			var plain = Activator.CreateInstance(value.GetType());
			CopyFields(value, plain, map);
			return plain;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var live = Engine.scene.Where(g => g.activeInHierarchy);
			return (typeof(T) == typeof(GameObject) ? live.Cast<Object>() : live.SelectMany(g => g.components)).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in components)
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
			Engine.scene.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		Component Attach(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type) => Attach(type);
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		// Calls the named method on every script of this object, public or not.
		public void SendMessage(string methodName, object value)
		{
			// A script without the method is skipped silently here. Unity by default logs an error
			// when no script receives the message.
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
		}

		// Active objects only; "Parent/Child" walks down from a root object.
		public static GameObject Find(string name)
		{
			var path = name.Split('/');
			var found = Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == path[0] && (path.Length == 1 || g.transform.parent == null));
			for (var i = 1; found != null && i < path.Length; i++)
				found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.activeSelf && g.name == path[i]);
			return found;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(name, transform.GetType()) { layer = layer, activeSelf = activeSelf };
			copy.transform.parentTransform = parent;
			parent?.children.Add(copy.transform);
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (var c in components)
				if (c != transform && !c.destroyed)
					map[c] = copy.Attach(c.GetType());
			foreach (var child in transform.children)
				child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public GUIText guiText => GetComponent<GUIText>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// Runs the routine up to its first yield now; `yield return null` resumes it next frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add((this, routine, Engine.frame));
		}

		public void StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	// A 2D transform: position and scale on x and y, rotation about z.
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;

		float angle => (parent == null ? 0 : parent.angle) + localEulerAngles.z;
		Vector2 scale => parent == null ? (Vector2)localScale : new Vector2(parent.scale.x * localScale.x, parent.scale.y * localScale.y);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				var (world, worldAngle) = (position, angle);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
				localEulerAngles.z += worldAngle - angle;
			}
		}

		public Vector3 position
		{
			get
			{
				if (parent == null)
					return localPosition;
				var p = Turn(new Vector2(localPosition.x * parent.scale.x, localPosition.y * parent.scale.y), parent.angle);
				var origin = parent.position;
				return new Vector3(origin.x + p.x, origin.y + p.y, origin.z + localPosition.z);
			}
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				var origin = parent.position;
				var p = Turn(new Vector2(value.x - origin.x, value.y - origin.y), -parent.angle);
				var s = parent.scale;
				localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, value.z - origin.z);
			}
		}

		public Vector3 eulerAngles => new Vector3(0, 0, ((angle % 360) + 360) % 360);
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void Translate(Vector3 translation) => position += (Vector3)Turn(translation, angle);
		public void Rotate(Vector3 eulers) => localEulerAngles.z += eulers.z;

		static Vector2 Turn(Vector2 v, float degrees)
		{
			var r = degrees * Math.PI / 180;
			return new Vector2((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)));
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
	}
}
