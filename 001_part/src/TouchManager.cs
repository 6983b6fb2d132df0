/*
 * Routes per-finger touch events to TouchableObject components. Each object registers itself for a
 * fingerId from its own Update when a touch begins inside its bounds, which fills two maps:
 * candidate objects per finger and a TouchWrapper holding that finger's positions. DispatchEvent
 * then reads the touch phases and calls the down, move, up and click delegates. Down events reach
 * only objects already registered, so the objects' Update must run before DispatchEvent in the
 * same frame. The TouchWrapper position cache is refreshed at the start of dispatch and marked
 * stale at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public static class TouchManager {
	static Dictionary<int,List<TouchableObject>> _touchableMap;
	static Dictionary<int, TouchWrapper> _touchWrapperMap;
    public static bool isClickObject(int fingerId)
    {
		// True only while this finger still has at least one object attached to its current press.
		if(!_touchableMap.ContainsKey(fingerId))
		{
			return false;
		}
		return _touchableMap[fingerId].Count>0;
    }
	
	static TouchManager()
	{
		_touchableMap = new Dictionary<int, List<TouchableObject>> ();
		_touchWrapperMap = new Dictionary<int, TouchWrapper>();
	}

	public static void AddTouchableObject(int fingerID, TouchableObject o)
	{
		// Both maps gain an entry together, so the later lookups by fingerId in the dispatch
		// methods succeed; entries are removed only by Quit.
		if(!_touchWrapperMap.ContainsKey(fingerID))
		{
			_touchWrapperMap.Add(fingerID,new TouchWrapper());
		}
		if(!_touchableMap.ContainsKey(fingerID))
		{
			_touchableMap.Add(fingerID, new List<TouchableObject>());
		}
		_touchableMap[fingerID].Add(o);
	}
	
	static void DispatchDownEvent(int fingerId, Vector2 hitPoint)
	{
		List<TouchableObject> list = _touchableMap [fingerId];
	

		// Sorts by ascending z, so an object at z -1 gets the down event before one at z 0.
		list.Sort (Comepare);
		
		TouchWrapper w = _touchWrapperMap [fingerId];
		w.downPosition = hitPoint;
		w.lastPosition = hitPoint;
		w.position = hitPoint;
		bool canContinue = true;
		for (int i=0;i<list.Count;i++) {
            TouchableObject o = list[i];
			o._isPressed = canContinue;
			o._fingerID=fingerId;
            // The first handler that returns true consumes the press, and the objects after it are
            // dropped. For example, with [A,B,C] where B returns true, the list becomes [A,B], so
            // C gets no move, up or click for this touch.
            if (o._touchDownDelegate != null && o._touchDownDelegate(w))
            {
				if(i<list.Count-1)
				{
                	list.RemoveRange(i+1,list.Count-i-1);
				}
                break;
            }
        }
	}

	static void DispatchMoveEvent(int fingerId,Vector2 hitPoint)
	{
		 List<TouchableObject> list = _touchableMap [fingerId];
		TouchWrapper w = _touchWrapperMap [fingerId];
		w.position = hitPoint;
        // Iterating backwards keeps removal inside the loop from skipping entries.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            TouchableObject t = list[i];
            // Leaving touchBounds ends the press for that object with an up but no click. Clip
            // bounds are not consulted here.
            if (!t.touchBounds.Contains(hitPoint))
            {
                t.NotifyUp(w);
				list.Remove(t);
                continue;
            }
            if (t._touchMovedDelegate != null)
            {
                t._touchMovedDelegate(w);
            }
        }
		// lastPosition is updated only after the handlers run, so deltaPosition inside them equals
		// this frame's movement.
		w.lastPosition = hitPoint;
	}

	static void DispatchUpEvent(int fingerId, Vector2 hitPoint)
	{
		List<TouchableObject> list = _touchableMap [fingerId];
		TouchWrapper w = _touchWrapperMap [fingerId];
		w.position = hitPoint;
		for (int i = list.Count - 1; i >= 0; i--) {
            TouchableObject t = list[i];
            // Every object still attached gets an up followed by a click.
            t.NotifyUp(w);
			
            if (t._touchClickDelegate != null)
            {
                t._touchClickDelegate(w);
            }
		}
		list.Clear ();
		w.lastPosition = hitPoint;
	}
	
	public static void DispatchEvent()
	{
		TouchWrapper.Update ();
		// The cached position is looked up by touch index i, while the maps are keyed by fingerId.
		for (int i = 0; i < Input.touchCount; i++) {
            Touch t = Input.touches[i];
			if(!_touchableMap.ContainsKey(t.fingerId))
			{
				continue;
			}
			// Stationary dispatches nothing. Canceled ends each press with an up but no click.
			switch(t.phase)
			{
			case TouchPhase.Began:
				DispatchDownEvent(t.fingerId,TouchWrapper.GetTouchPositionByIndex(i));
				break;
			case TouchPhase.Moved:
				DispatchMoveEvent(t.fingerId,TouchWrapper.GetTouchPositionByIndex(i));
				break;
			case TouchPhase.Ended:
				DispatchUpEvent(t.fingerId,TouchWrapper.GetTouchPositionByIndex(i));
				break;
			case TouchPhase.Canceled:
				foreach(TouchableObject o in _touchableMap[t.fingerId])
				{
					o.NotifyUp(_touchWrapperMap[t.fingerId]);
				}
				_touchableMap[t.fingerId].Clear();
				break;
			}
		}
		// Marks the position cache stale so the next frame converts touches again.
		TouchWrapper.SetDirty ();
	}

    /// <summary>
    /// Equal z returns 0, and List.Sort is not stable, so objects with the same z may come in any
    /// order.
    /// </summary>
    static int Comepare(TouchableObject x, TouchableObject y)
    {
        float zx = x.transform.position.z;
        float zy = y.transform.position.z;
        if (zx < zy)
        {
            return -1;
        }
        if (zx > zy)
        {
            return 1;
        }
        return 0;
    }

	public static void Quit()
	{
		TouchWrapper.Quit ();
		_touchableMap.Clear ();
		_touchWrapperMap.Clear ();
	}
}
