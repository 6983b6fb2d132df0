/*
 * Hands a Java runnable to the Android activity's UI thread through CRKAndroidUtil.
 */
using UnityEngine;

public static class AndroidSystem
{
	public static void RunOnUiThread(AndroidJavaRunnable action)
	{
		CRKAndroidUtil.INSTANCE.RunOnUI(action);
	}
}
