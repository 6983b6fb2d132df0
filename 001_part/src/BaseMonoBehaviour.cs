using UnityEngine;

/// <summary>
/// Base of the 2D scene's scripts: the transform's x,y and the Rectangle beside it.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour {

	public Vector2 Position {
		get {
			return new Vector2(transform.position.x, transform.position.y);
		}
	}

	Rectangle _rectangle;

	public Rectangle rectangle {
		get {
			if (_rectangle == null) {
				_rectangle = GetComponent<Rectangle> ();
			}
			return _rectangle;
		}
	}
}
