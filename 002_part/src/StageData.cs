/// <summary>
/// The data of one stage.
/// </summary>
public class StageData
{
	public LevelAglusType levelAglusType = LevelAglusType.LEVEL_NORMAL;
}
