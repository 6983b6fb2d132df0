// Part of the stand-ins, not of the game: clears the state that the SDK stand-ins keep, for
// Engine.Reset.
using Lantevan.BannerAd;

namespace UnityEngine
{
	static class StubState
	{
		internal static void Reset()
		{
			FTBannerAdSource.icons.Clear();
			BannerAnalysisUtil.clicks.Clear();
			FTAdGlobalSetting.featureAdPer = FTAdGlobalSetting.tapjoyPer = 0.5f;
			FTAdGlobalSetting.customPayload = "";
			FTAdGlobalSetting.isDone = FTAdGlobalSetting.offline = FTGameAdLoader.isDone = FTPushAd.isEnable = false;
			Lantevan.Transport.AdsTransport.codes.Clear();
			Lantevan.Transport.AdsTransport.gift = null;
			Countly.Instance.events.Clear();
			Heyzap.HZIncentivizedAd.Reset();
			Kiip.Reset();
			AndroidIab.Reset();
		}
	}
}
