/*
 * Runs in-app purchases on Android. Init sets up billing, and only a successful setup lets
 * Purchase start a flow. After a successful purchase, S2SVerifyPurchase sends the order JSON and
 * signature to the payment server. On a positive reply the purchase is consumed, S2SVerifyConsume
 * reports the consumption to the server, and only after that second approval does ConsumeFinished
 * grant cash or gold, update Profile and record analytics. QueryInventory restarts the chain for
 * an owned purchase that was never consumed, and getProductID and getItemType map between
 * ShopItemType and product IDs in both directions.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using LitJson;

/// <summary>
/// Persistent singleton: Awake stores the instance in INSTANCE and keeps the object across scene
/// loads.
/// </summary>
public class IabController :MonoBehaviour {

    private const string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    const string ssUrl = "http://pay.example:8181/";
		
	public static IabController INSTANCE;

	/// <summary>
	/// Set only by the setup callback when setup succeeds; until then Purchase returns without
	/// doing anything.
	/// </summary>
	bool _inited = false;

	AndroidJavaObject _currentActivity;

	/// <summary>
	/// Fetches the Unity player activity through JNI on first use and caches it, since the native
	/// cheat check takes it as an argument.
	/// </summary>
	private AndroidJavaObject currentActivity {
		get {
			if (_currentActivity == null) {
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				_currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return _currentActivity;
		}
	}

	AndroidJavaClass _checkCheatUtil = null;

	private AndroidJavaClass checkCheatUtil {
		get {
			if (_checkCheatUtil == null) {
				_checkCheatUtil = new AndroidJavaClass("com.lantevan.additional.CheckCheatUtil");
			}
			return _checkCheatUtil;
		}
	}

    /// <summary>
    /// Reports what the native checkCheat call returns for the current activity; Purchase refuses
    /// to start while it is true.
    /// </summary>
    bool isCheat {
        get {
            if (checkCheatUtil != null) {
                return checkCheatUtil.CallStatic<bool>("checkCheat", currentActivity);
            }
            return false;
        }
    }

	AndroidJavaClass _urlEncoder = null;

	private AndroidJavaClass urlEncode {
		get {
			if (_urlEncoder == null) {
				_urlEncoder = new AndroidJavaClass("java.net.URLEncoder");
			}
			return _urlEncoder;
		}
	}

	/// <summary>
	/// URL-encodes as UTF-8 with java.net.URLEncoder so the order JSON and signature can sit in URL
	/// path segments; for example a space becomes '+' and '/' becomes %2F.
	/// </summary>
	public string encode(string str) {
		if (urlEncode == null) {
			return str;
		}
		return urlEncode.CallStatic<string>("encode", str, "UTF-8");
	}

	void Awake() {
		INSTANCE = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start() {
		Init();
	}

    /// <summary>
    /// StartSetup answers asynchronously, so _inited stays false until its callback reports
    /// success.
    /// </summary>
    void Init() {
        AndroidIab.EnableDebug(true, "IAB");
        AndroidIab.Init(publicKey);

        AndroidIab.EnableDebug(true, "Unity");

        AndroidIab.StartSetup(result =>
        {
            if (result.isSuccess)
            {
                Debug.Log("IAB setup succeed");
                _inited = true;
            }
            else
            {
                Debug.Log("IAB setup fail response : " + result.ToString());
            }
        });
    }

	/// <summary>
	/// Does nothing before setup completes, while the cheat check is true, or for a type with no
	/// product ID.
	/// </summary>
	public void Purchase(ShopItemType type) {
		if (!_inited || isCheat) {
			return ;
		}
		
		String pid = getProductID (type);
		if (pid.Length == 0) {
			return ;
		}
		// The request code is 1000 plus the enum value, so a type whose value is 3 gives 1003.
		int code = 1000+(int)type;
		AndroidIab.LaunchPurchaseFlow(pid, code,
		                              (result, pur) => {
			if (!result.isSuccess)
				return;
			
			ShopItemType itemType = getItemType(pur.GetSku());
			
			// Unknown SKUs map to NORELOAD and are dropped here, except for the one literal SKU,
			// which still goes on to verification.
			if (itemType == ShopItemType.NORELOAD && !pur.GetSku().Equals("com.lantevan.sod")) {
				return;
			}

			// The coroutine is started by its name as a string, so the string must match the
			// method name exactly.
			StartCoroutine("S2SVerifyPurchase", pur);
		},
		                              AndroidSettings.uuid);
	}

    /// <summary>
    /// Runs only after the server accepted the purchase; if the consume fails, the purchase stays
    /// owned, where QueryInventory can find it again.
    /// </summary>
    void Consume(Purchase purchase) {
		AndroidIab.ConsumeAsync(purchase, (pur, result) => {
			if (!result.isSuccess)
				return;
			
			ShopItemType itemType = getItemType(pur.GetSku());

			if (itemType == ShopItemType.NORELOAD && !pur.GetSku().Equals("com.lantevan.sod")) {
				return;
			}

			StartCoroutine("S2SVerifyConsume", purchase);
		});
	}

	/// <summary>
	/// Sends the encoded order JSON and signature to the server's buy path and waits for the reply
	/// while a progress dialog is shown.
	/// </summary>
	IEnumerator S2SVerifyPurchase(Purchase pur) {

		ProgressDialog.Show("Verifying", "Conecting to Google Play Server...");

		string sd = encode(pur.GetOriginalJson());
		string st = encode(pur.GetSignature());
		string url =  "http://pay.example:8181/buy/" + sd + "/" + st;
		var www = new WWW(url);
		yield return www;

		// The dialog is hidden before any branch, so neither an error nor a reply leaves it on
		// screen.
		ProgressDialog.Hide();

		// On a transport error the purchase-failed message box and the error text are shown, and
		// the purchase is left unconsumed.
		if (www.error != null) {
			MessageBox.INSTANCE.Show((int) MBID.IAB_BUY_FAIL, 0, 0, 0);
			Toast.Show(www.error,5);
		} else {
			// The reply must be JSON that maps onto S2SResult, e.g. {"result":true,"message":""};
			// true moves on to consuming, false shows the message.
			S2SResult data = JsonMapper.ToObject<S2SResult>(www.text);
			if (data == null) {
				Toast.Show("Verify Failed!", 5);
				yield break;
			}
			
			if (data.result) {
				Consume(pur);
			} else {
				Toast.Show(data.message, 5);
			}
		}
	}

	/// <summary>
	/// Second server round trip, to the used path, made after the billing consume succeeded; only a
	/// positive answer here grants the goods.
	/// </summary>
	IEnumerator S2SVerifyConsume(Purchase pur) {

		ProgressDialog.Show("Verifying", "Conecting to Game Server...");

		string sd = encode(pur.GetOriginalJson());
		string st = encode(pur.GetSignature());
		string url =  "http://pay.example:8181/used/" + sd + "/" + st;
		var www = new WWW(url);
		yield return www;
		
		ProgressDialog.Hide();

		if (www.error != null) {
			MessageBox.INSTANCE.Show((int) MBID.IAB_BUY_FAIL, 0, 0, 0);
			Toast.Show(www.error,5);
		} else {
			S2SResult data = JsonMapper.ToObject<S2SResult>(www.text);
			if (data == null) {
				Toast.Show("Verify Failed!", 5);
				yield break;
			}

			if (data.result) {
				// The shop type is derived again from the SKU, so ConsumeFinished credits the
				// product that was actually bought.
				ShopItemType itemType = getItemType(pur.GetSku());
				ConsumeFinished(itemType);
			} else {
				Toast.Show(data.message, 5);
			}
		}
	}

    /// <summary>
    /// Walks the enum values from CASH1 through GOLD4 and restarts verification for the first owned
    /// purchase only; the return ends the loop, so any other owned purchases wait for a later call.
    /// </summary>
    public void QueryInventory() {
        AndroidIab.QueryInventoryAsync((result, inventory) => {
            if (!result.isSuccess)
                return;

            for (int i = (int) ShopItemType.CASH1; i <= (int)ShopItemType.GOLD4; i++) {
				Purchase purchase = inventory.GetPurchase(getProductID((ShopItemType)i));
                if (purchase != null) {
                    StartCoroutine("S2SVerifyPurchase", purchase);
                    return;
                }
            }
        });
    }

	/// <summary>
	/// Grants the goods after both server checks. It marks the profile as purchased, picks amount
	/// and price per type, records analytics and the lifetime spend bucket, then credits cash or
	/// gold.
	/// </summary>
	private void ConsumeFinished(ShopItemType type) {
		Profile.isPurchased = true;
		Profile.UpdateOthers ();

		int itemType = 0;
		int count = 0;
		float price = 0.0f;
        string recordType = string.Empty;
        string recordGa = string.Empty;

		switch (type) {
		case ShopItemType.CASH1: 
			itemType = 0;
			count = 25000;
            // The base amount is scaled by the matching discount factor, with 0.1 added before
            // truncation to absorb float error; with a factor of 1.5, 25000 gives 37500, and a
            // product of 37499.98 still truncates to 37500.
            count = (int)(count * CutOffUtil.cutoffs[0] + 0.1f);
			price = 1.99f; 
            recordType = "cash_1.99";
            recordGa = "buy_cash_199";
            break;
		case ShopItemType.CASH2: 
			itemType = 0;
			count = 150000;
            count = (int)(count * CutOffUtil.cutoffs[1] + 0.1f);
			price = 9.99f; 
            recordType = "cash_9.99";
            recordGa = "buy_cash_999";
			break;
		case ShopItemType.CASH3: 
			itemType = 0;
			count = 350000;
            count = (int)(count * CutOffUtil.cutoffs[2] + 0.1f);
			price = 19.99f; 
            recordType = "cash_19.99";
            recordGa = "buy_cash_1999";
			break;
		case ShopItemType.CASH4: 
			itemType = 0;
			count = 1000000;
            count = (int)(count * CutOffUtil.cutoffs[3] + 0.1f);
			price = 49.99f; 
            recordType = "cash_49.99";
            recordGa = "buy_cash_4999";
			break;
		case ShopItemType.GOLD1: 
			itemType = 1;	
			count = 50;	
            count = (int)(count * CutOffUtil.cutoffs[4] + 0.1f);
			price = 1.99f; 
            recordType = "gold_1.99";
            recordGa = "buy_gold_199";
			break;
		case ShopItemType.GOLD2: 
			itemType = 1;	
			count = 300;	
            count = (int)(count * CutOffUtil.cutoffs[5] + 0.1f);
			price = 9.99f; 
            recordType = "gold_9.99";
            recordGa = "buy_gold_999";
			break;
		case ShopItemType.GOLD3: 
			itemType = 1;	
			count = 700;	
            count = (int)(count * CutOffUtil.cutoffs[6] + 0.1f);
			price = 19.99f; 
            recordType = "gold_19.99";
            recordGa = "buy_gold_1999";
			break;
		case ShopItemType.GOLD4: 
			itemType = 1;	
			count = 2000;	
            count = (int)(count * CutOffUtil.cutoffs[7] + 0.1f);
			price = 49.99f; 
            recordType = "gold_49.99";
            recordGa = "buy_gold_4999";
			break;
		}

        Dictionary<string, string> segmentation = new Dictionary<string, string>();
        segmentation.Add("type", recordType);
        // Records one event per purchase, carrying the list price as its value.
        CountlyController.recordEvent("IAP", segmentation, price);

        // Lifetime spend adds the hard-coded list price, not an amount reported by the store.
        Profile.totalPurchased += price;
        Profile.UpdateOthers();

        string range = string.Empty;
        int index = 0;
        // Buckets lifetime spend by upper-inclusive bounds; purchases of 1.99 and then 9.99 total
        // 11.98, which gives range 10-20 and index 2.
        if (Profile.totalPurchased <= 2.00f) {      range = "0-2";      index = 0; }
        else if (Profile.totalPurchased <= 10.00f) {  range = "2-10";  index = 1; }
        else if (Profile.totalPurchased <= 20.00f) {  range = "10-20"; index = 2; }
        else if (Profile.totalPurchased <= 50.00f) {  range = "20-50"; index = 3; }
        else if (Profile.totalPurchased <= 100.00f) { range = "50-100"; index = 4; }
        else if (Profile.totalPurchased <= 200.00f) { range = "100-200"; index = 5; }
        else if (Profile.totalPurchased <= 300.00f) { range = "200-300"; index = 6; }
        else if (Profile.totalPurchased <= 400.00f) { range = "300-400"; index = 7; }
        else if (Profile.totalPurchased <= 500.00f) { range = "400-500"; index = 8; }
        else { range = "500-"; index = 9; }

        // countlyIapRecord holds one past the highest bucket already reported, so a bucket is sent
        // only when spend first reaches it; with a stored 3 and an index of 2, nothing is sent.
        if (Profile.countlyIapRecord <= index) {
            Profile.countlyIapRecord = index + 1;
            Profile.UpdateOthers();
            Dictionary<string, string> seg = new Dictionary<string, string>();
            seg.Add("range", range);
            CountlyController.recordEvent("iap_total", seg);
        }

		// An unmatched type leaves itemType and count at 0, so zero cash is credited.
		if (itemType == 0) 
			Profile.UpdateCash(count);
		else
			Profile.UpdateGold(count);

		// After the first purchase only the regular message box is shown. The first purchase
		// instead sets the flag, grants a one-time bonus of 10000 cash, 50 gold and extra items,
		// and records iap_first.
		if (Profile.firstPurchasedRewarded && MessageBox.INSTANCE != null && MessageBox.INSTANCE.gameObject != null) {
			MessageBox.INSTANCE.Show ((int)MBID.GTFO_GiveMeMore_Mask, itemType, count, 0);
		} else {
			Profile.firstPurchasedRewarded = true;
			Profile.UpdateOthers();

			Profile.UpdateCash(10000);
			Profile.UpdateGold(50);	

			// Unlocks every additional slot from index 3 onward and adds 3 to each slot's count;
			// slots 0 to 2 are left unchanged.
			for (int i=3;i<Profile.additional_locked.Length;i++) {
				Profile.additional_count[i] += 3;
				Profile.additional_locked[i] = false;
			}
		
			Profile.grenadeNum += 5;
			Profile.bloodboxNum += 5;
	
			Profile.UpdateAddition();

			MessageBox.INSTANCE.Show ((int)MBID.GTFO_GiveMeMore_Mask1, itemType, count, 0);

            // The stage index is the current main stage minus one, clamped to 0..50; the mission
            // is the part of missionIndex before the first '-', so "4-2" gives "4".
            int currentMainStageIndex = Mathf.Clamp(CrkProfile.currentMainStageIndex - 1, 0, 50);
            string rawIndex = GameWordManger.INSTANCE.GetItemByIndex(currentMainStageIndex).missionIndex;
            string[] seq = rawIndex.Split(new char[] { '-' });
            
            Dictionary<string, string> firstSegmentation = new Dictionary<string, string>();
            firstSegmentation.Add("type", recordType);
            firstSegmentation.Add("level", Constants.GetLevelInfomation()[0] + string.Empty);
            firstSegmentation.Add("mission", seq[0] + string.Empty);
            CountlyController.recordEvent("iap_first", firstSegmentation);
		}
	}

    /// <summary>
    /// Unmapped types, NORELOAD included, return an empty string, which Purchase treats as nothing
    /// to buy.
    /// </summary>
    private string getProductID(ShopItemType type) {
        switch (type) {
            case ShopItemType.CASH1: return "ft_sod_cash_0";
            case ShopItemType.CASH2: return "ft_sod_cash_1";
            case ShopItemType.CASH3: return "ft_sod_cash_2";
            case ShopItemType.CASH4: return "ft_sod_cash_3";
            case ShopItemType.GOLD1: return "ft_sod_gold_0";
            case ShopItemType.GOLD2: return "ft_sod_gold_1";
            case ShopItemType.GOLD3: return "ft_sod_gold_2";
            case ShopItemType.GOLD4: return "ft_sod_gold_3";
            default: return string.Empty;
        }
    }

	/// <summary>
	/// Inverse of getProductID; any other ID, null included, yields NORELOAD.
	/// </summary>
	private ShopItemType getItemType(string productID) {
		if ("ft_sod_cash_0".Equals(productID)) {
            return ShopItemType.CASH1;
        }
		else if ("ft_sod_cash_1".Equals(productID)) {
            return ShopItemType.CASH2;
        }
		else if ("ft_sod_cash_2".Equals(productID)) {
            return ShopItemType.CASH3;
        }
		else if ("ft_sod_cash_3".Equals(productID)) {
            return ShopItemType.CASH4;
        }
		else if ("ft_sod_gold_0".Equals(productID)) {
            return ShopItemType.GOLD1;
        } 
		else if ("ft_sod_gold_1".Equals(productID)) {
            return ShopItemType.GOLD2;
        } 
		else if ("ft_sod_gold_2".Equals(productID)) {
            return ShopItemType.GOLD3;
        }
		else if ("ft_sod_gold_3".Equals(productID)) {
            return ShopItemType.GOLD4;
        }
		return ShopItemType.NORELOAD;
	}
}

/// <summary>
/// Shape of both verification replies; LitJson fills it from the JSON fields result and message.
/// </summary>
class S2SResult {
	public string message;
	public bool result;
}
