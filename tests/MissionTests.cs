/*
 * Builds a small mission scene in the constructor: HUD bars and labels, the root with its level,
 * audio clips, and one enemy whose attack mark is a single 10 by 4 "claw" frame. The tests then
 * drive RuntimeProfile's static mission state: strength setup, growth formulas, and attacks on the
 * player, armour or a mercenary. They also cover blood changes and failure. Results are read back
 * from HUD widgets and the audio names printed to the console. SmallScreenScale and UISimpleButton
 * get cases too.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : HostTest
{
	readonly InGameTopbar hud;
	readonly AbsEnemy enemy;

	/// <summary>
	/// Starting inactive lets a test see an effect being switched on.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>A mission scene: the root with its HUD and level, the audio, and an enemy whose
	/// attack mark is the "claw" frame.</summary>
	public MissionTests()
	{
		hud = Add<InGameTopbar>("topbar");
		hud.bloodBar = Add<UISlider>("blood");
		hud.armorBar = Add<UISlider>("armor");
		hud.merHpBar = Add<UISlider>("mercenary");
		hud.merBulletLabel = Add<UILabel>("bullets");
		hud.bloodDamp = Hidden("damp");
		var root = Add<InGameRoot>("root");
		root.inGameUI = Add<InGameUI>("ui");
		root.inGameUI.topbar = hud;
		root.levelManager = Add<LevelManager>("levels");
		root.levelManager.currentLevel = Add<Level>("level");
		var audio = Add<GameAudioAssist>("audio");
		audio.heroHurt = new AudioClip { name = "hurt" };
		audio.armorHit = new AudioClip { name = "armor" };

		enemy = Add<AbsEnemy>("enemy");
		// At 0.5 the enemy counts as far; the mercenary test sets 0.05 to bring it close.
		enemy.left = 0.5f;
		enemy.attackClip = new AudioClip { name = "bite" };
		enemy.cornerEffect = Hidden("corner");
		enemy.markEffect = Hidden("mark").AddComponent<RectMesh>();
		enemy.markEffect.gameObject.AddComponent<Rectangle>();
		var region = ScriptableObject.CreateInstance<TextureRegion>();
		Set(region, "_frame", new Rect(0, 0, 10, 4));
		Set(region, "_materials", new[] { new Material(Shader.Find("Sprite")) });
		var claw = new FrameSequences.Sequence { name = "claw" };
		Set(claw, "frames", new[] { region });
		enemy.marks = ScriptableObject.CreateInstance<FrameSequences>();
		Set(enemy.marks, "_sequenceList", new[] { claw });

		// Static player and profile state is reset here, because it outlives each test.
		RuntimeProfile.playerBlood = 100;
		RuntimeProfile.missionAttacked = 0;
		Profile.isArmorLocked = false;
		Profile.armorBlood = Profile.armorLevel = 0;
		Profile.mercenary_current = -1;
		CInGameTutorial.isTutorial = false;
	}

	[Theory]
	[InlineData(LevelAglusType.LEVEL_NORMAL, 1f)]
	[InlineData(LevelAglusType.LEVEL_RANDOM_LINE, 0.8f)]
	public void Mission_setup_resets_counters_and_sets_enemy_and_boss_strength(LevelAglusType type, float rate)
	{
		// Both counters start at 5, so a zero sum shows that setup cleared each of them.
		RuntimeProfile.missionEnemyKill = RuntimeProfile.coinReward = 5;
		Profile.additional_isEquiped = new[] { true, false, false, false, false, true };
		Profile.experience = 260;
		CrkProfile.BossNumber = 3;
		StageDataManager.selectData.levelAglusType = type;
		RuntimeProfile.SetDMGBlood();
		Assert.Equal(0, RuntimeProfile.missionEnemyKill + RuntimeProfile.coinReward);
		Assert.True(RuntimeProfile.IsEquip(5));
		Assert.False(RuntimeProfile.IsEquip(1));
		// Level 3: hp 100, 120, 140 and damage 5, 6, 7; enemy type 1 has 120% hp and 110% damage; the burster does 50% damage.
		Near(140 * 1.2f * rate, RuntimeProfile.enemyBlood[1]);
		Near(7 * 1.1f * rate, RuntimeProfile.enemyDamage[1]);
		// The burster does half of the level's damage of 7, giving 3.5. Unlike the enemies, it is
		// not scaled by the random-line rate.
		Near(3.5f, RuntimeProfile.bursterDMG);
		Near(31, RuntimeProfile.bossDMG);
		Near(3100, RuntimeProfile.bossHp);
	}

	[Fact]
	public void Growth_adds_per_level_grows_the_step_and_caps_it()
	{
		Assert.Equal(34, RuntimeProfile.getAutoAdd(10, 5, 2, 3, 9, 4, 99));
		Assert.Equal(32, RuntimeProfile.getAutoAdd(10, 5, 2, 3, 6, 4, 99));
		Assert.Equal(34, RuntimeProfile.getAutoAdd(10, 5, 2, 3, 9, 10, 4));
		Assert.Equal(10, RuntimeProfile.getAutoAdd(10, 5, 2, 3, 9, 0, 4));
		// The fourth argument is a divisor, so zero throws.
		Assert.Throws<DivideByZeroException>(() => RuntimeProfile.getAutoAdd(10, 5, 2, 0, 9, 1, 4));
		// 10 + 5 × (3 - 1) = 20. An optional cap of 15 lowers it, while 25 leaves it at 20.
		Assert.Equal(20, RuntimeProfile.getLinearIncrease(10, 5, 3));
		Assert.Equal(15, RuntimeProfile.getLinearIncrease(10, 5, 3, 15));
		Assert.Equal(20, RuntimeProfile.getLinearIncrease(10, 5, 3, 25));
	}

	[Fact]
	public void A_living_mercenary_takes_hits_from_close_enemies_and_shows_on_the_hud()
	{
		var mer = Add<Mercenary>("mercenary");
		mer.bullets = 12;
		// A close enemy's 30 damage goes to the mercenary, 100 down to 70, and the player and the
		// attack count stay untouched.
		enemy.left = 0.05f;
		RuntimeProfile.ZombieAttack(30, Vector3.zero, "claw", enemy);
		Near(70, mer.currentHp);
		Near(100, RuntimeProfile.playerBlood);
		Assert.Equal(0, RuntimeProfile.missionAttacked);

		// A far enemy's hit leaves the mercenary at 70. The HUD shows 70/100 = 0.7 and the 12
		// bullets.
		Profile.mercenary_current = 2;
		enemy.left = 0.5f;
		RuntimeProfile.ZombieAttack(10, Vector3.zero, "claw", enemy);
		Near(70, mer.currentHp);
		Near(0.7f, hud.merHpBar.value);
		Assert.Equal("12", hud.merBulletLabel.text);
		// Damage beyond the remaining hp stops at 0.
		mer.CutHp(500);
		Assert.Equal(0, mer.currentHp);
	}

	/// <summary>
	/// Armour 30 absorbs all 10 damage, leaving 20. Armour 5 absorbs 5, so the rest takes blood to
	/// 95. Locked armour is skipped and blood drops to 90. The bar shows armour out of 50.
	/// </summary>
	[Theory]
	[InlineData(false, 30, 10, 100, 20, "armor")]
	[InlineData(false, 5, 10, 95, 0, "armor")]
	[InlineData(true, 30, 10, 90, 30, "hurt")]
	public void An_attack_shows_its_effects_and_armour_absorbs_first_unless_locked(bool locked, int armour, float dmg, float blood, int armourLeft, string sound)
	{
		Profile.isArmorLocked = locked;
		Profile.armorBlood = armour;
		// The armour or hurt sound plays before the enemy's own attack clip.
		Assert.Equal("audio: " + sound + "\naudio: bite\n", Output(() => RuntimeProfile.ZombieAttack(dmg, Vector3.zero, "claw", enemy)));
		Assert.Equal(1, RuntimeProfile.missionAttacked);
		Assert.True(enemy.cornerEffect.activeSelf);
		Assert.True(enemy.markEffect.gameObject.activeSelf);
		// The mark is sized from the claw frame, which is 10 wide.
		Near(10, enemy.markEffect.width);
		Near(blood, RuntimeProfile.playerBlood);
		Assert.Equal(armourLeft, Profile.armorBlood);
		Near(blood / 100, hud.bloodBar.value);
		Near(locked ? 0 : armourLeft / 50f, hud.armorBar.value);
	}

	[Fact]
	public void Low_blood_warns_the_tutorial_keeps_thirty_and_none_fails_the_level_once()
	{
		RuntimeProfile.playerBlood = 50;
		RuntimeProfile.changeBlood(5);
		Assert.False(hud.bloodDamp.activeSelf);
		RuntimeProfile.changeBlood(-5);
		Assert.True(hud.bloodDamp.activeSelf);
		CInGameTutorial.isTutorial = true;
		// From 50, 25 damage would leave 25, but the tutorial holds blood at 30 and does not fail.
		Assert.DoesNotContain("Mission failed", Output(() => RuntimeProfile.changeBlood(25)));
		Near(30, RuntimeProfile.playerBlood);
		CInGameTutorial.isTutorial = false;
		// Two blows of 30 take blood to zero and beyond, yet "Mission failed" is printed only
		// once.
		var output = Output(() => { RuntimeProfile.changeBlood(30); RuntimeProfile.changeBlood(30); });
		Assert.Single(output.Split('\n'), "Mission failed");
	}

	[Fact]
	public void Small_screens_scale_the_object_up()
	{
		var large = Add<SmallScreenScale>("large");
		Frames(1);
		Assert.Equal(Vector3.one, large.transform.localScale);
		// The new small-screen object scales at once; the existing one picks up the same scale on
		// the next frame.
		Screen.width = Screen.height = 600;
		Near(1.23f, Add<SmallScreenScale>("small").transform.localScale.x);
		Frames(1);
		Near(1.23f, large.transform.localScale.x);
	}

	[Fact]
	public void Simple_button_enables_dims_and_clicks()
	{
		var b = Add<UISimpleButton>("button");
		b.collider = b.gameObject.AddComponent<Collider>();
		b.widgets = new UIWidget[] { b.gameObject.AddComponent<UIWidget>(), b.gameObject.AddComponent<UILabel>() };
		// With no delegate set, a click does nothing and prints nothing.
		Assert.Equal("", Output(() => b.gameObject.SendMessage("OnClick")));
		int clicks = 0;
		b.clickDelegate = () => clicks++;
		// Disabling turns the collider off and dims every widget to 0.4; alpha then sets all
		// widgets directly.
		b.SetEnabled(false);
		Assert.False(b.collider.enabled);
		Assert.All(b.widgets, w => Near(0.4f, w.alpha));
		b.SetEnabled(true);
		Assert.True(b.collider.enabled);
		Assert.All(b.widgets, w => Near(1, w.alpha));
		b.alpha = 0.7f;
		Assert.All(b.widgets, w => Near(0.7f, w.alpha));
		b.gameObject.SendMessage("OnClick");
		Assert.Equal(1, clicks);
	}
}
