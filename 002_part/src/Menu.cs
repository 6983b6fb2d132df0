using UnityEngine;

/// <summary>
/// The main menu.
/// </summary>
public class Menu : MonoBehaviour
{
	public static Menu INSTANCE = null;

	public MenuTopbar topbar;

	void Awake()
	{
		INSTANCE = this;
	}
}
