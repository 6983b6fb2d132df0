/*
 * Redeems gift codes entered in a native Android input box. Show opens the box on the UI thread
 * and passes this GameObject's name for its callbacks. A submitted code goes to the gift server in
 * a coroutine. A returned gift with a positive count adds cash when its type is 0 and gold
 * otherwise, then shows message 22.
 */
using UnityEngine;
using System.Collections;
using Lantevan.Transport;

public class GiftController : MonoBehaviour
{
	private Gift gift;
	public static GiftController INSTANCE = null;

	private AndroidJavaObject _currentActivity;
	
	AndroidJavaObject currentActivity
	{
		get
		{
			if( _currentActivity == null )
			{
				AndroidJavaClass jcs = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				_currentActivity = jcs.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return _currentActivity;
		}
	}

	private AndroidJavaClass _inputbox;
	AndroidJavaClass inputbox
	{
		get
		{
			if( _inputbox == null )
			{
				_inputbox = new AndroidJavaClass("com.lantevan.unityuiplugin.InputBox");
			}
			return _inputbox;
		}
	}
	
	void Awake(){
		INSTANCE = this;
		DontDestroyOnLoad (gameObject);
	}
	
	public void Show(){
		AndroidSystem.RunOnUiThread(ShowInputBox);
	}

	void ShowInputBox(){
		inputbox.CallStatic("Show",currentActivity, gameObject.name);
	}
	

	void RequestGift(string code){

		StartCoroutine (RoutineLoad (GiftRemote.Create ("com.lantevan.sod",string.Empty,code)));
	}
	
	private IEnumerator RoutineLoad(GiftRemote remote)
	{
		yield return AdsTransport.StartGetGift(remote);
		// The shared AdsTransport.gift result is taken and then cleared, so a later request cannot
		// pick it up again. A null result means the fetch failed.
		gift = AdsTransport.gift;
		AdsTransport.gift = null;
		if (gift == null)
		{
			Debug.Log("can't get gift card from server");
			Toast.Show("can't get gift card from server", 5);
			yield break;
		}
		Debug.Log("Get gift card From Server Success");
		UseGift ();
	}
	
	void UseGift(){
		// A zero or negative count grants nothing and shows no message.
		if (gift.count <= 0) {
			return;				
		}
		if(gift.type == 0){
			Profile.UpdateCash(gift.count);
		}else{
			Profile.UpdateGold(gift.count);
		}
		MessageBox.INSTANCE.Show(22, gift.type, gift.count);

	}

	public void InputBoxSubmit(string code){
		RequestGift (code);
	}
	public void InputBoxCancel(string code){
	}

}
