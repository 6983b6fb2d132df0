/*
 * Draws one randomly chosen ad from FTBannerAdSource.icons at the object's transform position,
 * using immediate-mode GUI scaled by the global rates times scale. Refresh picks the ad and is
 * called from both Awake and Show. Show and Hide toggle the component's enabled flag, which
 * governs whether OnGUI runs. A banner-bar ad is drawn as a single image, and any other ad as
 * background, icon, name, description and download button. Clicking the ad opens its market link
 * and reports the package name through BannerAnalysisUtil.
 */
using UnityEngine;
using Lantevan.BannerAd;
using System.Collections.Generic;

[AddComponentMenu("BannerAd/SlidAd")]
public class FTSlideAd : MonoBehaviour {
	public Texture2D background;
	public Texture2D downloadNormal;
	public Texture2D downloadPress;
	
	public Font font;
	public float scale = 1;
	BannerAdSource _current;

	GUIButton _download;

	GUIStyle _desStyle;
	GUIStyle _titleStyle;

	void Awake()
	{
		_desStyle = new GUIStyle ();
		_desStyle.font = font;
		_desStyle.normal.textColor = Color.white;
		_desStyle.fontSize = 18;
		
		_titleStyle = new GUIStyle ();
		_titleStyle.font = font;
		_titleStyle.normal.textColor = Color.white;
		_titleStyle.fontSize = 24;
		_download = new GUIButton ();
		Refresh();
	}

	public void Refresh()
	{
		List<BannerAdSource> list = FTBannerAdSource.icons;
		if(list!=null && list.Count>0)
		{
			// The int overload of Random.Range excludes its maximum, so a count of 3 yields index
			// 0, 1 or 2. When the list is empty, the previous pick is kept.
			_current = list[Random.Range(0, list.Count)];
		}
		else
		{
			Debug.LogWarning("Can not get slide ads");
		}
	}

	public void Show()
	{
		Refresh();
		enabled = true;
	}

	public void Hide()
	{
		enabled = false;
	}

	void OnGUI()
	{
		// Stays blank until some Refresh has found an ad.
		if(_current==null)
			return;
		// The transform position is used directly as GUI coordinates in the scaled space, with no
		// world-to-screen conversion.
		float x = transform.position.x;
		float y = transform.position.y;
		
		Matrix4x4 m = GUI.matrix;

		if(_current.isBannerBar)
		{
			DrawSlideAdWithBanner(x, y);
		}
		else
		{
			DrawSlideAdWithText(x, y);
		}
		GUI.matrix = m;	
	}

	void DrawSlideAdWithText(float x, float y)
	{
		GUI.matrix = Matrix4x4.Scale(new Vector3(FTAdGlobalSetting.rateX * scale, FTAdGlobalSetting.rateY * scale, 1.0f));

		GUISupport.DrawTexture(background, x, y, 1.0f);
		GUISupport.DrawTexture(_current.icon,x+ 8, y + 5, 1.0f);
		
		GUI.Label(new Rect(x + 130 , y + 20 , 400, 100),_current.gameName,_titleStyle);
		GUI.Label(new Rect(x + 130 , y + 50 , 400, 100), _current.desc,_desStyle);
		
		if(_download.OnGUI(downloadNormal,downloadPress,x + 370 ,y+ 65))
		{	
		}
		
		// A transparent button covering the whole background turns a click anywhere on the ad into
		// opening its link and logging the click.
		if(GUI.Button (new Rect(x , y , background.width, background.height),GUIContent.none,GUIStyle.none))
		{
			Application.OpenURL(_current.marketLink);
			BannerAnalysisUtil.SubmitClickBanner(_current.packageName);
		}
	}

	void DrawSlideAdWithBanner(float x, float y)
	{
		GUI.matrix = Matrix4x4.Scale(new Vector3(FTAdGlobalSetting.rateX * scale, FTAdGlobalSetting.rateY * scale, 1.0f));
		
		GUISupport.DrawTexture(_current.icon, x, y, 1.0f);
		
		if(GUI.Button (new Rect(x , y , _current.icon.width, _current.icon.height),GUIContent.none,GUIStyle.none))
		{
			Application.OpenURL(_current.marketLink);
			BannerAnalysisUtil.SubmitClickBanner(_current.packageName);
		}
	}
}
