/*
 * A touch target driven by TouchManager. While isTouchAble, each Update registers the object for
 * any touch that begins inside its area while it holds no finger. Its area is the Rectangle
 * component's LossyBounds or a custom rect offset by Position, optionally narrowed by a clip rect.
 * The Set*Event overloads wrap different callback shapes into the Func<TouchWrapper,bool> fields
 * that TouchManager invokes.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rectangle))]
[AddComponentMenu("2D/TouchObject")]
public class TouchableObject : BaseMonoBehaviour {

	public bool isTouchAble = true;
    public bool isCustomTouchBounds = false;
    public Rect customBounds;

    public bool isEnableClipBounds = false;
    public Rect clipBounds;

    public Rect touchBounds
    {
        get
        {
            if (isCustomTouchBounds)
            {
                // The custom rect is relative to Position; Position (10,20) with custom
                // (-5,-5,10,10) gives Rect(5,15,10,10).
                return new Rect(Position.x + customBounds.x, Position.y + customBounds.y, customBounds.width, customBounds.height);
            }
            else
            {
                return rectangle.LossyBounds;
            }
        }
    }
	
	/// <summary>
	/// Written by TouchManager during dispatch and reset by NotifyUp.
	/// </summary>
	internal bool _isPressed = false;
	internal int _fingerID = -1;
	/// <summary>
	/// A true result consumes the press and removes the objects that follow it in TouchManager's z
	/// order.
	/// </summary>
	internal Func<TouchWrapper,bool> _touchDownDelegate;

	
	internal Func<TouchWrapper, bool> _touchMovedDelegate;
	
	internal Func<TouchWrapper,bool> _touchUpDelegate;
	
	internal Func<TouchWrapper,bool> _touchClickDelegate;

    public bool Contains(Vector2 point)
    {
        if (isEnableClipBounds)
        {
            // A point outside an enabled clip rect is rejected before the touch bounds are tested.
            if (!clipBounds.Contains(point))
            {
                return false;
            }
        }
        return touchBounds.Contains(point);
    }

    public void EnableClipBoundsAndSetTo(Rect clipBounds)
    {
        isEnableClipBounds = true;
        this.clipBounds = clipBounds;
    }

    public void DisableClipBounds()
    {
        isEnableClipBounds = false;
    }
	
	public void NotifyUp(TouchWrapper w)
	{
		_isPressed = false;
		if (_touchUpDelegate != null) {
            _touchUpDelegate(w);
        }
        // Resetting to -1 lets the object register again on the next Began.
        _fingerID = -1;
	}

	public void SetDownEvent(Action action)
	{
		// This wrapper always returns true, so such a handler always consumes the touch.
		_touchDownDelegate = delegate(TouchWrapper w)
		{ action(); return true;};
	}
	
	public void SetDownEvent(Func<bool> action)
    {
       // Only this form and the Func<TouchWrapper,bool> form can return false and let the touch
       // pass to later objects.
       _touchDownDelegate = delegate(TouchWrapper w)
        { return action(); };
    }
	
	public void SetDownEvent(Action<TouchWrapper> action)
    {
        _touchDownDelegate = delegate(TouchWrapper w)
        { action(w); return true; };
    }
	
	public void SetDownEvent(Func<TouchWrapper,bool> action)
    {
        _touchDownDelegate = delegate(TouchWrapper w)
        { return action(w); };
    }
	
	public void SetUpEvent(Action action)
    {
		_touchUpDelegate = delegate(TouchWrapper w)
        { action(); return true; };
    }
	
	public void SetUpEvent(Action<TouchWrapper> action)
    {
		_touchUpDelegate = delegate(TouchWrapper w)
        { action(w); return true; };
    }
	

	public void SetClickEvent(Action action)
    {
		_touchClickDelegate= delegate(TouchWrapper w)
        { action(); return true; };
    }
	
	public void SetClickEvent(Action<TouchWrapper> action)
    {
		_touchClickDelegate = delegate(TouchWrapper w)
        { action(w); return true; };
    }
	
	public void SetMoveEvent(Action action)
    {
		_touchMovedDelegate = delegate(TouchWrapper w)
        { action(); return true; };
    }
	
	public void SetMoveEvent(Action<TouchWrapper> action)
    {
		_touchMovedDelegate = delegate(TouchWrapper w)
        { action(w); return true; };
    }
	void Update()
	{
		if(isTouchAble) {
			TouchWrapper.Update ();
			for (int i = 0; i < Input.touchCount; i++) {
                Touch t = Input.touches[i];
				// _fingerID is -1 until down dispatch sets it, so a pressed object is skipped.
				if(t.phase==TouchPhase.Began&&_fingerID==-1)
				{
					Vector2 hitPoint = TouchWrapper.GetTouchPositionByIndex(i);
					if(Contains(hitPoint))
						TouchManager.AddTouchableObject(Input.touches[i].fingerId,this);		
                }
			}
		}
	}
}
