/// <summary>
/// Enemy hp growth by level, read by RuntimeProfile.SetDMGBlood through getAutoAdd.
/// </summary>
public class EnemyBlood
{
	public int initBlood = 100;
	public int addedBlood = 20;
	public int addAddedAdd = 5;
	public int addAddedInterval = 5;
	public int addAddedMax = 60;
	public int stopLevel = 60;
	/// <summary>
	/// Percentages per enemy type.
	/// </summary>
	public int[] enemyAddOn = new int[] { 100, 120, 80, 150, 200, 100, 90, 110, 130, 250, 300, 60, 400 };
}
