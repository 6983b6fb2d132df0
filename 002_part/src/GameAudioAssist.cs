using UnityEngine;

/// <summary>
/// Plays the mission's one-shot sounds.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GameAudioAssist : MonoBehaviour
{
	public static GameAudioAssist INSTANCE = null;

	public AudioClip heroHurt;

	public AudioClip armorHit;

	AudioSource _source;

	void Awake()
	{
		INSTANCE = this;
		_source = GetComponent<AudioSource>();
	}

	public static void PlayZombieAttack(AbsEnemy enemy)
	{
		INSTANCE._source.PlayOneShot(enemy.attackClip);
	}

	/// <summary>
	/// The hurt sound when no armour takes the hit, else the armour's.
	/// </summary>
	public static void PlayHeroHurt(bool noArmor)
	{
		INSTANCE._source.PlayOneShot(noArmor ? INSTANCE.heroHurt : INSTANCE.armorHit);
	}
}
