/*
 * Exercises the two exit dialogs and the slide ad on the host engine. Each test adds games to the
 * shared FTBannerAdSource.icons list, builds the component and runs frames. It then checks the
 * texts GUI drew, the last URL Application opened, and whether the engine quit. Click aims at the
 * centre of a drawn button, so the expected draw order also decides which button each click hits.
 */
using System;
using Lantevan.BannerAd;
using UnityEngine;
using Xunit;

public class AdDialogTests : HostTest
{
	static Texture2D Tex(string name, int w, int h) { return new Texture2D(w, h) { name = name }; }

	static void Game(bool banner = false)
	{
		int i = FTBannerAdSource.icons.Count + 1;
		FTBannerAdSource.icons.Add(new BannerAdSource { gameName = "Game " + i, desc = "About " + i, packageName = "com.game" + i, marketLink = "market://game" + i, icon = Tex("icon" + i, 100, 100), isBannerBar = banner });
	}

	/// <summary>
	/// Returns dynamic so the same field assignments and calls work for whichever dialog type the
	/// theory passes in.
	/// </summary>
	static dynamic Dialog(Type type)
	{
		// Both dialogs hide themselves on Awake.
		dynamic d = new GameObject("exit").AddComponent(type);
		d.background = Tex("background", 1024, 512);
		d.itemBackground = Tex("item", 600, 120);
		d.button = Tex("download", 120, 60);
		d.okButton = Tex("ok", 100, 50);
		return d;
	}

	[Theory]
	[InlineData(typeof(FTExitDialogAdLandscape))]
	[InlineData(typeof(FTExitDialogAdPortrait))]
	public void Exit_dialog_lists_the_games_opens_links_and_quits_or_hides(Type type)
	{
		var d = Dialog(type);
		Assert.False(d.Show());
		Assert.False(d.gameObject.activeSelf);

		Game();
		Assert.True(d.Show());
		Engine.Frame(0.02f);
		// Pins the exact draw order for one ordinary game. The trailing empty-text button is the
		// one the next Click("") presses to hide the dialog.
		Assert.Equal(new[] { "background", "Are you sure to QUIT?", "item", "download", "Download", "icon1", "Game 1", "About 1", "Yes", "No", "" }, Drawn());
		Click("download");
		Assert.Equal("market://game1", Application.lastURL);
		Click("");
		Assert.False(d.gameObject.activeSelf);

		Game(true);
		d.Show();
		Engine.Frame(0.02f);
		Assert.Contains("icon2", Drawn());
		Assert.DoesNotContain("Game 2", Drawn());
		// A banner-bar game is drawn as its icon without name or description. The first empty-text
		// button is that game, so index 0 opens its market link rather than closing.
		Click("", 0);
		Assert.Equal("market://game2", Application.lastURL);
		Click("No");
		Assert.False(d.gameObject.activeSelf);
		// Once hidden, a further frame draws nothing at all.
		Engine.Frame(0.02f);
		Assert.Empty(GUI.drawn);

		d.Show();
		Engine.Frame(0.02f);
		Assert.False(Engine.quit);
		Click("Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Slide_ad_draws_a_random_game_reports_clicks_and_hides()
	{
		Game();
		Game(true);
		// Seeds the generator, yet the test still reads which of the two games was drawn from the
		// texts rather than depending on the seeded pick.
		UnityEngine.Random.seed = 1;
		var ad = new GameObject("slide").AddComponent<FTSlideAd>();
		ad.background = Tex("slide", 500, 110);
		ad.downloadNormal = Tex("get", 80, 30);
		ad.downloadPress = Tex("get pressed", 80, 30);
		ad.transform.position = new Vector3(100, 300, 0);
		Engine.Frame(0.02f);
		var shown = Array.Exists(Drawn(), t => t == "Game 1") ? 1 : 2;
		Assert.Contains("icon" + shown, Drawn());
		// (110, 310) lies 10 units inside the ad placed at (100, 300). The click opens the game's
		// link and records its package name in BannerAnalysisUtil.clicks.
		GUI.click = new Vector2(110, 310);
		Engine.Frame(0.02f);
		Assert.Equal("market://game" + shown, Application.lastURL);
		Assert.Equal(new[] { "com.game" + shown }, BannerAnalysisUtil.clicks);
		ad.Hide();
		Engine.Frame(0.02f);
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void Slide_ad_without_games_warns_and_draws_nothing()
	{
		// With no games in the list, the warning is printed while the component is being added,
		// and later frames draw nothing.
		Assert.Equal("Warning: Can not get slide ads\n", Output(() => Add<FTSlideAd>("slide")));
		Engine.Frame(0.02f);
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void Version_is_set() { Assert.Equal("1.0.0", VersionInfo.version); }
}
