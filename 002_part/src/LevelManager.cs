using UnityEngine;

/// <summary>
/// Holds the level being played.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public Level currentLevel;
}
