/*
 * Runs Heyzap interstitial and rewarded-video ads, along with a daily quota of gold videos kept in
 * PlayerPrefs. Start sets up the native helper on the UI thread, refills the quota, starts Heyzap,
 * prefetches a video and registers a listener. When a rewarded video completes, the listener calls
 * VideoWatched, which grants gold only if ShowVideoForGold set isGoldVideo.
 */
using UnityEngine;
using System.Collections;
using System;
using Lantevan.BannerAd;
using System.Collections.Generic;
using Heyzap;
using Lantevan;

public class CrkAdStrategy : MonoBehaviour
{
	public static CrkAdStrategy INSTANCE = null;
	AndroidJavaClass giveClass ;
	
	void Awake(){
		DontDestroyOnLoad (gameObject);
	}

	void Start()
	{
		INSTANCE = this;
		giveClass = new AndroidJavaClass ("com.lantevan.video.CrkAdStrategy");
		CRKAndroidUtil.INSTANCE.RunOnUI (delegate() {
			giveClass.CallStatic("OnINIT",CRKAndroidUtil.INSTANCE.activity);			
		});
		
		DateTime time = DateTime.Now;
		// Turns today into a day count in which every year gets its own 366-slot range. Each day
		// that has elapsed adds 4 to the quota, capped at 4.
		int date = time.Year * 366 + time.DayOfYear;
		int dateSaved = PlayerPrefs.GetInt("CrkAdStrategy_Date", 0);
		int numSaved = PlayerPrefs.GetInt("CrkAdStrategy_Show_Num", 0);
		int dateDif = date - dateSaved;
		int numUpdate = dateDif * 4;
		numSaved = Mathf.Min(numSaved + numUpdate, 4);
		PlayerPrefs.SetInt("CrkAdStrategy_Date", date);
		PlayerPrefs.SetInt("CrkAdStrategy_Show_Num", numSaved);
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		HZVideoAd.Fetch();
		HZIncentivizedAd.AdDisplayListener adListener = delegate(string adState, string adTag)
		{
			if (adState.Equals("incentivized_result_complete")) {
				Profile.todayVideoDailyTaskWatched = true;
				Profile.UpdateDailyTask();
				CrkAdStrategy.INSTANCE.VideoWatched();
			}
			if (adState.Equals("incentivized_result_incomplete")) {
				isGoldVideo = false;
			}
		};
		HZIncentivizedAd.SetDisplayListener(adListener);
	}
	
	public static bool isGoldVideo=false;
	public static bool isFirstpageAdShown = false;
	public static int number = 0;
	private int GoldNumber = 0;
	
	public bool ShowEndInterstitial(){
		number ++;
		if (Profile.isPurchased)
        {
			return false;
		}
		// number is counted before the purchase check, so interstitials fall on odd-numbered
		// calls: 1st, 3rd, 5th and so on.
		if (number%2==1 && !Profile.isTutorial) {
			HZInterstitialAd.Show();
			return true;
		}
		return false;
	}
	
	public void ShowFirstpageAd()
	{
		if (isFirstpageAdShown)
		{
			return;
		}
		isFirstpageAdShown = true;
		StartCoroutine ("ShowRoutine");
	}
	
	IEnumerator ShowRoutine()
	{
		// The two waits add up to an 8-second delay. With featureAdPer 0.3, about 30% of draws
		// show the banner and the rest show an interstitial.
		yield return new WaitForSeconds (4f);
		yield return new WaitForSeconds (4f);
		float seed = UnityEngine.Random.Range( 0, 1f );
		float bannerRate = FTAdGlobalSetting.featureAdPer;
		if ( seed < bannerRate )
		{
			BannerAdController.INSTANCE.Show();
		}
		else
		{
			HZInterstitialAd.Show();
		}
		yield return 0;
	}
	
	public bool IsShowGoldVideo(){

		// The quota must be positive, and each call has a roughly 90% chance of passing.
		return (PlayerPrefs.GetInt ("CrkAdStrategy_Show_Num", 0) > 0 && UnityEngine.Random.Range (0, 1f) > 0.1f);
	}
	public void Pink(){		
	}
	
	public void GamePlayVideo(){
		
		if (HZIncentivizedAd.IsAvailable () && !Profile.isTutorial && IsShowGoldVideo()) {
			ShowVideoForGoldDialog();
		}
	}
	
	
	public void ShowVideoForGoldDialog(){
		CRKAndroidUtil.INSTANCE.RunOnUI(delegate {
			// The integer Range excludes its upper bound, so the offer is 2, 3 or 4 gold, kept
			// here for VideoWatched.
			GoldNumber = UnityEngine.Random.Range(2, 5);
			giveClass.CallStatic("ShowVideoForGold",GoldNumber);
		});
	}

	public void ShowVideo(){
		if (Profile.isPurchased){
			return;
		}
		Debug.Log("ShowVideo now");
		if (HZIncentivizedAd.IsAvailable()) {
			HZIncentivizedAd.Show();
		}
	}
	public void ShowVideoForGold(){
		Debug.Log("ShowVideo for gold no string");
		isGoldVideo=true;
		if (HZIncentivizedAd.IsAvailable()) {
			HZIncentivizedAd.Show();
		}
	}
	
	public void VideoWatched()
	{
		Debug.Log ("VideoWatched");
		if(isGoldVideo){
			Debug.Log("VideoWatched add gold"+GoldNumber);
			Profile.UpdateGold(GoldNumber);
			try
			{
				Menu.INSTANCE.topbar.UpdateMoney();				
			}
			catch(Exception)
			{
				// Do nothing.
			}
            GoldNumber = 0;
            isGoldVideo = false;

			// Each granted gold video uses up one unit of the quota that Start refills.
			int num = PlayerPrefs.GetInt("CrkAdStrategy_Show_Num", 0);
			num --;
			PlayerPrefs.SetInt("CrkAdStrategy_Show_Num", num);
		}
	}
}
