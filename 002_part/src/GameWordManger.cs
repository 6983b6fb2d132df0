using UnityEngine;

/// <summary>
/// The world map's stages, in play order.
/// </summary>
public class GameWordManger : MonoBehaviour
{
	public static GameWordManger INSTANCE = null;

	public StageItem[] items = new StageItem[0];

	void Awake()
	{
		INSTANCE = this;
	}

	public StageItem GetItemByIndex(int index)
	{
		return items[index];
	}
}
