// Stand-in for the Heyzap ads SDK (not the SDK): no ads are fetched; an incentivized video plays
// at once and tells the listener whether it was watched to the end.
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { Console.WriteLine("heyzap: start"); }
	}

	public static class HZVideoAd
	{
		public static void Fetch() { Console.WriteLine("heyzap: fetch video"); }
	}

	public static class HZInterstitialAd
	{
		public static void Show() { Console.WriteLine("heyzap: interstitial"); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		static AdDisplayListener listener;

		/// <summary>Set by the host: the viewer skips the videos.</summary>
		public static bool skip;

		public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
		public static bool IsAvailable() { return true; }

		public static void Show()
		{
			Console.WriteLine("heyzap: incentivized video" + (skip ? ", skipped" : ""));
			if (listener != null) listener(skip ? "incentivized_result_incomplete" : "incentivized_result_complete", "");
		}

		internal static void Reset()
		{
			listener = null;
			skip = false;
		}
	}
}
