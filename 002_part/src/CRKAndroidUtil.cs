/*
 * Looks up the current Android activity once, through UnityPlayer's static currentActivity field,
 * and reuses it after that. RunOnUI posts a runnable to that activity's runOnUiThread.
 * AndroidSystem and Toast both go through this object.
 */
using UnityEngine;

/// <summary>
/// The Android activity and its UI thread.
/// </summary>
public class CRKAndroidUtil
{
	public static readonly CRKAndroidUtil INSTANCE = new CRKAndroidUtil();

	AndroidJavaObject _activity;

	public AndroidJavaObject activity {
		get {
			if (_activity == null) {
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				_activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return _activity;
		}
	}

	public void RunOnUI(AndroidJavaRunnable action)
	{
		activity.Call("runOnUiThread", action);
	}
}
