using UnityEngine;

/// <summary>
/// The HUD's top bar: the player's blood and armour, the low-blood warning and the hired
/// mercenary's hp and bullets.
/// </summary>
public class InGameTopbar : MonoBehaviour
{
	public float maxBlood = 100;

	public UISlider bloodBar;

	public UISlider armorBar;

	public GameObject bloodDamp;

	public UISlider merHpBar;

	public UILabel merBulletLabel;

	public void SetPlayerBlood(float blood)
	{
		bloodBar.value = blood / maxBlood;
	}

	/// <summary>
	/// The armour as a fraction of the full armour.
	/// </summary>
	public void SetArmor(float fraction)
	{
		armorBar.value = fraction;
	}

	public void StartBloodDamp()
	{
		bloodDamp.SetActive(true);
	}

	public void SetMerHp()
	{
		merHpBar.value = Mercenary.INSTANCE.currentHp / Mercenary.INSTANCE.maxHp;
	}

	public void RefreshMerGunBullet()
	{
		merBulletLabel.text = Mercenary.INSTANCE.bullets.ToString();
	}
}
