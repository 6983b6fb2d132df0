/*
 * Starts two ad-setting loads at launch and polls every frame until both report done or three
 * real-time seconds pass. It then sets the static isDone flag, initialises CutOffUtil, pushes all
 * notifications and calls loadEndDelegate if one is set.
 */
using UnityEngine;
using System.Collections;
using System;
using Lantevan.BannerAd;
public class AdSettingController : MonoBehaviour
{
    public static AdSettingController INSTANCE = null;

    public static bool isDone = false;

    public Action loadEndDelegate;

    void Awake(){
		INSTANCE = this;
        DontDestroyOnLoad(gameObject);
    }

	void Start()
	{
        StartCoroutine("LoadAdSetting");
	}
	
	IEnumerator LoadAdSetting()
	{
		FTGameAdLoader.StartLoad( 3 );
		FTAdGlobalSetting.LoadSetting();
		float time = Time.realtimeSinceStartup;
		// Real time ignores timeScale, so a paused game cannot stall this wait, and a timeout is
		// treated the same as success.
		while (Time.realtimeSinceStartup - time < 3 &&
			(FTGameAdLoader.isDone == false ||
			FTAdGlobalSetting.isDone == false ))
		{
			yield return 0;
		}
		isDone = true;
        AdSettingLoadEnd();
	}

    private void AdSettingLoadEnd()
    {
        // Init CutOff.
        CutOffUtil.init();

        NotificaitonController.INSTANCE.PushAll();
        if (loadEndDelegate != null)
        {
            loadEndDelegate();
        }
    }
}
