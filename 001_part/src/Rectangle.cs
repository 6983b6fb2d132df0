using UnityEngine;

/// <summary>
/// An object's 2D bounds: a size around the transform's position, offset by Center. RectMesh sets
/// Center in world-scaled units.
/// </summary>
public class Rectangle : MonoBehaviour {

	public Vector2 size;

	Vector2 _center = Vector2.zero;

	public Vector2 Center {
		get {
			return _center;
		}
		set {
			_center = value;
		}
	}

	/// <summary>
	/// The size times lossyScale, centred on position + Center. Example: size (2,2), scale 1,
	/// position (1,1) and Center 0 give Rect(0,0,2,2).
	/// </summary>
	public Rect LossyBounds {
		get {
			var w = size.x * transform.lossyScale.x;
			var h = size.y * transform.lossyScale.y;
			var p = transform.position;
			return new Rect (p.x + _center.x - w / 2, p.y + _center.y - h / 2, w, h);
		}
	}
}
