using UnityEngine;

/// <summary>
/// Root of the mission scene: its HUD and its level.
/// </summary>
public class InGameRoot : SingletonMonoBehaviour<InGameRoot>
{
	public InGameUI inGameUI;

	public LevelManager levelManager;
}
