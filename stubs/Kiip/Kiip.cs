// Stand-in for the Kiip rewards SDK (not the SDK): a saved moment that the host gave a reward
// raises the content event with it.
using System;
using System.Collections.Generic;

public static class Kiip
{
	public class Content
	{
		public int quantity;
	}

	/// <summary>The reward of each moment, set by the host.</summary>
	public static readonly Dictionary<string, int> rewards = new Dictionary<string, int>();

	public static event Action<Content> onContentEvent;

	public static void saveMoment(string momentId)
	{
		Console.WriteLine("kiip: moment " + momentId);
		if (rewards.TryGetValue(momentId, out var quantity) && onContentEvent != null)
			onContentEvent(new Content { quantity = quantity });
	}

	internal static void Reset()
	{
		rewards.Clear();
		onContentEvent = null;
	}
}
