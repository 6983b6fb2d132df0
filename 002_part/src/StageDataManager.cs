/// <summary>
/// Holds the stage that the player chose.
/// </summary>
public static class StageDataManager
{
	public static StageData selectData = new StageData();
}
