using UnityEngine;

/// <summary>
/// The 2D scene's camera. TouchWrapper converts touches with it. Its LateUpdate dispatches the
/// frame's touches after every TouchableObject has registered in its Update.
/// </summary>
[RequireComponent(typeof(Camera))]
public class Camera2D : SingletonMonoBehaviour<Camera2D> {

	void LateUpdate()
	{
		TouchManager.DispatchEvent ();
	}

	void OnApplicationQuit()
	{
		TouchManager.Quit ();
	}
}
