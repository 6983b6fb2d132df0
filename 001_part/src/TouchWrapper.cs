/*
 * Tracks the down, last and current positions of one finger's press. A static cache holds every
 * current touch converted to world space through the Camera2D singleton's camera. Update fills
 * that cache at most once until SetDirty marks it stale, so several callers in a frame share one
 * conversion.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchWrapper {
    static Dictionary<int, Vector2> hitPointCache = new Dictionary<int, Vector2>();
	static bool _isDirty = true;
	public TouchWrapper()
	{
		
	}

    private Vector2 _downPosition;
    public Vector2 downPosition
    {
        get { return _downPosition; }
        set { _downPosition = value; }
    }

    private Vector2 _lastPosition;
    public Vector2 lastPosition
    {
        get { return _lastPosition;}
        set { _lastPosition = value; }
    }

    public Vector2 deltaPosition
    {
        // For example, lastPosition (2,3) and position (5,3) give a delta of (3,0).
        get { return position - _lastPosition; }
    }

    private Vector2 _position;
    public Vector2 position
    {
        get { return _position; }
        set { _position = value; }
    }
	
	public static void Update()
	{
		if (_isDirty) {
			for (int i=0; i<Input.touchCount; i++) {
				Vector3 pos = Input.touches[i].position;
				// Only x and y of the converted point are kept.
				pos.z = 0;
	            Vector3 p = SingletonMonoBehaviour<Camera2D>.instance.camera.ScreenToWorldPoint(pos);
				// Keyed by touch index; entries for higher indices remain after fewer touches are
				// present.
				if (!hitPointCache.ContainsKey(i)) {
	                hitPointCache.Add(i, new Vector2(p.x, p.y));
	            }
	            else {
	                hitPointCache[i] = new Vector2(p.x, p.y);
	            }
			}
			_isDirty=false;
		}
	}

    public static Vector2 GetTouchPositionByIndex(int index)
    {
        // Throws when the index has never been cached.
        return hitPointCache[index];
    }

	public static void SetDirty()
	{
		_isDirty = true;
	}
	
	public static int touchCount
	{
		get{return Input.touchCount;}
	}

	public static void Quit()
	{
		_isDirty = true;
		hitPointCache.Clear ();
		Debug.Log ("quit");
	}
}
