// Stand-ins for the Tapjoy and SponsorPay offerwall SDKs (not the SDKs): each call is printed.
using System;

public static class TapjoyPlugin
{
	public static void GetTapPoints() { Console.WriteLine("tapjoy: get points"); }
	public static void ShowOffers() { Console.WriteLine("tapjoy: offerwall"); }
}

public static class SponsorPayPlugin
{
	public static void LaunchOfferWall() { Console.WriteLine("sponsorpay: offerwall"); }
	public static void RequestNewCoins() { Console.WriteLine("sponsorpay: request coins"); }
}
