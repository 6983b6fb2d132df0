/*
 * A persistent singleton that routes offerwall requests and tracks cumulative play time.
 * ShowOfferwall picks Tapjoy with probability tapjoyPer, otherwise SponsorPay, and logs a click
 * event. Update calls RecordGameTime every 10 seconds. That method adds the real time elapsed
 * since its last run to Profile.totalGameTime and moves Profile.gaTimeRecord through ten
 * milestones, posting one play_time event for each.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class FelAdController : MonoBehaviour {

	
	public static FelAdController INSTANCE = null;
	
	private float timer = 0;
	
	private static float gameStart;
	private static float gameEnd;
	

	
	void Awake(){
		INSTANCE = this;
		DontDestroyOnLoad (gameObject);
		// This is the real-time baseline. RecordGameTime measures from it and then moves it
		// forward, so no interval is counted twice.
		gameStart = Time.realtimeSinceStartup;
	}
	
	void Start()
	{
		
	}
	
	public static void ShowOfferwall(){
		HelpController.Hide(HelpType.FPRANDOM);
        float seed = UnityEngine.Random.Range(0, 1f);
        float tapRate = Lantevan.BannerAd.FTAdGlobalSetting.tapjoyPer;
        // With tapjoyPer 0.7, a draw of 0.5 goes to Tapjoy. A draw of 0.8, or a null Tapjoy
        // instance, falls through to SponsorPay, which is quietly skipped if it is also missing.
        if ((seed < tapRate) && TapjoyController.INSTANCE != null)
        {
            TapjoyController.INSTANCE.Show();
        } 
        else
        {
			if (SponsorPayController.INSTANCE != null)
            {
                SponsorPayController.INSTANCE.Show();
            }
        }
		CountlyController.recordEvent("free_gold_click");
	}
	
	public static void RequestOfferwallPoints(){
        TapjoyPlugin.GetTapPoints();
		SponsorPayController.INSTANCE.requestNewCoins ();
	}

	
	void Update()
	{
		// deltaTime is scaled, so this tick slows down with timeScale, but the time that gets
		// recorded comes from realtimeSinceStartup.
		timer += Time.deltaTime;
		if(timer >= 10.0f)
		{
			timer = 0f;
			RecordGameTime();
		}
	}
	
	
	public	void RecordGameTime()
	{
		// Once all ten milestones have been sent, gaTimeRecord is 10 and time stops accumulating.
		if(Profile.gaTimeRecord > 9)
		{
			return;
		}
		
		gameEnd = Time.realtimeSinceStartup;
		// Mathf.Max stops a negative interval from being added.
		Profile.totalGameTime += Mathf.Max(0, (gameEnd - gameStart));
		Profile.UpdateOthers();
		gameStart = gameEnd;
		
		
		// totalGameTime cannot be negative here, so the first call always sends 0-5. The checks
		// run in sequence, so one call can move through several stages. For example, with 700
		// seconds at stage 1, one call sends 5-10 and then 10-20. Each label names, in minutes,
		// the bucket just entered.
		if(Profile.gaTimeRecord ==0 && Profile.totalGameTime >= 0)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","0-5");
			
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==1 && Profile.totalGameTime >= 60 * 5)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","5-10");
			
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==2 && Profile.totalGameTime >= 60 * 10)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","10-20");
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==3 && Profile.totalGameTime >=  60 * 20)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","20-30");
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==4 && Profile.totalGameTime >= 60 * 30)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","30-45");
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==5 && Profile.totalGameTime >= 60 * 45)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","45-60");
			
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==6 && Profile.totalGameTime >= 60 * 60)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","60-120");
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==7 && Profile.totalGameTime >= 60 * 120)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","120-300");
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==8 && Profile.totalGameTime >= 60 * 300)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","300-600");
			CountlyController.recordEvent("play_time",dic);
		}
		if(Profile.gaTimeRecord ==9 && Profile.totalGameTime >= 60 * 600)
		{
			Profile.gaTimeRecord ++;
			Profile.UpdateOthers();
			Dictionary<string,string> dic = new Dictionary<string,string>();
			dic.Add("range","600-");
			CountlyController.recordEvent("play_time",dic);
		}
	}
}
