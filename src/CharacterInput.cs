using UnityEngine;

/// <summary>
/// Reads the touch handlers for the character: a finger that holds still dives, and a finger that drags
/// moves it toward the side of the point where that finger went down.
/// </summary>
public class CharacterInput : MonoBehaviour
{
	/// <summary>
	/// The touch handler that is holding, -1 for none.
	/// </summary>
	public int HoldingHandlerIndex
	{
		get { return findHandler(true); }
	}

	/// <summary>
	/// The touch handler that drags, -1 for none.
	/// </summary>
	public int XInputHandlerIndex
	{
		get { return findHandler(false); }
	}

	/// <summary>
	/// -1 left, 1 right, 0 still: the dragging finger is back within DRAG_DISTANCE of where it went down.
	/// </summary>
	public int MovementInputX()
	{
		int index = XInputHandlerIndex;
		if (index == -1)
			return 0;

		TouchHandler handler = TouchManager.Instance.TouchHandlers[index];
		if (Mathf.Abs(handler.DragVector.x) <= handler.DRAG_DISTANCE)
			return 0;
		return (int)Mathf.Sign(handler.DragVector.x);
	}

	public bool Diving()
	{
		return HoldingHandlerIndex != -1;
	}

	private int findHandler(bool holding)
	{
		TouchHandler[] handlers = TouchManager.Instance.TouchHandlers;
		for (int i = 0; i < handlers.Length; i++)
		{
			if (holding ? handlers[i].Holding : handlers[i].Dragging)
				return i;
		}
		return -1;
	}
}
