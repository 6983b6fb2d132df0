using UnityEngine;

/// <summary>
/// The SponsorPay offerwall.
/// </summary>
public class SponsorPayController : MonoBehaviour
{
	public static SponsorPayController INSTANCE = null;

	void Awake()
	{
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Show()
	{
		SponsorPayPlugin.LaunchOfferWall();
	}

	/// <summary>
	/// Asks the offerwall for the coins earned since the last request.
	/// </summary>
	public void requestNewCoins()
	{
		SponsorPayPlugin.RequestNewCoins();
	}
}
