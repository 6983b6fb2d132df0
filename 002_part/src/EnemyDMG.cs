/// <summary>
/// Enemy damage growth by level, read by RuntimeProfile.SetDMGBlood through getAutoAdd.
/// </summary>
public class EnemyDMG
{
	public int initDmg = 5;
	public int initDmgAdd = 1;
	public int DmgMegaAdd = 1;
	public int DmgAddInterval = 10;
	public int DmgAddMax = 5;
	public int stopLevel = 60;
	/// <summary>
	/// Percentages per enemy type.
	/// </summary>
	public int[] enemyAddOn = new int[] { 100, 110, 90, 120, 150, 100, 80, 100, 120, 200, 250, 50, 300 };
	/// <summary>
	/// The burster's damage as a percentage of the enemies' damage.
	/// </summary>
	public int bursterDamage = 50;
}
