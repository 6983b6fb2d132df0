using UnityEngine;

public static class Utils {

	/// <summary>
	/// The overlap of two rects, or an empty rect where they do not meet.
	/// </summary>
	public static Rect Intersects(Rect a, Rect b)
	{
		var xMin = Mathf.Max (a.xMin, b.xMin);
		var yMin = Mathf.Max (a.yMin, b.yMin);
		var xMax = Mathf.Min (a.xMax, b.xMax);
		var yMax = Mathf.Min (a.yMax, b.yMax);
		if (xMax < xMin || yMax < yMin) {
			return new Rect (0, 0, 0, 0);
		}
		return new Rect (xMin, yMin, xMax - xMin, yMax - yMin);
	}
}
