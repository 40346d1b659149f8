using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Follows one finger and tells what it does this frame. A finger that moves past DRAG_DISTANCE drags;
/// one that stays still presses, then holds after HOLD_MS. The frame it lifts it has released, and
/// swiped when it moved and was down for less than SWIPE_MS.
/// </summary>
public class TouchHandler
{
	public enum TouchMode
	{
		TOUCH_MODE_NONE,
		TOUCH_MODE_2D
	}

	public float HOLD_MS = 200f;
	public float SWIPE_MS = 300f;
	/// <summary>
	/// In screen pixels.
	/// </summary>
	public float DRAG_DISTANCE = 20f;

	/// <summary>
	/// In 2D mode TouchedObjects lists the 2D colliders' objects under the finger.
	/// </summary>
	public TouchMode TOUCH_MODE = TouchMode.TOUCH_MODE_NONE;

	public bool Pressed;
	public bool Released;
	public bool PreHoldPressing;
	public bool Holding;
	public bool Dragging;
	public bool Swiped;
	public bool StationaryReleased;
	public Vector2 SwipeDirection;
	/// <summary>
	/// The finger's move since it went down, in screen pixels.
	/// </summary>
	public Vector2 DragVector;
	public Dictionary<int, GameObject> TouchedObjects = new Dictionary<int, GameObject>();

	private Vector2 startPosition;
	private float downMs;
	private bool moved;
	private bool touchedGUI;

	/// <summary>
	/// The touch began on a collider of the UI layer.
	/// </summary>
	public bool TouchedGUI()
	{
		return touchedGUI;
	}

	/// <summary>
	/// Called once a frame with the finger's touch; present is false while the finger is off the screen.
	/// </summary>
	public void UpdateTouch(Touch touch, bool present)
	{
		Pressed = Released = Swiped = StationaryReleased = false;
		TouchedObjects.Clear();
		if (!present)
		{
			PreHoldPressing = Holding = Dragging = false;
			return;
		}

		bool began = touch.phase == TouchPhase.Began;
		Collider2D[] under = began || TOUCH_MODE == TouchMode.TOUCH_MODE_2D
			? Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(touch.position)) : null;
		if (began)
		{
			Pressed = true;
			startPosition = touch.position;
			downMs = 0f;
			moved = false;
			touchedGUI = System.Array.Exists(under, c => LayerMask.LayerToName(c.gameObject.layer) == "UI");
		}
		else
		{
			downMs += SceneManager.DtMs;
		}

		DragVector = touch.position - startPosition;
		if (DragVector.magnitude > DRAG_DISTANCE)
			moved = true;

		bool ended = touch.phase == TouchPhase.Ended;
		Dragging = moved && !ended;
		PreHoldPressing = !moved && !ended && downMs < HOLD_MS;
		Holding = !moved && !ended && downMs >= HOLD_MS;
		if (ended)
		{
			Released = true;
			StationaryReleased = !moved;
			Swiped = moved && downMs < SWIPE_MS;
			SwipeDirection = DragVector.normalized;
		}

		if (TOUCH_MODE == TouchMode.TOUCH_MODE_2D)
		{
			foreach (Collider2D c in under)
				TouchedObjects[c.gameObject.GetInstanceID()] = c.gameObject;
		}
	}
}
