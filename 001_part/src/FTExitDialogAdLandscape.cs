/*
 * Shows a landscape exit-confirmation dialog that also advertises up to two entries from the
 * shared FTBannerAdSource.icons list. Awake builds three GUI styles from the inspector font and
 * sets the starting visibility. Show activates the GameObject only when that list has entries, and
 * OnGUI redraws the whole dialog each frame while the object is active. Yes quits the application,
 * while No and the invisible close area deactivate the object. Layout is done in the virtual
 * game-screen space from FTAdGlobalSetting and mapped to real pixels through GUI.matrix, which
 * OnGUI restores before returning.
 */
using UnityEngine;
using System.Collections.Generic;
using Lantevan.BannerAd;

[AddComponentMenu("BannerAd/ExitDialog_Landscape")]
public class FTExitDialogAdLandscape : MonoBehaviour
{
	public Texture2D background;
	public Texture2D itemBackground;
	public Texture2D button;
	public Texture2D okButton;
	public Font font;

	GUIStyle _desStyle;
	GUIStyle _titleStyle;

	public bool showOnAwake;

	void Awake()
	{
		_desStyle = new GUIStyle();
		_desStyle.font = font;
		_desStyle.normal.textColor = Color.black;
		_desStyle.fontSize = 18;
		_titleStyle = new GUIStyle();
		_titleStyle.font = font;
		_titleStyle.normal.textColor = Color.black;
		_titleStyle.fontSize = 24;
		
		_buttonStyle = new GUIStyle ();
		_buttonStyle.font = font;
		_buttonStyle.normal.textColor = Color.black;
		_buttonStyle.normal.background = okButton;
		_buttonStyle.alignment = TextAnchor.MiddleCenter;
		_buttonStyle.fontSize = 18;

		// Visibility rests on the GameObject's active state, because an inactive object gets no
		// OnGUI calls; with showOnAwake false the dialog waits for Show.
		gameObject.SetActive (showOnAwake);
	}
	
	/// <summary>
	/// Returns false and stays hidden when there is no ad, so the caller can tell whether anything
	/// appeared.
	/// </summary>
	public bool Show()
	{
		if(FTBannerAdSource.icons==null || FTBannerAdSource.icons.Count==0)
		{
			return false;
		}
		gameObject.SetActive (true);
		return true;
	}
	
	public void Hide()
	{
		gameObject.SetActive (false);
	}
	
	void OnGUI()
	{
		// Checked every frame, because list[0] below would throw on an empty list.
		if(FTBannerAdSource.icons==null||FTBannerAdSource.icons.Count==0)
			return;
		Matrix4x4 m=GUI.matrix;
		
		float midX = FTAdGlobalSetting.gameSreenWidth/2;
		float midY = FTAdGlobalSetting.gameScreenHeight/2 ;

		// Fits the background into 70% of the real screen. For example, a 1280x720 screen with an
		// 800x400 background gives min(896/800, 504/400) = min(1.12, 1.26) = 1.12.
		float rate = Mathf.Min(Screen.width * 0.7f / background.width, Screen.height * 0.7f / background.height); 
		
		GUI.matrix = Matrix4x4.Scale(new Vector3(FTAdGlobalSetting.rateX, FTAdGlobalSetting.rateY, 1.0f));
		// Runs after the matrix is set, so this uniform rate is applied on top of the
		// game-to-screen scale, pivoting on the real screen centre.
		GUIUtility.ScaleAroundPivot(new Vector2(rate, rate), new Vector2(Screen.width/2,Screen.height/2));

		GUISupport.DrawTextureMiddle(background, midX, midY, 1.0f, 1.2f);
		DrawTitle(midX - 130,midY -190);
		
		List<BannerAdSource> list = FTBannerAdSource.icons;
		
		// With one ad only the upper slot is filled; otherwise only the first two entries are
		// drawn, 150 units apart.
		if(list.Count==1)
		{
			DrawItem(midX, midY - 70 , list[0]);
		}
		else
		{
			DrawItem(midX, midY - 70 , list[0]);
			DrawItem(midX, midY + 80 , list[1]);
		}
		
		DrawYesButton(midX - 150, midY + 190, 100, 50);
		DrawNoButton(midX + 150, midY + 190, 100, 50);
		
		// GUIStyle.none draws nothing, so this is a bare 50x50 hit area near the top-right that
		// closes the dialog.
		if(GUI.Button (new Rect(midX+290,midY-210,50,50),GUIContent.none,GUIStyle.none))
		{
			Hide();		
		}
		GUI.matrix = m;
	}
	 				

	/// <summary>
	/// Centres the texture on the point at its natural size; integer halving means a 101-wide
	/// texture starts 50 units left of midX.
	/// </summary>
	void DrawTextureMiddle(Texture2D tex, float midX, float midY)
	{
		GUISupport.DrawTexture(tex, midX - tex.width / 2 , midY - tex.height / 2, 1.0f);
	}

	void DrawItem(float midX, float midY, BannerAdSource src)
	{
		DrawTextureMiddle(itemBackground,midX,midY);

		if(src.isBannerBar)
		{
			DrawItemWithBanner(midX, midY, src);
		}
		else
		{
			DrawItemWithText(midX, midY, src);
		}
	}

	void DrawItemWithBanner(float midX, float midY, BannerAdSource src)
	{
		GUISupport.DrawTextureMiddle(src.icon, midX, midY, 1.0f, 1.0f);
		int w = src.icon.width;
		int h = src.icon.height;
		// A transparent button over the banner makes the whole image open the market link.
		if(GUI.Button(new Rect(midX- w/ 2 , midY - h/2 , w, h),GUIContent.none,GUIStyle.none))
		{
			Application.OpenURL(src.marketLink);
		}
	}

	void DrawItemWithText(float midX, float midY, BannerAdSource src)
	{
		DrawDownLoad(midX + 100, midY + 45, src);
		DrawTextureMiddle(src.icon,midX - 200, midY);
		
		GUI.Label(new Rect(midX - 120, midY - 45, 400, 50),src.gameName,_titleStyle);
		GUI.Label(new Rect(midX - 120, midY - 10, 600, 50), src.desc,_desStyle);
	}

	void DrawDownLoad(float midX, float midY, BannerAdSource src)
	{
		if(GUI.Button(new Rect(midX - button.width / 2 ,midY - button.height /2,button.width, button.height),button,GUIStyle.none))
		{
			Application.OpenURL(src.marketLink);
		}
		GUI.Label(new Rect(midX - 50, midY - 10 , 200, 200),"Download",_desStyle);
	}
	GUIStyle _buttonStyle;

	void DrawYesButton(float midX, float midY, float width, float height)
	{
		// Widens the button by 20%, so a width of 100 gives a 120-wide rect from midX-60 to
		// midX+60.
		width *= 1.2f;
		if(GUI.Button(new Rect(midX - width/2,midY- height/2, width, height),"Yes",_buttonStyle))
		{
			Application.Quit();
		}
	}

	void DrawNoButton(float midX, float midY, float width, float height)
	{
		width *= 1.2f;
		if(GUI.Button(new Rect(midX - width/2,midY- height/2, width, height),"No",_buttonStyle))
		{
			gameObject.active = false;
		}
	}

	void DrawTitle(float x, float y)
	{
		// _titleStyle is shared with the black game names in DrawItemWithText, so the colour is
		// switched to white only for this label and then set back.
		_titleStyle.normal.textColor = Color.white;
		GUI.Label(new Rect(x, y,400, 200), "Are you sure to QUIT?", _titleStyle);
		_titleStyle.normal.textColor = Color.black;
	}
}
