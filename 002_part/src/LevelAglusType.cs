/// <summary>
/// Level kinds held by StageData, whose default is LEVEL_NORMAL.
/// </summary>
public enum LevelAglusType
{
	LEVEL_NORMAL = 0,
	LEVEL_RANDOM_LINE
}
