/// <summary>
/// One stage of the world map.
/// </summary>
[System.Serializable]
public class StageItem
{
	/// <summary>
	/// "world-mission", for example "2-5".
	/// </summary>
	public string missionIndex;
}
