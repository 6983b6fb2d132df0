// Stand-in for the Lantevan.BannerAd cross-promotion ad library (not the library): its ad server
// is not here, so the host fills the promoted games as the server would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lantevan.BannerAd
{
	public class BannerAdSource
	{
		public string gameName;
		public string desc;
		public string packageName;
		public string marketLink;
		public Texture2D icon;
		public bool isBannerBar;
	}

	public static class FTBannerAdSource
	{
		/// <summary>The promoted games, filled by the host.</summary>
		public static List<BannerAdSource> icons = new List<BannerAdSource>();
	}

	/// <summary>The ad settings that the ad server would send; the host sets them.</summary>
	public static class FTAdGlobalSetting
	{
		/// <summary>The ad GUI's design size.</summary>
		public static float gameSreenWidth = 800;
		public static float gameScreenHeight = 480;
		public static float rateX { get { return Screen.width / gameSreenWidth; } }
		public static float rateY { get { return Screen.height / gameScreenHeight; } }
		public static float featureAdPer = 0.5f;
		public static float tapjoyPer = 0.5f;
		public static string customPayload = "";
		public static bool isDone;

		/// <summary>Set by the host: the ad server does not answer, so the loads never end.</summary>
		public static bool offline;

		public static void LoadSetting() { isDone = !offline; }
	}

	public static class BannerAnalysisUtil
	{
		/// <summary>The packages whose banners were clicked.</summary>
		public static readonly List<string> clicks = new List<string>();

		public static void SubmitClickBanner(string packageName)
		{
			clicks.Add(packageName);
			Console.WriteLine("ads: banner click " + packageName);
		}
	}

	public static class GUISupport
	{
		public static void DrawTexture(Texture2D tex, float x, float y, float scale)
		{
			GUI.DrawTexture(new Rect(x, y, tex.width * scale, tex.height * scale), tex);
		}

		public static void DrawTextureMiddle(Texture2D tex, float midX, float midY, float scaleX, float scaleY)
		{
			DrawTextureMiddleWithSize(tex, midX, midY, tex.width * scaleX, tex.height * scaleY, 1);
		}

		public static void DrawTextureMiddleWithSize(Texture2D tex, float midX, float midY, float w, float h, float scale)
		{
			GUI.DrawTexture(new Rect(midX - w * scale / 2, midY - h * scale / 2, w * scale, h * scale), tex);
		}
	}

	/// <summary>A texture button that reports a click on it but leaves the click for the button
	/// drawn after it.</summary>
	public class GUIButton
	{
		public bool OnGUI(Texture2D normal, Texture2D pressed, float x, float y)
		{
			return GUI.Hit(GUI.Draw("Button", normal.name, new Rect(x, y, normal.width, normal.height)));
		}
	}

	public static class FTGameAdLoader
	{
		public static bool isDone;

		/// <summary>The promoted games are the ones the host put in FTBannerAdSource.icons.</summary>
		public static void StartLoad(int count) { isDone = !FTAdGlobalSetting.offline; }
	}

	public static class FTPushAd
	{
		public static bool isEnable;
	}
}

/// <summary>The feature ad, a full-screen promotion.</summary>
public class GameAdShow : MonoBehaviour
{
	public void Show() { Console.WriteLine("ads: feature ad"); }
}

/// <summary>A small ad; it has one when the ad server promotes a game.</summary>
public class MiniAd : MonoBehaviour
{
	public static MiniAd INSTANCE;

	void Awake() { INSTANCE = this; }

	public bool Show()
	{
		bool hasAd = Lantevan.BannerAd.FTBannerAdSource.icons.Count > 0;
		if (hasAd) Console.WriteLine("ads: mini ad");
		return hasAd;
	}
}
