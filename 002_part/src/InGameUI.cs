using UnityEngine;

/// <summary>
/// The mission's HUD.
/// </summary>
public class InGameUI : MonoBehaviour
{
	public InGameTopbar topbar;
}
