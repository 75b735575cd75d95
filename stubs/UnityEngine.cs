// Stand-in for the Unity engine, which cannot run here: objects, components, the behaviour
// lifecycle and a frame step, with only the members that the game calls. Nothing renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// A Texture gives a copy; a GameObject a copy of itself with its components and children, whose
		/// references to anything in the tree, buttons' handlers too, point into the copy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go == null)
				return (Object)original.MemberwiseClone();
			Dictionary<object, object> copies = new Dictionary<object, object>();
			GameObject copy = Copy(go, copies);
			foreach (Component c in copies.Values.OfType<Component>().ToList())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), copies));
			if (copy.activeInHierarchy)
				copy.Activate();
			return copy;
		}

		/// <summary>The copy of a tree, not yet awake: Instantiate activates it once, as a whole.</summary>
		static GameObject Copy(GameObject go, Dictionary<object, object> copies)
		{
			// Copies keep their names, whereas Unity appends "(Clone)" to the top copy's name;
			// Scene's paths rely on the unchanged names.
			GameObject copy = new GameObject(go.name);
			copies[go] = copy;
			copies[go.transform] = copy.transform;
			copy.activeSelf = go.activeSelf;
			foreach (Component c in go.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour m)
					m.awoken = m.started = false;
				copy.components.Add(clone);
				copies[c] = clone;
			}
			copy.transform.localScale = go.transform.localScale;
			foreach (Transform child in go.transform.children)
				Copy(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>The copy of a value: arrays and the variables that a handler captured are copied through.</summary>
		static object Remap(object value, Dictionary<object, object> copies)
		{
			object copy;
			if (value == null)
				return null;
			if (copies.TryGetValue(value, out copy))
				return copy;
			Delegate handler = value as Delegate;
			if (handler != null && handler.Target != null)
				return Delegate.CreateDelegate(handler.GetType(), Remap(handler.Target, copies), handler.Method);
			Object[] array = value as Object[];
			if (array == null && !value.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false))
				return value;
			copy = array != null ? array.Clone() : typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			copies[value] = copy;
			if (array != null)
				for (int i = 0; i < array.Length; i++)
					((Object[])copy)[i] = (Object)Remap(array[i], copies);
			else
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, Remap(f.GetValue(value), copies));
			return copy;
		}

		/// <summary>A GameObject leaves its parent at once, so childCount drops at once.</summary>
		public static void DestroyImmediate(Object obj)
		{
			// A component passed in is ignored here, whereas Unity destroys it. OnDisable and
			// OnDestroy are not called either, as they are in Unity.
			GameObject go = obj as GameObject;
			if (go == null)
				return;
			go.transform.parent = null;
			go.Forget();
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	/// <summary>The frame loop: pending Starts, the clock and the Invokes that fall due.</summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		public static float time;

		public static void Reset()
		{
			objects.Clear();
			starting.Clear();
			invokes.Clear();
			time = 0;
		}

		public static void Step(float seconds)
		{
			MonoBehaviour next;
			while ((next = starting.FirstOrDefault(b => b.gameObject.activeInHierarchy)) != null)
			{
				starting.Remove(next);
				next.started = true;
				Call(next, "Start");
			}
			time += seconds;
			foreach (var due in invokes.Where(x => x.Item3 <= time).ToList())
			{
				invokes.Remove(due);
				Call(due.Item1, due.Item2);
			}
		}

		/// <summary>Calls the named method, private ones too, with the value if it takes one.</summary>
		internal static void Call(object target, string method, object value = null)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
		internal virtual void Enable() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Nothing here reads enabled. OnEnable still runs for a disabled behaviour, and setting
		/// enabled to false calls no OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string method, float seconds)
		{
			Engine.invokes.Add(Tuple.Create(this, method, Engine.time + seconds));
		}

		internal override void Enable()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			Engine.Call(this, "OnEnable");
			if (!started && !Engine.starting.Contains(this))
				Engine.starting.Add(this);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				c.Enable();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Awake, OnEnable and a pending Start for each behaviour that becomes active in the hierarchy.</summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			// Deactivating calls no OnDisable here, unlike Unity; only becoming active in the
			// hierarchy calls anything.
			activeSelf = value;
			if (!was && activeInHierarchy)
				Activate();
		}

		internal void Activate()
		{
			foreach (Component c in components.ToList())
				c.Enable();
			foreach (Transform child in transform.children.ToList())
				if (child.gameObject.activeSelf)
					child.gameObject.Activate();
		}

		internal void Forget()
		{
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Forget();
		}

		public void SendMessage(string method, object value = null)
		{
			foreach (Component c in components.ToList())
				Engine.Call(c, method, value);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localScale = Vector3.one, localPosition, localEulerAngles;
		public Quaternion localRotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public static class Resources
	{
		/// <summary>The file path.png in the Resources folder beside the program, as an asset named after the file.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			// Any PNG found becomes an empty Texture2D named after the file, and a T that
			// Texture2D is not gives null. Unity loads assets of any type from its Resources
			// folders.
			return File.Exists(file) ? new Texture2D { name = Path.GetFileName(path) } as T : null;
		}

		public static void UnloadUnusedAssets() { }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3(); } }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address where Unity would open it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url + " (no browser here)"); }
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Debug.Log("Sound plays: " + gameObject.name); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { Debug.Log("Particles play: " + gameObject.name); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
