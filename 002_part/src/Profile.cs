/*
 * Loads every saved value from PlayerPrefs in the static constructor, which runs the first time
 * any Profile member is touched; a missing key gives the default shown beside it. Callers change
 * the public fields directly and then call the matching Update method to write that group back.
 * UpdateGold and UpdateCash add a delta before saving, while UpdateDailyTask, UpdateAddition and
 * UpdateOthers save their fields as they stand. Booleans are stored as the ints 1 and 0 through
 * GetBool and SetBool.
 */
using UnityEngine;

/// <summary>
/// The saved player, kept in PlayerPrefs and read back when first used. Each Update method saves
/// its group of values.
/// </summary>
public static class Profile
{
	/// <summary>
	/// Sets the number of additional slots. The three additional arrays and the key suffixes 0 to 5
	/// all depend on this count, so changing it changes which keys are read and written.
	/// </summary>
	const int ADDITIONAL_COUNT = 6;

	public static int gold;
	public static int cash;
	public static bool todayVideoDailyTaskWatched;

	public static bool[] additional_isEquiped = new bool[ADDITIONAL_COUNT];
	public static bool[] additional_locked = new bool[ADDITIONAL_COUNT];
	public static int[] additional_count = new int[ADDITIONAL_COUNT];
	public static int grenadeNum;
	public static int bloodboxNum;

	public static bool isPurchased;
	public static bool firstPurchasedRewarded;
	public static float totalPurchased;
	public static int countlyIapRecord;
	public static int gaTimeRecord;
	public static float totalGameTime;
	public static bool notificationEnable;
	public static bool isTutorial;
	public static bool isArmorLocked;
	public static int armorBlood;
	public static int armorLevel;
	/// <summary>
	/// The hired mercenary, -1 for none.
	/// </summary>
	public static int mercenary_current;
	public static int experience;

	static Profile()
	{
		gold = PlayerPrefs.GetInt("gold", 0);
		cash = PlayerPrefs.GetInt("cash", 0);
		todayVideoDailyTaskWatched = GetBool("todayVideoDailyTaskWatched", false);
		for (int i = 0; i < ADDITIONAL_COUNT; i++) {
			// Each slot has its own key, from additional_isEquiped0 through additional_isEquiped5.
			additional_isEquiped[i] = GetBool("additional_isEquiped" + i, false);
			// The first three additionals are open from the start.
			additional_locked[i] = GetBool("additional_locked" + i, i >= 3);
			additional_count[i] = PlayerPrefs.GetInt("additional_count" + i, 0);
		}
		grenadeNum = PlayerPrefs.GetInt("grenadeNum", 0);
		bloodboxNum = PlayerPrefs.GetInt("bloodboxNum", 0);
		isPurchased = GetBool("isPurchased", false);
		firstPurchasedRewarded = GetBool("firstPurchasedRewarded", false);
		totalPurchased = PlayerPrefs.GetFloat("totalPurchased", 0);
		countlyIapRecord = PlayerPrefs.GetInt("countlyIapRecord", 0);
		gaTimeRecord = PlayerPrefs.GetInt("gaTimeRecord", 0);
		totalGameTime = PlayerPrefs.GetFloat("totalGameTime", 0);
		notificationEnable = GetBool("notificationEnable", true);
		isTutorial = GetBool("isTutorial", false);
		isArmorLocked = GetBool("isArmorLocked", false);
		armorBlood = PlayerPrefs.GetInt("armorBlood", 0);
		armorLevel = PlayerPrefs.GetInt("armorLevel", 0);
		// On a fresh install the default of -1 means that no mercenary is hired.
		mercenary_current = PlayerPrefs.GetInt("mercenary_current", -1);
		experience = PlayerPrefs.GetInt("experience", 0);
	}

	static bool GetBool(string key, bool defaultValue)
	{
		// Only a stored 1 reads as true; any other stored value, such as 2, reads as false.
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	/// <summary>
	/// n can be negative to spend. For example, gold 100 with n -30 stores 70; the sum is saved
	/// exactly as it comes out.
	/// </summary>
	public static void UpdateGold(int n)
	{
		gold += n;
		PlayerPrefs.SetInt("gold", gold);
	}

	public static void UpdateCash(int n)
	{
		cash += n;
		PlayerPrefs.SetInt("cash", cash);
	}

	/// <summary>
	/// This only writes the flag, so the caller has to set todayVideoDailyTaskWatched first.
	/// </summary>
	public static void UpdateDailyTask()
	{
		SetBool("todayVideoDailyTaskWatched", todayVideoDailyTaskWatched);
	}

	/// <summary>
	/// Writes all six slots of the three arrays, plus the grenade and blood box counts, in one
	/// call.
	/// </summary>
	public static void UpdateAddition()
	{
		for (int i = 0; i < ADDITIONAL_COUNT; i++) {
			SetBool("additional_isEquiped" + i, additional_isEquiped[i]);
			SetBool("additional_locked" + i, additional_locked[i]);
			PlayerPrefs.SetInt("additional_count" + i, additional_count[i]);
		}
		PlayerPrefs.SetInt("grenadeNum", grenadeNum);
		PlayerPrefs.SetInt("bloodboxNum", bloodboxNum);
	}

	/// <summary>
	/// Saves the purchase, record, time, notification, tutorial, armour, mercenary and experience
	/// values together, so a change to any one of them needs this call before it is kept.
	/// </summary>
	public static void UpdateOthers()
	{
		SetBool("isPurchased", isPurchased);
		SetBool("firstPurchasedRewarded", firstPurchasedRewarded);
		PlayerPrefs.SetFloat("totalPurchased", totalPurchased);
		PlayerPrefs.SetInt("countlyIapRecord", countlyIapRecord);
		PlayerPrefs.SetInt("gaTimeRecord", gaTimeRecord);
		PlayerPrefs.SetFloat("totalGameTime", totalGameTime);
		SetBool("notificationEnable", notificationEnable);
		SetBool("isTutorial", isTutorial);
		SetBool("isArmorLocked", isArmorLocked);
		PlayerPrefs.SetInt("armorBlood", armorBlood);
		PlayerPrefs.SetInt("armorLevel", armorLevel);
		PlayerPrefs.SetInt("mercenary_current", mercenary_current);
		PlayerPrefs.SetInt("experience", experience);
	}
}
