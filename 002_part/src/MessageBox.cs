using UnityEngine;

/// <summary>
/// A modal message by id. The purchase and gift messages take the money type (0 cash, else gold)
/// and the count. OK on the quit question quits; on any other message it hides the box.
/// </summary>
public class MessageBox : MonoBehaviour
{
	public static MessageBox INSTANCE = null;

	public GameObject panel;

	public UILabel label;

	public UISimpleButton okButton;

	int _id;

	void Awake()
	{
		INSTANCE = this;
		okButton.clickDelegate = OnOK;
	}

	static string GetText(int id)
	{
		switch (id) {
		case 21:
			return "Are you sure to quit?";
		case 22:
			return "You got a gift: {1} {0}!";
		case (int)MBID.IAB_BUY_FAIL:
			return "Purchase failed. Please try again later.";
		case (int)MBID.GTFO_GiveMeMore_Mask:
			return "Thanks for your purchase: {1} {0}!";
		case (int)MBID.GTFO_GiveMeMore_Mask1:
			return "Thanks for your first purchase: {1} {0}, with 10000 cash, 50 gold, grenades, blood boxes and additionals!";
		}
		return string.Empty;
	}

	public void Show(int id, params int[] values)
	{
		_id = id;
		object[] args = new object[values.Length];
		for (int i = 0; i < values.Length; i++) {
			args[i] = values[i];
		}
		if (args.Length > 0) {
			args[0] = values[0] == 0 ? "cash" : "gold";
		}
		label.text = string.Format(GetText(id), args);
		panel.SetActive(true);
	}

	void OnOK()
	{
		if (_id == 21) {
			Application.Quit();
			return;
		}
		panel.SetActive(false);
	}
}
