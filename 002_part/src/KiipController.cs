/*
 * Persistent singleton that listens for reward content while it is enabled and credits the reward
 * quantity as cash, showing a toast and refreshing the menu's money display when the menu exists.
 * Show saves a moment by its ID.
 */
using UnityEngine;

public class KiipController : MonoBehaviour {
    public static KiipController INSTANCE = null;

    void Awake() {
        INSTANCE = this;
        DontDestroyOnLoad(gameObject);
    }

	/// <summary>
	/// Paired with OnDisable so a disabled object gets no rewards and re-enabling adds only one
	/// handler.
	/// </summary>
	void OnEnable() {
		Kiip.onContentEvent += OnContent;
	}
	
	void OnDisable() {
		Kiip.onContentEvent -= OnContent;
	}
	
	private void OnContent(Kiip.Content content) {
		// Rewards with a quantity of zero or less are ignored.
		if (content.quantity > 0) {
            Profile.UpdateCash(content.quantity);
            Toast.Show("Received " + content.quantity + " Union Bills. Congratulations!", 5);

            if (Menu.INSTANCE != null && Menu.INSTANCE.topbar != null && Menu.INSTANCE.topbar.gameObject != null) 
                Menu.INSTANCE.topbar.UpdateMoney();
		}
	}

    public void Show(string momentId) {
        Kiip.saveMoment(momentId);
    }
}
