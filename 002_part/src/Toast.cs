using UnityEngine;

/// <summary>
/// A short Android toast through the Java UI plugin.
/// </summary>
public class Toast
{
	static AndroidJavaClass _toastUtil = null;

	static AndroidJavaClass toastUtil {
		get {
			if (_toastUtil == null) {
				_toastUtil = new AndroidJavaClass("com.lantevan.unityuiplugin.ToastUtil");
			}
			return _toastUtil;
		}
	}

	public static void Show(string text, int seconds)
	{
		toastUtil.CallStatic("Show", CRKAndroidUtil.INSTANCE.activity, text, seconds);
	}
}
