using UnityEngine;

/// <summary>
/// The hired mercenary, who takes hits for the player while alive.
/// </summary>
public class Mercenary : MonoBehaviour
{
	public static Mercenary INSTANCE = null;

	public float currentHp = 100;

	public float maxHp = 100;

	public int bullets = 0;

	void Awake()
	{
		INSTANCE = this;
	}

	public void CutHp(float dmg)
	{
		currentHp = Mathf.Max(0, currentHp - dmg);
	}
}
