using UnityEngine;

/// <summary>
/// A mission being played.
/// </summary>
public class Level : MonoBehaviour
{
	bool _isFailed = false;

	/// <summary>
	/// Ends the mission as failed. Later calls do nothing.
	/// </summary>
	public void Failed()
	{
		if (_isFailed) {
			return;
		}
		_isFailed = true;
		RuntimeProfile.isMissionComplete = false;
		Debug.Log("Mission failed");
	}
}
