using UnityEngine;

/// <summary>
/// A help hint of one type.
/// </summary>
public class HelpController : MonoBehaviour
{
	public HelpType type;

	/// <summary>
	/// Hides every shown hint of that type.
	/// </summary>
	public static void Hide(HelpType type)
	{
		Object[] helps = FindObjectsOfType(typeof(HelpController));
		for (int i = 0; i < helps.Length; i++) {
			HelpController h = (HelpController)helps[i];
			if (h.type == type) {
				h.gameObject.SetActive(false);
			}
		}
	}
}
