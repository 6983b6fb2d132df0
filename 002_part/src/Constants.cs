/// <summary>
/// Level and armour tables, grown linearly with RuntimeProfile.getLinearIncrease.
/// </summary>
public static class Constants
{
	/// <summary>
	/// The player's level from Profile.experience as {level, points into it, points it needs}.
	/// Level 1 needs 100 points and each later level 50 more, so 260 points give {3, 10, 200}.
	/// </summary>
	public static int[] GetLevelInfomation()
	{
		int level = 1;
		int points = Profile.experience;
		int need = RuntimeProfile.getLinearIncrease(100, 50, level);
		while (points >= need) {
			points -= need;
			level++;
			need = RuntimeProfile.getLinearIncrease(100, 50, level);
		}
		return new int[] { level, points, need };
	}

	/// <summary>
	/// The full armour at an armour level: 50 at level 0, then 25 more a level.
	/// </summary>
	public static float ArmorBlood(int armorLevel)
	{
		return RuntimeProfile.getLinearIncrease(50, 25, armorLevel + 1);
	}
}
