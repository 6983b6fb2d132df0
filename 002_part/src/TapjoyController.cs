/*
 * Registers itself as INSTANCE in Awake and stays alive across scene loads; Show opens Tapjoy's
 * offers.
 */
using UnityEngine;

/// <summary>
/// The Tapjoy offerwall.
/// </summary>
public class TapjoyController : MonoBehaviour
{
	public static TapjoyController INSTANCE = null;

	void Awake()
	{
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Show()
	{
		TapjoyPlugin.ShowOffers();
	}
}
