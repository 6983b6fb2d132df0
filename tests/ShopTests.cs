using System.Linq;
using Lantevan.Transport;
using UnityEngine;
using Xunit;

public class ShopTests : HostTest
{
	public ShopTests()
	{
		Scene.Build();
		Frames(1);
		Profile.cash = Profile.gold = 0;
		CutOffUtil.cutoffs = new float[] { 1, 1, 1, 1, 1, 1, 1, 1 };
		// Drops the calls made while building the scene, so Java() shows only the test's own.
		AndroidJavaObject.calls.Clear();
	}

	/// <summary>
	/// Delivers the code as the Java input box calls back, by message to GiftController.
	/// </summary>
	static void Submit(string code) { GameObject.Find("GiftController").SendMessage("InputBoxSubmit", code); }

	[Fact]
	public void Gift_codes_grant_cash_or_gold_and_unknown_codes_toast()
	{
		GiftController.INSTANCE.Show();
		Assert.Equal(new[] { "UnityPlayerActivity.runOnUiThread(runnable)", "com.lantevan.unityuiplugin.InputBox.Show(UnityPlayerActivity, GiftController)" }, Java());
		AdsTransport.codes["CASH"] = new Gift { type = 0, count = 500 };
		AdsTransport.codes["GOLD"] = new Gift { type = 1, count = 7 };
		// A gift of zero grants nothing and shows no new message, so the totals stay at 500 cash
		// and 7 gold.
		AdsTransport.codes["NONE"] = new Gift { type = 1, count = 0 };
		Submit("CASH");
		Assert.Equal("You got a gift: 500 cash!", MessageBox.INSTANCE.label.text);
		Submit("GOLD");
		Assert.Equal("You got a gift: 7 gold!", MessageBox.INSTANCE.label.text);
		// The pending gift is cleared once it is delivered.
		Assert.Null(AdsTransport.gift);
		Submit("NONE");
		Assert.Equal(500, Profile.cash);
		Assert.Equal(7, Profile.gold);
		Submit("WRONG");
		Assert.Null(AdsTransport.gift);
		// An unknown code toasts for five seconds instead of granting anything.
		Assert.Equal("com.lantevan.unityuiplugin.ToastUtil.Show(UnityPlayerActivity, can't get gift card from server, 5)", Java().Last());
	}

	static void Buy(ShopItemType item, bool paid = true)
	{
		if (paid) AndroidIab.TestPaysNextPurchase();
		IabController.INSTANCE.Purchase(item);
	}

	/// <summary>
	/// Formats each event as key, sum and comma-joined segmentation values. A missing sum prints as
	/// nothing, hence the double space in "iap_total  0-2".
	/// </summary>
	static string[] Events() { return Countly.Instance.events.Select(e => e.Key + " " + (float?)e.Sum + " " + string.Join(",", e.Segmentation.Values)).ToArray(); }

	[Fact]
	public void A_paid_purchase_is_checked_consumed_and_delivered_with_the_first_bonus_once()
	{
		string urls = "";
		// Records every URL asked for and accepts each order: the order is checked first, then
		// marked used.
		WWW.responder = url => { urls += url + "\n"; return "{\"result\":true}"; };
		// With this multiplier at 1.5, the purchase is expected to deliver 37500 cash before the
		// first-purchase bonus.
		CutOffUtil.cutoffs[0] = 1.5f;
		Profile.firstPurchasedRewarded = false;
		Profile.totalPurchased = 0;
		Profile.countlyIapRecord = 0;
		Profile.experience = 0;
		Profile.additional_count = new int[6];
		Profile.grenadeNum = Profile.bloodboxNum = 0;
		CrkProfile.currentMainStageIndex = 3;
		Buy(ShopItemType.CASH1);
		var json = "%7B%22orderId%22%3A%221%22%2C%22productId%22%3A%22ft_sod_cash_0%22%2C%22developerPayload%22%3A%22%22%7D/unsigned\n";
		Assert.Equal("http://pay.example:8181/buy/" + json + "http://pay.example:8181/used/" + json, urls);
		Assert.Equal(37500 + 10000, Profile.cash);
		Assert.Equal(50, Profile.gold);
		// The first-purchase bonus adds 3 each to the last three additional items and 10 grenades
		// and blood boxes together.
		Assert.Equal(new[] { 0, 0, 0, 3, 3, 3 }, Profile.additional_count);
		Assert.Equal(10, Profile.grenadeNum + Profile.bloodboxNum);
		Assert.StartsWith("Thanks for your first purchase: 37500 cash", MessageBox.INSTANCE.label.text);
		Assert.Equal(new[] { "IAP 1.99 cash_1.99", "iap_total  0-2", "iap_first  cash_1.99,1,2" }, Events());

		// Two more 50-gold buys pay no further bonus. The rising total reports the 2-10 range
		// once.
		Buy(ShopItemType.GOLD1);
		Buy(ShopItemType.GOLD1);
		Assert.Equal(50 + 50 + 50, Profile.gold);
		Assert.Equal("Thanks for your purchase: 50 gold!", MessageBox.INSTANCE.label.text);
		Assert.Equal(new[] { "iap_total  0-2", "iap_total  2-10" }, Events().Where(e => e.StartsWith("iap_total")));
		Assert.True(Profile.isPurchased);
		// Every order was consumed, so querying the inventory makes no further server request.
		Assert.DoesNotContain("www:", Output(IabController.INSTANCE.QueryInventory));
	}

