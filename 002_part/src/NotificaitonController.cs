/*
 * Schedules local reminders through two native Android managers, one for a daily bonus and one for
 * a discount period. PushAll cancels and then re-posts both, so repeated calls leave one alarm of
 * each kind instead of stacking them. Posting is skipped while the profile has notifications
 * disabled, but cancelling always runs, so with notifications off PushAll simply clears both
 * alarms.
 */
using System;
using UnityEngine;

public class NotificaitonController : MonoBehaviour {

	public static NotificaitonController INSTANCE;

    AndroidJavaObject _currentActivity;

    AndroidJavaObject currentActivity {
        get {
            if (_currentActivity == null) {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _currentActivity;
        }
    }

    AndroidJavaClass _dailyNotiManager = null;

    AndroidJavaClass dailyNotiManager {
        get {
            if (_dailyNotiManager == null) {
                _dailyNotiManager = new AndroidJavaClass("com.lantevan.additional.DailyBonusNotificationManager");
            }
            return _dailyNotiManager;
        }
    }

    AndroidJavaClass _cutoffNotiManager = null;

    AndroidJavaClass cutoffNotiManager {
        get {
            if (_cutoffNotiManager == null) {
                _cutoffNotiManager = new AndroidJavaClass("com.lantevan.additional.DiscountNotificationManager");
            }
            return _cutoffNotiManager;
        }
    }

	void Awake() {
		INSTANCE = this;
		DontDestroyOnLoad (gameObject);
	}
		
	public void PushAll() {
		CancelDailyNotification ();
		PushDailyNotification ();
		
        CancelCutOffNotification();
        PushCutOffNotification();
	}

    public void PushDailyNotification() {
        if (!Profile.notificationEnable) {
            return;
        }
        dailyNotiManager.CallStatic("pushToAlarm", currentActivity);
    }

    public void CancelDailyNotification() {
        dailyNotiManager.CallStatic("cancelAlarm", currentActivity);
    }

    /// <summary>
    /// The day argument follows the discount state. Before the start it is the whole days until
    /// startDate plus one, since TimeSpan.Days truncates; for example, 2 days 5 hours away gives 3.
    /// During the discount it is 1 and on the last day 0, and any other state posts nothing.
    /// </summary>
    public void PushCutOffNotification() {
        if (!Profile.notificationEnable) {
            return;
        }
        if (CutOffUtil.state == CutOffUtil.BEFORE) {
            int day = (CutOffUtil.startDate - DateTime.Now).Days;
            cutoffNotiManager.CallStatic("pushToAlarm", currentActivity, day + 1);
        } else if (CutOffUtil.state == CutOffUtil.DURING) {
            int day = 1;
            cutoffNotiManager.CallStatic("pushToAlarm", currentActivity, day);
        } else if (CutOffUtil.state == CutOffUtil.LASTDAY) {
            int day = 0;
            cutoffNotiManager.CallStatic("pushToAlarm", currentActivity, day);
        }
    }

    public void CancelCutOffNotification() {
        cutoffNotiManager.CallStatic("cancelAlarm", currentActivity);
    }

}
