/*
 * Persistent singleton with a lazily cached Unity activity. Its static setUserEnableResult copies
 * the user's choice into FTPushAd.isEnable.
 */
using UnityEngine;

public class PushAdController : MonoBehaviour {

    public static PushAdController INSTANCE;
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

    void Awake() {
        INSTANCE = this;

        DontDestroyOnLoad(gameObject);
    }

    public static void setUserEnableResult(bool isEnable) {
        Lantevan.BannerAd.FTPushAd.isEnable = isEnable;
    }
}