	[Fact]
	public void A_total_that_jumps_a_spend_range_reports_the_range_it_lands_in_once()
	{
		WWW.responder = url => "{\"result\":true}";
		Profile.firstPurchasedRewarded = true;
		Profile.totalPurchased = 0;
		Profile.countlyIapRecord = 0;
		Buy(ShopItemType.CASH1);
		Buy(ShopItemType.CASH2);
		Buy(ShopItemType.GOLD1);
		// After the first buy the total is in 0-2. The next two buys jump past 2-10, and only
		// 10-20, where it lands, is reported.
		Assert.Equal(new[] { "iap_total  0-2", "iap_total  10-20" }, Events().Where(e => e.StartsWith("iap_total")));
	}

	[Fact]
	public void Nothing_is_bought_before_setup_when_cheating_unpaid_or_for_an_unknown_item()
	{
		// An unknown item is not sent to billing.
		Assert.DoesNotContain("billing", Output(() => Buy(ShopItemType.NORELOAD, false)));
		AndroidJavaObject.answers["com.lantevan.additional.CheckCheatUtil.checkCheat"] = true;
		// A positive cheat check stops the purchase before billing.
		Assert.DoesNotContain("billing", Output(() => Buy(ShopItemType.CASH1, false)));
		AndroidJavaObject.answers.Clear();
		// An unpaid purchase reaches billing and comes back cancelled.
		Assert.EndsWith("billing: buy ft_sod_cash_0, cancelled\n", Output(() => Buy(ShopItemType.CASH1, false)));
		AndroidIab.TestPaysNextPurchase();
		// A new controller that has not finished setup sends nothing to billing, even though the
		// next purchase would be paid.
		Assert.DoesNotContain("billing", Output(() => new GameObject("iab").AddComponent<IabController>().Purchase(ShopItemType.CASH1)));
		Assert.Equal(0, Profile.cash);
	}

	[Fact]
	public void Server_errors_and_refusals_toast_and_an_unconsumed_purchase_is_checked_again()
	{
		Profile.firstPurchasedRewarded = true;
		// With no responder set, the check fails to connect. The user sees the failure message and
		// a toast, and gold is not granted.
		Buy(ShopItemType.GOLD1);
		Assert.Equal("Purchase failed. Please try again later.", MessageBox.INSTANCE.label.text);
		Assert.EndsWith("ToastUtil.Show(UnityPlayerActivity, couldn't connect to host, 5)", Java().Last());
		WWW.responder = url => "{\"result\":false,\"message\":\"order refused\"}";
		// The unconsumed order is checked again on each inventory query: a refusal toasts the
		// server's message, and an acceptance delivers the 50 gold.
		IabController.INSTANCE.QueryInventory();
		Assert.EndsWith("ToastUtil.Show(UnityPlayerActivity, order refused, 5)", Java().Last());
		WWW.responder = url => "{\"result\":true}";
		IabController.INSTANCE.QueryInventory();
		Assert.Equal(50, Profile.gold);
	}

	[Fact]
	public void Kiip_rewards_add_cash_while_the_controller_is_enabled()
	{
		// A reward of 0 adds no cash, and a disabled controller ignores rewards.
		Kiip.rewards["level"] = 300;
		Kiip.rewards["none"] = 0;
		KiipController.INSTANCE.Show("level");
		Assert.Equal(300, Profile.cash);
		Assert.Equal("300", Menu.INSTANCE.topbar.cashLabel.text);
		Assert.EndsWith("Show(UnityPlayerActivity, Received 300 Union Bills. Congratulations!, 5)", Java().Last());
		KiipController.INSTANCE.Show("none");
		KiipController.INSTANCE.enabled = false;
		KiipController.INSTANCE.Show("level");
		Assert.Equal(300, Profile.cash);
	}

	[Fact]
	public void Mail_market_progress_dialog_and_device_info_go_through_the_java_side()
	{
		MailUtil.SendMail();
		MailUtil.OpenMarket();
		ProgressDialog.Show("Verifying", "Wait");
		ProgressDialog.Hide();
		Assert.Equal(new[] {
			"com.lantevan.additional.MailUtil.sendMailToGM(UnityPlayerActivity)",
			"com.lantevan.additional.RateUtil.OpenMarket(UnityPlayerActivity, com.lantevan.sod)",
			"com.lantevan.unityuiplugin.ProgressUtil.Show(UnityPlayerActivity, Verifying, Wait)",
			"com.lantevan.unityuiplugin.ProgressUtil.Hide()" }, Java());
		// Each Java lookup answers with the last segment of its own key, so the assert ties every
		// property to the call it makes.
		foreach (var key in new[] { "android.os.Build.MODEL", "android.os.Build.BRAND", "android.os.Build.MANUFACTURER", "com.lantevan.additional.AndroidSettings.getOSVersion", "com.lantevan.additional.AndroidSettings.getCarrier", "com.lantevan.additional.UuidUtil.getMyUUID" })
			AndroidJavaObject.answers[key] = key.Split('.').Last();
		Assert.Equal(new[] { "MODEL", "BRAND", "MANUFACTURER", "getOSVersion", "getCarrier", "getMyUUID" },
			new[] { AndroidSettings.MODEL, AndroidSettings.BRAND, AndroidSettings.MANUFACTURER, AndroidSettings.OSVersion, AndroidSettings.Carrier, AndroidSettings.uuid });
		// The UUID lookup is made last and passes the current activity.
		Assert.EndsWith("UuidUtil.getMyUUID(UnityPlayerActivity)", Java().Last());
	}
}
