/// <summary>
/// Campaign progress: the bosses met so far and the main stage being played.
/// </summary>
public static class CrkProfile
{
	public static int BossNumber = 0;

	public static int currentMainStageIndex = 0;
}
