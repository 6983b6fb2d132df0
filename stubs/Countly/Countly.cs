// Stand-in for the Countly analytics SDK (not the SDK): each event is printed and kept.
using System;
using System.Collections.Generic;
using System.Linq;

public class CountlyEvent
{
	public string Key;
	public int Count;
	public double? Sum;
	public Dictionary<string, string> Segmentation;
}

public class Countly
{
	public static readonly Countly Instance = new Countly();
	public readonly List<CountlyEvent> events = new List<CountlyEvent>();

	public void PostEvent(CountlyEvent e)
	{
		events.Add(e);
		var seg = e.Segmentation == null ? "" : " " + string.Join(" ", e.Segmentation.Select(p => p.Key + "=" + p.Value));
		Console.WriteLine("countly: " + e.Key + " count=" + e.Count + (e.Sum.HasValue ? " sum=" + e.Sum : "") + seg);
	}
}
