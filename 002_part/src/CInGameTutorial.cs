using UnityEngine;

/// <summary>
/// The in-game tutorial. isTutorial is on while it runs.
/// </summary>
public class CInGameTutorial : MonoBehaviour
{
	public static bool isTutorial = false;
}
