// Stand-in for Unity's player loop (not Unity): the host calls Frame to run one frame of the
// scripts' life cycle and Reset to drop everything. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> all = new List<Component>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		/// <summary>Set by Application.Quit; the host ends the run when it sees it.</summary>
		public static bool quit { get; internal set; }

		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public int nextFrame;
			public float wakeAt;
		}

		/// <summary>Runs one frame: Start (once), Update, coroutines, LateUpdate and OnGUI for each
		/// enabled script of an active object, in the order they were added; then the frame's
		/// touches end.</summary>
		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds;
			Time.time += seconds;
			Time.realtimeSinceStartup += seconds;
			var list = all.ToArray();
			foreach (var c in list)
				if (c.onEnabled && !c.started && !c.destroyed) { c.started = true; Send(c, "Start"); }
			foreach (var c in list)
				if (c.onEnabled && c.started && !c.destroyed) Send(c, "Update");
			foreach (var r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeSelf) routines.Remove(r);
				else if (frame >= r.nextFrame && Time.time >= r.wakeAt && !Step(r)) routines.Remove(r);
			}
			foreach (var c in list)
				if (c.onEnabled && c.started && !c.destroyed) Send(c, "LateUpdate");
			GUI.BeginPass();
			foreach (var c in list)
				if (c.onEnabled && c.started && !c.destroyed) { GUI.matrix = Matrix4x4.identity; Send(c, "OnGUI"); }
			GUI.EndPass();
			Input.touches = new Touch[0];
		}

		/// <summary>Drops every object and the state that the stand-ins keep.</summary>
		public static void Reset()
		{
			foreach (var c in all) c.destroyed = true;
			foreach (var o in objects) o.destroyed = true;
			objects.Clear();
			all.Clear();
			routines.Clear();
			frame = 0;
			quit = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Screen.width = 800;
			Screen.height = 480;
			Input.touches = new Touch[0];
			PlayerPrefs.DeleteAll();
			GUI.BeginPass();
			GUI.click = null;
			AndroidJavaObject.calls.Clear();
			AndroidJavaObject.answers.Clear();
			Application.lastURL = null;
			WWW.responder = null;
			StubState.Reset();
		}

		/// <summary>Awake on the first activation, then OnEnable or OnDisable whenever the object's
		/// active state and the script's enabled state change what is wanted.</summary>
		internal static void Refresh(Component c)
		{
			if (c.destroyed) return;
			if (!c.awoken)
			{
				if (!c.gameObject.activeSelf) return;
				c.awoken = true;
				Send(c, "Awake");
				if (c.destroyed) return;
			}
			bool want = c.gameObject.activeSelf && (!(c is Behaviour b) || b.enabled);
			if (want == c.onEnabled) return;
			c.onEnabled = want;
			Send(c, want ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (var c in go.components.ToArray()) Destroy(c);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
				if (c.awoken) Send(c, "OnDestroy");
				c.gameObject.components.Remove(c);
				all.Remove(c);
			}
			o.destroyed = true;
		}

		/// <summary>Calls a script's message method, if it has one, as Unity does.</summary>
		internal static void Send(object o, string message)
		{
			var key = (o.GetType(), message);
			if (!messages.TryGetValue(key, out var m))
			{
				for (var t = o.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(message, Flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m != null) Call(o, m, null);
		}

		/// <summary>A callback that throws is printed, as Unity's console does, and the caller goes on.</summary>
		internal static void Call(object o, MethodInfo m, object[] args)
		{
			try
			{
				var r = m.Invoke(m.IsStatic ? null : o, args);
				if (r is IEnumerator e && o is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e)
			{
				Print(e.InnerException);
			}
		}

		static void Print(Exception e) { Console.WriteLine(e.GetType().FullName + ": " + e.Message); }

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(e);
			if (Step(r)) routines.Add(r);
		}

		/// <summary>Runs a coroutine to its next wait; false when it has ended. A yielded WWW is
		/// already done and a yielded IEnumerator runs first; anything else waits a frame.</summary>
		static bool Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				var top = r.stack.Peek();
				try
				{
					if (!top.MoveNext()) { r.stack.Pop(); continue; }
				}
				catch (Exception e)
				{
					Print(e);
					return false;
				}
				if (top.Current is IEnumerator inner) { r.stack.Push(inner); continue; }
				if (top.Current is WWW) continue;
				if (top.Current is WaitForSeconds w) r.wakeAt = Time.time + w.seconds;
				r.nextFrame = frame + 1;
				return true;
			}
			return false;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
