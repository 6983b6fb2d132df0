/*
 * Static wrapper around a native Android progress dialog. Show passes the cached current activity
 * together with a title and message, and Hide dismisses the dialog without needing the activity.
 * Callers pair the two around waiting work, as the purchase verification coroutines do.
 */
using UnityEngine;

public class ProgressDialog : MonoBehaviour {

    static AndroidJavaObject _currentActivity;

    static AndroidJavaObject currentActivity {
        get {
            if (_currentActivity == null) {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _currentActivity;
        }
    }

    static AndroidJavaClass _pdUtil = null;

    static AndroidJavaClass pdUtil {
        get {
            if (_pdUtil == null) {
                _pdUtil = new AndroidJavaClass("com.lantevan.unityuiplugin.ProgressUtil");
            }
            return _pdUtil;
        }
    }

    public static void Show(string title, string message) {
        pdUtil.CallStatic("Show", currentActivity, title, message);
    }

    public static void Hide() {
        pdUtil.CallStatic("Hide");
    }

}
