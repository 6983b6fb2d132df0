using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine and plays the host's part through it.</summary>
public abstract class HostTest
{
	/// <summary>Quits the previous test's run, as the app would, so its touches end too.</summary>
	protected HostTest()
	{
		Application.Quit();
		Engine.Reset();
	}

	protected static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	/// <summary>Sets a serialized field, as Unity does when it loads an asset or a scene.</summary>
	protected static void Set(object o, string field, object value)
	{
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
	}

	/// <summary>What the code prints while the action runs.</summary>
	protected static string Output(Action action)
	{
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { action(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	protected static void Frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(seconds);
	}

	protected static string[] Drawn() { return GUI.drawn.Select(d => d.text).ToArray(); }

	/// <summary>Clicks the centre of the nth button drawn with that text, then runs a frame.</summary>
	protected static void Click(string text, int nth = 0)
	{
		var r = GUI.drawn.Where(d => d.kind == "Button" && d.text == text).ElementAt(nth).rect;
		GUI.click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		Engine.Frame(0.02f);
	}

	/// <summary>The Java calls made, without the lookups of the current activity.</summary>
	protected static string[] Java() { return AndroidJavaObject.calls.Where(c => !c.EndsWith("currentActivity()")).ToArray(); }

	protected static void Near(float expected, float actual) { Assert.Equal(expected, actual, 3); }
	protected static void Near(float x, float y, Vector3 v) { Near(x, v.x); Near(y, v.y); }
}
