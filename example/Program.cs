/*
 * Reads event lines from standard input, echoes each one, and runs it against the objects that
 * Scene.Build made. The loop ends when input runs out or Engine.quit is set. The first word of a
 * line picks the event; the rest either drives frames, touches and clicks, or fills the ad,
 * payload, gift and reward data that the game's controllers read. A bad number, an unknown word or
 * a missing field prints an error with the line number, and reading goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using Lantevan.BannerAd;
using Lantevan.Transport;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scene, then reads host events from standard input, one a line,
/// until Application.Quit or the end of input. See README.md for the event lines.
/// </summary>
public static class Program
{
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>"today", "today+3" or "today-1" in a payload become that date.</summary>
	static string Dates(string text)
	{
		// Each field separated by ';' that starts with today becomes a yyyy-MM-dd date: today+3
		// adds three days, today alone adds zero, and any other field passes through unchanged.
		return string.Join(";", text.Split(';').Select(field => !field.StartsWith("today") ? field
			: DateTime.Today.AddDays(field.Length == 5 ? 0 : int.Parse(field.Substring(5))).ToString("yyyy-MM-dd")));
	}

	static void Run(string[] w, string rest)
	{
		switch (w[0]) {
		case "frames":
			// Runs w[2] frames of w[1] seconds each, and stops early once a frame sets quit.
			for (int i = 0; i < int.Parse(w[2]) && !Engine.quit; i++) Engine.Frame(Number(w[1]));
			break;
		case "touch":
			var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true);
			// Sets a single touch for the next frame; the phase name is matched
			// case-insensitively.
			Input.touches = new[] { new Touch { fingerId = int.Parse(w[1]), phase = phase, position = new Vector2(Number(w[3]), Number(w[4])) } };
			Engine.Frame(0.02f);
			break;
		case "click":
			GUI.click = new Vector2(Number(w[1]), Number(w[2]));
			Engine.Frame(0.02f);
			break;
		case "message":
			var target = GameObject.Find(w[1]);
			if (target == null) throw new ArgumentException("no object " + w[1]);
			target.SendMessage(w[2], w.Length > 3 ? w[3] : null);
			break;
		case "drawn":
			foreach (var d in GUI.drawn) Console.WriteLine("drawn: " + d);
			break;
		case "game":
			FTBannerAdSource.icons.Add(new BannerAdSource { packageName = w[1], gameName = w[2], isBannerBar = w[3] == "banner", marketLink = "market://details?id=" + w[1], desc = string.Join(" ", w.Skip(4)), icon = new Texture2D(100, 100) { name = w[1] } });
			break;
		case "payload":
			FTAdGlobalSetting.customPayload = Dates(rest);
			break;
		case "gift":
			AdsTransport.codes[w[1]] = new Gift { type = int.Parse(w[2]), count = int.Parse(w[3]) };
			break;
		case "kiip":
			Kiip.rewards[w[1]] = int.Parse(w[2]);
			break;
		default:
			throw new ArgumentException("unknown event");
		}
	}

	public static void Main()
	{
		Scene.Build();
		string line;
		int number = 0;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			number++;
			line = line.Trim();
			// Blank lines and lines starting with # are skipped but still counted, so error
			// numbers match the input's lines.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				// rest drops the event word, so a payload keeps its own inner spaces.
				Run(w, line.Substring(w[0].Length).Trim());
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException) {
				Console.WriteLine("error: line " + number + ": " + e.Message);
			}
		}
		if (Engine.quit) Console.WriteLine("Quit");
	}
}
