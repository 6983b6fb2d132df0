// Stand-in for Unity's Android bridge and the Java side behind it (not Unity, no Java): every call
// is printed as "java: Class.method(args)" and kept; it answers what the host set for that
// Class.method, else the default. UnityPlayer.currentActivity is an activity whose runOnUiThread
// runs the runnable at once, and URLEncoder.encode form-encodes as Java does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		/// <summary>Every call made, as printed.</summary>
		public static readonly List<string> calls = new List<string>();

		/// <summary>The device's answers by "Class.method", set by the host.</summary>
		public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		object Invoke(string method, object[] args)
		{
			var call = className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a is Delegate ? "runnable" : a)) + ")";
			calls.Add(call);
			Console.WriteLine("java: " + call);
			if (method == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
			if (className == "com.unity3d.player.UnityPlayer" && method == "currentActivity") return new AndroidJavaObject("UnityPlayerActivity");
			if (className == "java.net.URLEncoder" && method == "encode") return Encode((string)args[0]);
			return answers.TryGetValue(className + "." + method, out var answer) ? answer : null;
		}

		static string Encode(string text)
		{
			var sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(text))
			{
				if (char.IsAsciiLetterOrDigit((char)b) || ".-*_".IndexOf((char)b) >= 0) sb.Append((char)b);
				else if (b == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		static T As<T>(object o) { return o is T t ? t : default(T); }

		public void Call(string method, params object[] args) { Invoke(method, args); }
		public void CallStatic(string method, params object[] args) { Invoke(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return As<T>(Invoke(method, args)); }
		public T GetStatic<T>(string field) { return As<T>(Invoke(field, new object[0])); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>The game's servers are not here: the host's responder answers a URL with text;
	/// with none, or no answer, the request fails.</summary>
	public class WWW
	{
		public static Func<string, string> responder;

		public WWW(string url)
		{
			Console.WriteLine("www: " + url);
			text = responder == null ? null : responder(url);
			if (text == null) error = "couldn't connect to host";
		}

		public string text { get; private set; }
		public string error { get; private set; }
	}
}
