/*
 * Feeds one synthetic touch per frame and checks, through a shared log, the order of handler calls
 * for front-to-back dispatch, consuming and passing handlers, clicks cancelled by leaving bounds,
 * new fingers, custom and clip bounds, and duplicate Camera2D removal.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests : HostTest
{
	readonly List<string> log = new List<string>();

	/// <summary>
	/// Each test starts with one Camera2D, which is the first instance in the singleton test.
	/// </summary>
	public TouchTests() { Add<Camera2D>("camera"); }

	/// <summary>A 2 x 2 touchable object at (x, 0, z) whose handlers log.</summary>
	TouchableObject Touchable(string name, float x, float z, bool consume = true)
	{
		var t = Add<TouchableObject>(name);
		t.transform.position = new Vector3(x, 0, z);
		t.rectangle.size = new Vector2(2, 2);
		// Returning true stops the down from reaching objects behind this one, and false lets it
		// pass on.
		t.SetDownEvent(() => { log.Add(name + " down"); return consume; });
		t.SetMoveEvent(() => log.Add(name + " move"));
		t.SetUpEvent(() => log.Add(name + " up"));
		t.SetClickEvent(() => log.Add(name + " click"));
		return t;
	}

	/// <summary>A touch at a world point: the camera sits at the origin, 48 pixels a unit.</summary>
	static void Touch(TouchPhase phase, float x, float y = 0, int finger = 0)
	{
		// Example: x 0.25 gives pixel (412, 240), and the 0.02-second frame processes the touch.
		Input.touches = new[] { new Touch { fingerId = finger, phase = phase, position = new Vector2(400 + x * 48, 240 + y * 48) } };
		Engine.Frame(0.02f);
	}

	[Fact]
	public void A_tap_reaches_the_front_object_and_a_consuming_handler_drops_the_rest()
	{
		Touchable("back", 0, 1);
		Touchable("front", 0.5f, -1);
		// Both objects cover x 0.25, and front, at the lower z, gets the down and consumes it.
		Touch(TouchPhase.Began, 0.25f);
		Assert.True(TouchManager.isClickObject(0));
		Touch(TouchPhase.Moved, 0.5f);
		// Released at x 3, the touch still ends with up and click.
		Touch(TouchPhase.Ended, 3);
		Assert.Equal(new[] { "front down", "front move", "front up", "front click" }, log);
		Assert.False(TouchManager.isClickObject(0));
	}

	[Fact]
	public void A_passing_handler_lets_the_touch_on_and_leaving_the_bounds_gives_up_without_click()
	{
		Touchable("back", 0, 1);
		Touchable("front", 0.5f, -1, false);
		Touch(TouchPhase.Began, 0.25f);
		Touch(TouchPhase.Moved, 1.25f);
		Assert.Equal(new[] { "front down", "back down", "back up", "front move" }, log);
		// Moving to x 5 cancels the click, so the end gives front up alone.
		Touch(TouchPhase.Moved, 5);
		Assert.False(TouchManager.isClickObject(0));
		Touch(TouchPhase.Ended, 5);
		Assert.Equal(new[] { "front down", "back down", "back up", "front move", "front up" }, log);
	}

	[Fact]
	public void A_new_finger_on_empty_space_dispatches_nothing_and_the_next_tap_still_hits()
	{
		Touchable("button", 0, 0);
		Touch(TouchPhase.Began, 5, 0, 9);
		Touch(TouchPhase.Ended, 5, 0, 9);
		Touch(TouchPhase.Began, 0, 0, 6);
		Touch(TouchPhase.Ended, 0, 0, 6);
		Assert.Equal(new[] { "button down", "button up", "button click" }, log);
	}

	[Fact]
	public void Custom_and_clip_bounds_decide_what_a_touch_hits()
	{
		var t = Touchable("button", 2, 0);
		t.isCustomTouchBounds = true;
		t.customBounds = new Rect(-1, -1, 4, 2);
		// Custom bounds are offset by the object's position: x -1 plus 2 gives 1.
		Assert.Equal(new Rect(1, -1, 4, 2), t.touchBounds);
		Assert.True(t.Contains(new Vector2(4.5f, 0)));
		t.EnableClipBoundsAndSetTo(new Rect(0, -1, 4, 2));
		Assert.False(t.Contains(new Vector2(4.5f, 0)));
		Touch(TouchPhase.Began, 3.5f);
		Touch(TouchPhase.Ended, 3.5f);
		// At x 4.5, outside the clip rect that ends at x 4, the touch dispatches nothing.
		Touch(TouchPhase.Began, 4.5f);
		Assert.Equal(new[] { "button down", "button up", "button click" }, log);
		t.DisableClipBounds();
		Assert.True(t.Contains(new Vector2(4.5f, 0)));
	}

	[Fact]
	public void A_second_singleton_logs_and_its_object_is_removed_next_frame()
	{
		var first = Camera2D.instance;
		Assert.NotNull(first);
		Assert.Contains("Error: More than one instance of Camera2D", Output(() => Add<Camera2D>("camera 2")));
		Assert.NotNull(GameObject.Find("camera 2"));
		// The duplicate's object survives until this frame removes it.
		Engine.Frame(0.02f);
		Assert.Null(GameObject.Find("camera 2"));
		Assert.Same(first, Camera2D.instance);
	}
}
