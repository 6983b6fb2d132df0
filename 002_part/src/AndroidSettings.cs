using UnityEngine;
public class AndroidSettings : MonoBehaviour
{
#if UNITY_ANDROID

    private static AndroidJavaClass _build = null;

    private static AndroidJavaClass build
    {
        get
        {
            if (_build == null)
            {
                _build = new AndroidJavaClass("android.os.Build");
            }
            return _build;
        }
    }

    private static AndroidJavaClass _settings;

    private static AndroidJavaObject _currentActivity;

    private static AndroidJavaClass _uuidUtil;

    private static AndroidJavaClass settings
    {
        get
        {
            if (_settings == null)
            {
                _settings = new AndroidJavaClass("com.lantevan.additional.AndroidSettings");
            }
            return _settings;
        }
    }

    private static AndroidJavaObject currentActivity
    {
        get
        {
            if (_currentActivity == null)
            {
                AndroidJavaClass jcs = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _currentActivity = jcs.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _currentActivity;
        }
    }

    private static AndroidJavaClass uuidUtil
    {
        get
        {
            if (_uuidUtil == null)
            {
                _uuidUtil = new AndroidJavaClass("com.lantevan.additional.UuidUtil");
            }
            return _uuidUtil;
        }
    }


    public static string uuid
    {
        get
        {
            return uuidUtil.CallStatic<string>("getMyUUID", currentActivity);
        }
    }

    public static string MODEL
    {
        get
        {
            return build.GetStatic<string>("MODEL");
        }
    }

    public static string BRAND
    {
        get
        {
            return build.GetStatic<string>("BRAND");
        }
    }

    public static string MANUFACTURER
    {
        get
        {
            return build.GetStatic<string>("MANUFACTURER");
        }
    }

    public static string OSVersion
    {
        get
        {
            return settings.CallStatic<string>("getOSVersion");
        }
    }

    public static string Carrier    
    {
        get
        {
            return settings.CallStatic<string>("getCarrier", currentActivity);
        }
    }
#endif
}
