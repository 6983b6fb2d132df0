// Stand-in for Unity's object model (not Unity): GameObjects, their components and the
// messages that Unity sends to scripts. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Alive(Object o) { return !(o is null) && !o.destroyed; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void DestroyImmediate(Object o) { Engine.Destroy(o); }
		/// <summary>
		/// Does nothing here; Unity keeps the object alive through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.all.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeSelf).ToArray<Object>();
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object Instantiate(Object original)
		{
			// Only a Mesh can be copied here: any other object throws an InvalidCastException,
			// unlike Unity, which clones any object.
			var m = (Mesh)original;
			return new Mesh { vertices = (Vector3[])m.vertices.Clone(), uv = (Vector2[])m.uv.Clone(), colors = (Color[])m.colors.Clone(), triangles = (int[])m.triangles.Clone() };
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeSelf { get { return _active; } }
		public bool active { get { return _active; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			foreach (var c in components.ToArray()) Engine.Refresh(c);
		}

		/// <summary>Adds the components that [RequireComponent] names first, then calls Reset,
		/// Awake and OnEnable as Unity does.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in r.types)
					if (GetComponent(t) == null) AddComponent(t);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.all.Add(c);
			// Reset is sent on every AddComponent here, unlike Unity, which sends it only in the
			// editor.
			Engine.Send(c, "Reset");
			Engine.Refresh(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>
		/// Matches the whole name only, unlike Unity, which also takes a path such as
		/// "Parent/Child".
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeSelf); }

		/// <summary>Calls the named method on every script of this object, as NGUI and the Java
		/// side's UnitySendMessage do; a text argument is converted to the parameter's type.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				var m = c.GetType().GetMethods(Engine.Flags | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1));
				if (m == null) continue;
				received = true;
				object[] args = null;
				if (value != null)
				{
					var p = m.GetParameters()[0].ParameterType;
					args = new[] { value is string s && p != typeof(string) ? (p.IsEnum ? Enum.Parse(p, s) : Convert.ChangeType(s, p, System.Globalization.CultureInfo.InvariantCulture)) : value };
				}
				Engine.Call(c, m, args);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal bool awoken, onEnabled, started;

		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; Engine.Refresh(this); } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine(methodName, null); }

		public void StartCoroutine(string methodName, object value)
		{
			var m = GetType().GetMethod(methodName, Engine.Flags);
			StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
		}
	}

	/// <summary>No parenting here, so the lossy scale is the local scale.</summary>
	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 lossyScale { get { return localScale; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>An orthographic camera: the screen's centre is the camera's position, and one pixel
	/// is 2 x orthographicSize / Screen.height world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			var o = new T();
			Engine.Send(o, "Awake");
			Engine.Send(o, "OnEnable");
			return o;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("audio: " + clip.name); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(params Type[] types) { this.types = types; }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
