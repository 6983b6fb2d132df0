/*
 * Covers the ad and sale settings. CutOffUtil parses a sale payload into a state and eight price
 * multipliers. The settings controller loads and fires its callback, and notifications are
 * cancelled and re-pushed as Java calls. CrkAdStrategy, FelAdController, CountlyController and the
 * banner, mini and push ad controllers each get cases too. The constructor resets the static sale,
 * settings and profile flags, since static state carries over between tests. Java() returns calls
 * as text, so many asserts compare exact call strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Heyzap;
using Lantevan.BannerAd;
using UnityEngine;
using Xunit;

public class AdTests : HostTest
{
	/// <summary>
	/// Dates are relative to today, so a sale from Day(-1) to Day(2) is running whenever the test
	/// executes.
	/// </summary>
	static string Day(int days) { return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd"); }

	/// <summary>
	/// Builds "sale;start;end" followed by eight multipliers: four of 1.5, three of 2 and a last of
	/// 3, which the sale-state test reads at index 7.
	/// </summary>
	static string Payload(int start, int end) { return "sale;" + Day(start) + ";" + Day(end) + ";1.5;1.5;1.5;1.5;2;2;2;3"; }

	public AdTests()
	{
		// Eight multipliers of 1, one per payload value, so a payload that is rejected leaves
		// index 7 at 1.
		CutOffUtil.cutoffs = new float[] { 1, 1, 1, 1, 1, 1, 1, 1 };
		CutOffUtil.state = CutOffUtil.ERROR;
		AdSettingController.isDone = false;
		Profile.notificationEnable = true;
		Profile.isPurchased = Profile.isTutorial = false;
	}

	[Theory]
	[InlineData(false, 0.5f)]
	[InlineData(true, 3.5f)]
	public void Ad_settings_load_then_set_the_sale_push_notifications_and_call_back_once(bool offline, float doneAt)
	{
		Scene.Build();
		FTAdGlobalSetting.customPayload = Payload(-1, 2);
		FTAdGlobalSetting.offline = offline;
		int ends = 0;
		AdSettingController.INSTANCE.loadEndDelegate = () => ends++;
		while (!AdSettingController.isDone) Engine.Frame(0.5f);
		// Frames advance 0.5 s until isDone, so Time.time stops at the first half-second mark
		// after loading finishes: 0.5 online and 3.5 offline.
		Near(doneAt, Time.time);
		// Five more frames show the load callback is not fired a second time.
		Frames(5);
		Assert.Equal(1, ends);
		Assert.Equal(CutOffUtil.DURING, CutOffUtil.state);
		// The running sale pushes the discount alarm with 1, the same day value the notification
		// test expects for DURING.
		Assert.Contains("com.lantevan.additional.DiscountNotificationManager.pushToAlarm(UnityPlayerActivity, 1)", Java());
	}

	/// <summary>
	/// Only DURING and LASTDAY rows take the payload's last multiplier, 3. BEFORE, PASSED and ERROR
	/// keep the reset value 1. An end date before the start date gives ERROR.
	/// </summary>
	[Theory]
	[InlineData(-1, 2, CutOffUtil.DURING, 3)]
	[InlineData(-3, 0, CutOffUtil.LASTDAY, 3)]
	[InlineData(2, 5, CutOffUtil.BEFORE, 1)]
	[InlineData(-5, -2, CutOffUtil.PASSED, 1)]
	[InlineData(3, 1, CutOffUtil.ERROR, 1)]
	public void Sale_state_and_multipliers_come_from_the_payload(int start, int end, int state, float last)
	{
		FTAdGlobalSetting.customPayload = Payload(start, end);
		CutOffUtil.init();
		Assert.Equal(state, CutOffUtil.state);
		Assert.Equal(last, CutOffUtil.cutoffs[7]);
		Assert.Equal(state == CutOffUtil.DURING || state == CutOffUtil.LASTDAY, CutOffUtil.isCutoff);
	}

	/// <summary>
	/// The first payload has only seven multipliers after the two dates. The second has eight, but
	/// its start date cannot be parsed.
	/// </summary>
	[Theory]
	[InlineData("sale;2020-01-01;2020-01-02;1;1;1;1;1;1;1")]
	[InlineData("sale;someday;2020-01-02;1;1;1;1;1;1;1;1")]
	public void A_short_or_unreadable_payload_is_an_error(string payload)
	{
		// Starting from DURING shows that init overwrites the state with ERROR rather than leaving
		// it unchanged.
		CutOffUtil.state = CutOffUtil.DURING;
		FTAdGlobalSetting.customPayload = payload;
		CutOffUtil.init();
		Assert.Equal(CutOffUtil.ERROR, CutOffUtil.state);
	}

	/// <summary>
	/// With the start three days ahead, BEFORE pushes 3, DURING 1 and LASTDAY 0. PASSED pushes no
	/// discount alarm. Disabled notifications skip both pushes but still cancel both alarms.
	/// </summary>
	[Theory]
	[InlineData(CutOffUtil.BEFORE, true, "3")]
	[InlineData(CutOffUtil.DURING, true, "1")]
	[InlineData(CutOffUtil.LASTDAY, true, "0")]
	[InlineData(CutOffUtil.PASSED, true, null)]
	[InlineData(CutOffUtil.DURING, false, null)]
	public void Notifications_are_cancelled_then_pushed_with_the_sale_day(int state, bool enabled, string day)
	{
		var n = Add<NotificaitonController>("notifications");
		CutOffUtil.state = state;
		CutOffUtil.startDate = DateTime.Today.AddDays(3);
		Profile.notificationEnable = enabled;
		n.PushAll();
		// Assert.Equal checks order too: daily bonus cancel, its push when enabled, discount
		// cancel, then the discount push.
		var calls = new List<string> { "com.lantevan.additional.DailyBonusNotificationManager.cancelAlarm(UnityPlayerActivity)" };
		if (enabled) calls.Add("com.lantevan.additional.DailyBonusNotificationManager.pushToAlarm(UnityPlayerActivity)");
		calls.Add("com.lantevan.additional.DiscountNotificationManager.cancelAlarm(UnityPlayerActivity)");
		if (day != null) calls.Add("com.lantevan.additional.DiscountNotificationManager.pushToAlarm(UnityPlayerActivity, " + day + ")");
		Assert.Equal(calls, Java());
	}

	[Fact]
	public void Banner_controller_shows_the_feature_ad_and_the_exit_dialog_or_the_quit_question()
	{
		Scene.Build();
		var banner = BannerAdController.INSTANCE;
		// With no games in the list, Show prints the feature ad, and Exit falls back to a message
		// box asking to quit.
		Assert.Equal("ads: feature ad\n", Output(() => banner.gameObject.SendMessage("Show")));
		Assert.Contains("ui: MessageBoxText = Are you sure to quit?", Output(banner.Exit));
		Assert.False(banner.isExitDialogShown);
		GameObject.Find("MessageBoxOK").SendMessage("OnClick");
		Assert.True(Engine.quit);

		// Once a game exists, Exit opens the exit dialog instead of the message box.
		FTBannerAdSource.icons.Add(new BannerAdSource { gameName = "Racer", icon = new Texture2D(10, 10) });
		banner.Exit();
		Assert.True(banner.isExitDialogShown);
		banner.HideExit();
		Assert.False(banner.isExitDialogShown);
	}

	/// <summary>
	/// Builds a day key as year × 366 + day of year, the form this test writes into
	/// CrkAdStrategy_Date. A daysAgo of 1 therefore means the previous key.
	/// </summary>
	static int DayKey() { var t = DateTime.Now; return t.Year * 366 + t.DayOfYear; }

	/// <summary>
	/// No saved data gives 4. One view saved a day ago refills to 4, since 1 + 4 is capped at 4.
	/// Two views saved today stay at 2.
	/// </summary>
	[Theory]
	[InlineData(false, 0, 0, 4)]
	[InlineData(true, 1, 1, 4)]
	[InlineData(true, 0, 2, 2)]
	public void Gold_video_views_refill_by_four_a_day_up_to_four(bool saved, int daysAgo, int views, int expected)
	{
		if (saved)
		{
			PlayerPrefs.SetInt("CrkAdStrategy_Date", DayKey() - daysAgo);
			PlayerPrefs.SetInt("CrkAdStrategy_Show_Num", views);
		}
		Add<CrkAdStrategy>("ads");
		Engine.Frame(0.02f);
		Assert.Contains("com.lantevan.video.CrkAdStrategy.OnINIT(UnityPlayerActivity)", Java());
		Assert.Equal(expected, PlayerPrefs.GetInt("CrkAdStrategy_Show_Num"));
	}

	[Fact]
	public void End_interstitial_shows_on_odd_calls_but_never_to_purchasers_or_in_the_tutorial()
	{
		var ads = Add<CrkAdStrategy>("ads");
		CrkAdStrategy.number = 0;
		// The static counter counts every call: calls 1 and 3 are odd and show. The fourth call,
		// made while purchased, returns false but still counts, so number ends at 4.
		Assert.Equal(new[] { true, false, true }, new[] { ads.ShowEndInterstitial(), ads.ShowEndInterstitial(), ads.ShowEndInterstitial() });
		Profile.isPurchased = true;
		Assert.False(ads.ShowEndInterstitial());
		Assert.Equal(4, CrkAdStrategy.number);
		Profile.isPurchased = false;
		Profile.isTutorial = true;
		Assert.False(ads.ShowEndInterstitial());
	}

	/// <summary>
	/// featureAdPer 1 picks the feature ad and 0 picks the Heyzap interstitial. Calling
	/// ShowFirstpageAd twice must still show it once.
	/// </summary>
	[Theory]
	[InlineData(1f, "ads: feature ad")]
	[InlineData(0f, "heyzap: interstitial")]
	public void First_page_ad_shows_once_eight_seconds_later(float featureAdPer, string shown)
	{
		Scene.Build();
		Frames(1);
		FTAdGlobalSetting.featureAdPer = featureAdPer;
		CrkAdStrategy.isFirstpageAdShown = false;
		CrkAdStrategy.INSTANCE.ShowFirstpageAd();
		CrkAdStrategy.INSTANCE.ShowFirstpageAd();
		// 79 frames of 0.1 s reach 7.9 s with nothing shown, then the next 30 frames cross the 8 s
		// mark. The filter drops the billing setup line printed meanwhile.
		Assert.Equal("", Output(() => Frames(79, 0.1f)).Replace("IAB setup succeed\n", ""));
		Assert.Equal(shown + "\n", Output(() => Frames(30, 0.1f)));
	}

	[Fact]
	public void A_watched_gold_video_grants_the_offered_gold_once_and_spends_a_view()
	{
		Scene.Build();
		Frames(1);
		Profile.gold = 0;
		UnityEngine.Random.seed = 3;
		CrkAdStrategy.INSTANCE.GamePlayVideo();
		var offer = Java().Last();
		// Takes the single digit before the closing parenthesis. This works only because the offer
		// is one digit, which the range check confirms.
		int gold = int.Parse(offer.Substring(offer.Length - 2, 1));
		Assert.Equal("com.lantevan.video.CrkAdStrategy.ShowVideoForGold(" + gold + ")", offer);
		Assert.InRange(gold, 2, 4);

		// A skipped video grants no gold.
		HZIncentivizedAd.skip = true;
		CrkAdStrategy.INSTANCE.ShowVideoForGold();
		Assert.Equal(0, Profile.gold);
		HZIncentivizedAd.skip = false;
		// Cleared first, so the later assert shows that a watched video sets it.
		Profile.todayVideoDailyTaskWatched = false;
		CrkAdStrategy.INSTANCE.ShowVideoForGold();
		Assert.Equal(gold, Profile.gold);
		Assert.Equal(gold.ToString(), Menu.INSTANCE.topbar.goldLabel.text);
		Assert.True(Profile.todayVideoDailyTaskWatched);
		// A fresh scene starts with 4 views. Only the watched video spends one; the skipped one
		// does not.
		Assert.Equal(3, PlayerPrefs.GetInt("CrkAdStrategy_Show_Num"));
		// Watching again grants nothing more: the offered gold is paid once.
		CrkAdStrategy.INSTANCE.ShowVideoForGold();
		Assert.Equal(gold, Profile.gold);

		// With no views left, GamePlayVideo makes no Java call at all.
		PlayerPrefs.SetInt("CrkAdStrategy_Show_Num", 0);
		AndroidJavaObject.calls.Clear();
		CrkAdStrategy.INSTANCE.GamePlayVideo();
		Assert.Empty(Java());
	}

	/// <summary>
	/// tapjoyPer 1 picks Tapjoy and 0 picks SponsorPay. Without a TapjoyController, SponsorPay is
	/// used even at 1. Either way a free_gold_click event is recorded and no Help object is left.
	/// </summary>
	[Theory]
	[InlineData(1f, true, "tapjoy: offerwall")]
	[InlineData(0f, true, "sponsorpay: offerwall")]
	[InlineData(1f, false, "sponsorpay: offerwall")]
	public void Offerwall_picks_tapjoy_or_sponsorpay_and_records_the_click(float tapjoyPer, bool tapjoy, string shown)
	{
		Scene.Build();
		if (!tapjoy) UnityEngine.Object.DestroyImmediate(TapjoyController.INSTANCE);
		FTAdGlobalSetting.tapjoyPer = tapjoyPer;
		var output = Output(FelAdController.ShowOfferwall);
		Assert.Equal(shown + "\ncountly: free_gold_click count=1\n", output);
		Assert.Null(GameObject.Find("Help"));
		// Requesting points asks both providers regardless of which one showed the offerwall.
		Assert.Equal("tapjoy: get points\nsponsorpay: request coins\n", Output(FelAdController.RequestOfferwallPoints));
	}

	[Fact]
	public void Play_time_is_saved_every_ten_seconds_and_each_bucket_reported_once()
	{
		Profile.gaTimeRecord = 0;
		Profile.totalGameTime = 0;
		Add<FelAdController>("fel");
		Assert.Equal("", Output(() => Frames(9, 1)));
		// The tenth one-second frame saves 10 s of play and reports the 0-5 bucket once.
		Assert.Equal("countly: play_time count=1 range=0-5\n", Output(() => Frames(1, 1)));
		Near(10, Profile.totalGameTime);
		// 25 minutes plus the next 10 s saved falls in the 20-30 bucket. The skipped 5-10 and
		// 10-20 buckets are reported in the same frame, each once.
		Profile.totalGameTime = 60 * 25;
		Assert.Equal("countly: play_time count=1 range=5-10\ncountly: play_time count=1 range=10-20\ncountly: play_time count=1 range=20-30\n", Output(() => Frames(10, 1)));
		Assert.Equal("", Output(() => Frames(10, 1)));
		// Four buckets have been reported in all, so the record stands at 4 and a further ten
		// seconds reports nothing.
		Assert.Equal(4, Profile.gaTimeRecord);
	}

	[Fact]
	public void Countly_events_post_once_with_their_sum_and_segmentation()
	{
		var seg = new Dictionary<string, string> { { "type", "a" } };
		CountlyController.recordEvent("plain");
		CountlyController.recordEvent("sum", 2.5);
		CountlyController.recordEvent("seg", seg);
		CountlyController.recordEvent("both", seg, 1.5);
		var events = Countly.Instance.events;
		Assert.Equal(new[] { "plain", "sum", "seg", "both" }, events.Select(e => e.Key));
		Assert.All(events, e => Assert.Equal(1, e.Count));
		// Each event is counted once. Sum stays null unless a sum was passed, and the segmentation
		// dictionary is stored as given.
		Assert.Equal(new double?[] { null, 2.5, null, 1.5 }, events.Select(e => e.Sum));
		Assert.Equal(new[] { null, null, seg, seg }, events.Select(e => e.Segmentation));
	}

	[Fact]
	public void Mini_ad_and_push_ad_choice()
	{
		Scene.Build();
		// Show returns false while there are no games; with one added it prints the mini ad.
		Assert.False(MiniAdController.INSTANCE.Show());
		FTBannerAdSource.icons.Add(new BannerAdSource { gameName = "Racer" });
		Assert.Equal("ads: mini ad\n", Output(() => GameObject.Find("MiniAdController").SendMessage("Show")));
		// The push ad callback receives the text "true", as a Java message would send it, and
		// turns FTPushAd.isEnable on.
		GameObject.Find("PushAdController").SendMessage("setUserEnableResult", "true");
		Assert.True(FTPushAd.isEnable);
	}
}
