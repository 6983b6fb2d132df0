/*
 * Builds the game objects in two steps. Object creates each one inactive and queues it in loading,
 * and the caller then sets its components' fields. Build then activates the queue in creation
 * order, so each Awake runs with its fields already wired and registers its INSTANCE. The exit
 * dialog, its panel, the camera and the touch test object are made outside the queue. After
 * activation, a Camera2D and a 2x2 TouchableObject are added, with handlers that print each touch
 * event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds what the game's scenes hold, as Unity loads a scene: each object is made with its
/// components and fields first, then all are activated, so every Awake sees its fields set.
/// The art is blank placeholders.
/// </summary>
public static class Scene
{
	static readonly List<GameObject> loading = new List<GameObject>();

	static GameObject Object(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		loading.Add(go);
		return go;
	}

	static T Add<T>(string name) where T : Component { return Object(name).AddComponent<T>(); }

	static Texture2D Blank(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

	public static void Build()
	{
		// Clears the queue so that a second Build does not reactivate objects from an earlier one.
		loading.Clear();
		var ads = Object("AdSettingController");
		ads.AddComponent<AdSettingController>();
		ads.AddComponent<NotificaitonController>();

		// Not queued in loading, so its activation does not wait for the loop below.
		var dialog = new GameObject("ExitDialog").AddComponent<FTExitDialogAdLandscape>();
		dialog.background = Blank("background", 1024, 512);
		dialog.itemBackground = Blank("item", 600, 120);
		dialog.button = Blank("download", 120, 60);
		dialog.okButton = Blank("ok", 100, 50);
		dialog.font = new Font { name = "font" };
		var banner = Add<BannerAdController>("BannerAdController");
		banner.adShow = Add<GameAdShow>("GameAdShow");
		banner.exitDialog = dialog;

		Add<CrkAdStrategy>("CrkAdStrategy");
		var fel = Object("FelAdController");
		fel.AddComponent<FelAdController>();
		fel.AddComponent<TapjoyController>();
		fel.AddComponent<SponsorPayController>();
		Add<MiniAdController>("MiniAdController");
		Add<MiniAd>("MiniAd");
		Add<PushAdController>("PushAdController");
		Add<KiipController>("KiipController");
		Add<IabController>("IabController");
		Add<GiftController>("GiftController");

		var box = Add<MessageBox>("MessageBox");
		box.panel = new GameObject("MessageBoxPanel");
		// The panel starts hidden; MessageBox.Show turns it on and OK turns it off again.
		box.panel.SetActive(false);
		box.label = Add<UILabel>("MessageBoxText");
		box.okButton = Add<UISimpleButton>("MessageBoxOK");
		box.okButton.collider = box.okButton.gameObject.AddComponent<Collider>();
		box.okButton.widgets = new UIWidget[] { box.label };

		var menu = Add<Menu>("Menu");
		menu.topbar = Add<MenuTopbar>("MenuTopbar");
		menu.topbar.goldLabel = Add<UILabel>("Gold");
		menu.topbar.cashLabel = Add<UILabel>("Cash");
		var world = Add<GameWordManger>("GameWordManger");
		// Three stages in play order, so GetItemByIndex(2) gives 2-1.
		world.items = new StageItem[] { new StageItem { missionIndex = "1-1" }, new StageItem { missionIndex = "1-2" }, new StageItem { missionIndex = "2-1" } };
		Add<HelpController>("Help").type = HelpType.FPRANDOM;

		// Activation follows creation order, so the ad controllers wake before MessageBox, Menu
		// and GameWordManger.
		foreach (var go in loading) {
			go.SetActive(true);
		}

		// Added in the editor to an active object, as Camera2D's Reset expects.
		new GameObject("Camera2D").AddComponent<Camera2D>();
		var touchable = new GameObject("Touchable").AddComponent<TouchableObject>();
		// The mesh and the Rectangle are both 2x2, so the touch area matches the drawn square. At
		// scale 1, at the origin and with Center zero, the bounds are Rect(-1,-1,2,2).
		touchable.gameObject.AddComponent<RectMesh>().SetSize(2, 2);
		touchable.rectangle.size = new Vector2(2, 2);
		// Each handler prints one line, so the host's output shows which touch events reached the
		// object.
		touchable.SetDownEvent(delegate(TouchWrapper w) { Console.WriteLine("touch: down at " + w.position); });
		touchable.SetMoveEvent(delegate(TouchWrapper w) { Console.WriteLine("touch: move by " + w.deltaPosition); });
		touchable.SetUpEvent(delegate(TouchWrapper w) { Console.WriteLine("touch: up at " + w.position); });
		touchable.SetClickEvent(delegate(TouchWrapper w) { Console.WriteLine("touch: click"); });
	}
}
