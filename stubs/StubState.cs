// Part of the stand-ins, not of the game: clears the state that the SDK stand-ins keep, for
// Engine.Reset.
namespace UnityEngine
{
	static class StubState
	{
		internal static void Reset()
		{
			Lantevan.BannerAd.FTBannerAdSource.icons.Clear();
			Lantevan.BannerAd.BannerAnalysisUtil.clicks.Clear();
		}
	}
}
