/*
 * Splits the custom ad payload on ';' into a date window and eight multipliers. init sets state to
 * ERROR when there are fewer than 11 fields or either date is invalid. Otherwise it compares today
 * with the window to choose BEFORE, PASSED, LASTDAY or DURING. Only the last two states load
 * cutoffs, taken from fields 3 to 10.
 */
using Lantevan.BannerAd;
using System;
using UnityEngine;

public class CutOffUtil
{
	// before, during, lastday, passed , error
	public const int BEFORE = 0;

	public const int DURING = 1;

	public const int LASTDAY = 2;

	public const int PASSED = 3;

	public const int ERROR = 4;
	
	/// <summary>
	/// These defaults of 1 stay in place unless init reaches DURING or LASTDAY.
	/// </summary>
	public static float[] cutoffs = new float[]{ 1, 1, 1, 1, 1, 1, 1, 1 };

	public static int state = ERROR;

	public static DateTime startDate;

	public static DateTime endDate;

	public static bool isCutoff
	{
		get
		{
			return state == DURING || state == LASTDAY;
		}
	}

	
	public static void init()
	{
		var today = DateTime.Today;
		string payLoad = FTAdGlobalSetting.customPayload;
		char[] splitter = { ';' };
		var datas = payLoad.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
		if (datas.Length < 11)
		{
			state = ERROR;
			
			return;
		}
		
		for (int i = 0, length = datas.Length; i < length; i++)
		{
			if (datas[i] == null || datas[i].Equals(string.Empty))
			{
				state = ERROR;
				return;
			}
		}
		
		bool isSucess1 = DateTime.TryParse(datas[1], out startDate);
		bool isSucess2 = DateTime.TryParse(datas[2], out endDate);
		
		
		if (!isSucess1 || !isSucess2 || endDate.CompareTo(startDate) < 0)
		{
			state = ERROR;
			return;
		}
		
		// before
		bool isBefore = today.CompareTo(startDate) < 0;
		if (isBefore)
		{
			state = BEFORE;
			return;
		}
		
		// passed
		bool isPassed = today.CompareTo(endDate) > 0;
		if (isPassed)
		{
			state = PASSED;
			
			return;
		}
		
		// last day
		bool isLast = today.CompareTo(endDate) == 0;
		if (isLast)
		{
			state = LASTDAY;
			
			// state is set before parsing, so if float.Parse throws, state stays LASTDAY and only
			// the earlier entries have been replaced.
			for (int i = 0; i < 8; i++)
			{
				cutoffs[i] = float.Parse(datas[i + 3]);
			}
		}
		else
		{
			state = DURING;
			
			for (int i = 0; i < 8; i++)
			{
				cutoffs[i] = float.Parse(datas[i + 3]);
			}
		}
	}
}
