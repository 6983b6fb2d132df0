/*
 * Static bridges to native Android utilities: SendMail opens a mail to the game master, and
 * OpenMarket opens the store page for a fixed package name. Both pass the current Unity activity,
 * which is fetched once and cached, as are the native class handles.
 */
using UnityEngine;

public class MailUtil {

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

    static AndroidJavaClass _mailManager = null;

    static AndroidJavaClass mailManager {
        get {
            if (_mailManager == null) {
                _mailManager = new AndroidJavaClass("com.lantevan.additional.MailUtil");
            }
            return _mailManager;
        }
    }

    static AndroidJavaClass _rateUtil = null;

    static AndroidJavaClass rateUtil {
        get {
            if (_rateUtil == null) {
                _rateUtil = new AndroidJavaClass("com.lantevan.additional.RateUtil");
            }
            return _rateUtil;
        }
    }

    public static void SendMail() {
        mailManager.CallStatic("sendMailToGM", currentActivity);
    }

	public static void OpenMarket() {
		// The boolean the native call returns is discarded.
		rateUtil.CallStatic<bool> ("OpenMarket", currentActivity,"com.lantevan.sod");
	}
}
