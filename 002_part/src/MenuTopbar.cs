using UnityEngine;

/// <summary>
/// The menu's top bar with the player's money.
/// </summary>
public class MenuTopbar : MonoBehaviour
{
	public UILabel goldLabel;

	public UILabel cashLabel;

	public void UpdateMoney()
	{
		goldLabel.text = Profile.gold.ToString();
		cashLabel.text = Profile.cash.ToString();
	}
}
